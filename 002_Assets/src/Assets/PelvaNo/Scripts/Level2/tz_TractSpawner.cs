/*
 * Spawns one randomly chosen prefab from tractPrefabs as a child at this object's position and
 * rotation. It then pulses its own scale, and so the child's, between the start scale and up to 5%
 * larger, at a random rate of 4 to 5.
 */
using UnityEngine;

public class tz_TractSpawner : MonoBehaviour {
	public GameObject[] tractPrefabs;

	GameObject myWall;
	Vector3 startScale;

	float scaleAmount;
	float timeAmount;
	bool canWiggle = true;

	void Start () {
		myWall = (GameObject)Instantiate(tractPrefabs[Random.Range(0, tractPrefabs.Length)], this.transform.position, this.transform.rotation);
		myWall.transform.parent = this.transform;

		startScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
		scaleAmount = Random.Range(1f, 1.05f);
		timeAmount = Random.Range(4f, 5f);
	}

	void Update () {
		if (canWiggle) {
			Vector3 vector1 = new Vector3(startScale.x, startScale.y, startScale.z);
			Vector3 vector2 = new Vector3(startScale.x * scaleAmount, startScale.y * scaleAmount, startScale.z * scaleAmount);

			// PingPong(Time.time * timeAmount, 1) runs 0→1→0, so at a rate of 4 one full
			// grow-and-shrink cycle takes 0.5 seconds.
			transform.localScale = Vector3.Lerp(vector1, vector2, Mathf.PingPong(Time.time * timeAmount, 1));
		}
	}
}
