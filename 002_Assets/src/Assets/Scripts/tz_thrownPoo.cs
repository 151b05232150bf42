using UnityEngine;
using System.Collections;

public class tz_thrownPoo : MonoBehaviour {

	bool stuck, canStick;
	bool canShrink;
	// Use this for initialization
	void Start () {

		canShrink = false;
		stuck = false;
		canStick = false;
		// Collisions in the first 0.1 seconds never stick.
		StartCoroutine("stickWait");
		
		StartCoroutine (randomWait(Random.Range(2.0f, 2.25f)));
	}
	
	// Update is called once per frame
	void Update () {

		//Shrink, and destroy once small enough.
		if (canShrink) {
			transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (0.01f, 0.01f, 0.01f), Time.deltaTime * 5.0f);

			// Lerp only approaches 0.01, so this threshold, rerolled each frame between 0.35 and
			// 0.5, is what ends the shrink.
			if (transform.localScale.x <= Random.Range (0.35f, 0.5f)) {
				Destroy (gameObject);
			}
		}

	}

	IEnumerator randomWait(float timeToWait){
	
		//Wait the given amount of seconds, then start shrinking.
		yield return new WaitForSeconds (timeToWait);

		canShrink = true;
		
	}

	IEnumerator stickWait(){

		yield return new WaitForSeconds (0.1f);
		
		canStick = true;
	}

	void OnCollisionEnter2D(Collision2D other){

		// Only the first qualifying collision sticks; later hits change nothing.
		if (other.gameObject.tag != "Player" && !other.gameObject.name.StartsWith("Bulb", System.StringComparison.Ordinal) && stuck == false && canStick) {

			stuck = true;
			transform.GetComponent<Rigidbody2D> ().gravityScale = 0.015f; 
			transform.GetComponent<Rigidbody2D> ().drag = 5.0f;
		}

	}
}
