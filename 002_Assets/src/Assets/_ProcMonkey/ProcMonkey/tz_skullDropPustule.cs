/*
 * Spawns skulls and occasional item drops from a wiggling pustule. Start removes 3 in 10 pustules
 * at once; the rest record their rest pose, spawn a first batch and start a three-second cooldown.
 * Update squashes and lifts the pustule on a ping-pong cycle and spawns again near the peak once
 * the cooldown clears. childNumber counts spawned skulls, and each skull lowers it through
 * tryLowerChildrenNum when it dies.
 */
using UnityEngine;
using System.Collections;

public class tz_skullDropPustule : MonoBehaviour {

	private Vector3 startScale;
	private float scaleAmount;
	private float timeAmount;
	public GameObject skullPrefab;
	public GameObject[] dropPrefabs;

	private Vector3 startPosition;
	private Vector3 movePosition;
	private bool canSpawn;

	private bool canWiggle = true;

	private int childNumber;
	private int itemsSpawned;

	void Start () {
		// Integer range 0 to 9, so 0, 1 or 2 destroy the pustule before it spawns anything.
		int random = Random.Range(0, 10);
		
		if(random < 3) {
			Destroy(gameObject);
		} else {
			startScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
			scaleAmount = Random.Range(0.65f, 0.85f);
			timeAmount = Random.Range(0.55f, 2f);
			
			startPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
			movePosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.25f, transform.localPosition.z);
			
			// Range(1,4) on ints gives a first batch of 1 to 3 skulls.
			spawnSkulls(Random.Range(1,4));
			StartCoroutine(spawnReset());
		}
	}
	
	void Update () {

		if(canWiggle) {
			Vector3 startSize = new Vector3(startScale.x, startScale.y, startScale.z);
			Vector3 endSize = new Vector3(startScale.x, startScale.y * scaleAmount, startScale.z);
			// midSize runs from 0 to 1 and back; at 1 the height is scaleAmount times the start
			// height and the pustule sits 0.25 higher.
			float midSize = Mathf.PingPong(Time.time * timeAmount, 1);
			transform.localScale = Vector3.Lerp(startSize, endSize, midSize);

			transform.localPosition = Vector3.Lerp(startPosition, movePosition, midSize);

			// canSpawn stays false until spawnReset fires, so spawns come at most once per three
			// seconds; Range(1,2) always gives 1.
			if(midSize >= 0.6f && canSpawn) {
				canSpawn = false;
				spawnSkulls(Random.Range(1,2));
				StartCoroutine(spawnReset());
			}
		}
	}

	void spawnSkulls(int numberOfSkulls) {

		float randomDrop = Random.Range(0, 10);
		// Values 7, 8 and 9 (3 in 10) spawn an item instead of skulls, with at most three items
		// per pustule.
		if(randomDrop > 6) {

			if(itemsSpawned < 3) {
				itemsSpawned = itemsSpawned + 1;
				
				Vector3 sidePosition = new Vector3(0,0.5f,0);
				Vector3 spawnLocation = transform.TransformPoint(sidePosition);
				// Range(0,1) on ints yields 0, so the first drop prefab is used.
				GameObject thisItem = Instantiate(dropPrefabs[Random.Range(0,1)], spawnLocation, Quaternion.Euler(new Vector3(0,0,Random.Range(0f,360f)))) as GameObject;
				
				Rigidbody2D thisRigidbody = thisItem.GetComponent<Rigidbody2D>();
				thisRigidbody.angularDrag = 4;
				thisRigidbody.AddForce(transform.up * Random.Range(2,5));
			}
			
		} else {
			
			// The cap is checked before adding, so the count can pass 5; e.g. 4 plus a batch of 3
			// gives 7.
			if(childNumber < 5) {
				childNumber = childNumber + numberOfSkulls;
				
				Vector3 descendLocation = new Vector3(Random.Range(-0.001f, 0.001f), 0.5f, 0);
				Vector3 spawnLocation = transform.TransformPoint(descendLocation);
				
				for(int i=0; i < numberOfSkulls; i++) {
					GameObject skull = Instantiate(skullPrefab, spawnLocation, Quaternion.Euler(new Vector3(0,0,Random.Range(0f,360f)))) as GameObject;
					
					Rigidbody2D skullRigidbody = skull.GetComponent<Rigidbody2D>();
					skullRigidbody.AddForce(transform.up * Random.Range(250, 320));
					
					tz_skullAI skullAI = skull.GetComponent<tz_skullAI>();
					// Each skull keeps this pustule so that its Death lowers childNumber.
					skullAI.setParentPustule(gameObject);
				}
			}
		}
	}
		
	IEnumerator spawnReset() {
		yield return new WaitForSeconds(3);
		canSpawn = true;
	}

	public void tryLowerChildrenNum() {
		childNumber = childNumber - 1;
	}
}
