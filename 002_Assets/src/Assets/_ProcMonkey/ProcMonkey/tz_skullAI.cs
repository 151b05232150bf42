/*
 * Drives one skull object from spawn to removal. Start randomizes its health, size, flip and
 * sprite, and the trigger callbacks turn contacts into pushes, digestion, freezing or burning.
 * Digestion lowers Health until Update shrinks the skull and calls Death, while burning runs
 * burnTimer to Death instead; the burned flag keeps these two paths apart. While the skull is
 * outside the camera trigger, a three-second deathTimer removes it. Death reports back to the
 * spawning pustule and to a holding Hero before destroying the object.
 */
using UnityEngine;
using System.Collections;

public class tz_skullAI : MonoBehaviour {

	public Sprite[] skullSprites;

	public bool Digested;
	/// <summary>
	/// Integer Random.Range excludes its max, so Health starts at 1 or 2, and one or two digest
	/// hits bring it to 0.
	/// </summary>
	int Health;
	GameObject parentPustule;

	/// <summary>
	/// While this is true, Update starts a new deathTimer each frame. It is set on spawn and on
	/// leaving the camera trigger, and cleared on entering it.
	/// </summary>
	bool selfDestructTimer;

	public string typeOfSkull;

	public bool alive;
	public bool frozen;
	public bool burned;

	void Start () {
		selfDestructTimer = true;
		Health = Random.Range(1,3);

		float scaleNum;
		if(typeOfSkull == string.Empty) {
			scaleNum = Random.Range(-0.45f, 0.15f);
		} else {
			scaleNum = Random.Range(-0.45f, 0f);
			float side = transform.localScale.y + scaleNum;
			// Random.Range(1,10) gives 1 to 9, so values 6 to 9 (4 of 9 cases) make the Y scale
			// negative and mirror the skull vertically.
			float sideChange = Random.Range(1,10);
			if(sideChange >=6) {
				side *= -1f;
			}
			// Typed skulls shrink by up to 0.45 on every axis; e.g. scaleNum -0.2 on a unit scale
			// gives (0.8, ±0.8, 0.8).
			transform.localScale = new Vector3(transform.localScale.x + scaleNum, side, transform.localScale.z + scaleNum);
		}

		pickSprite();
	}

	void pickSprite() {
		// The sprite lives on the first child, so the prefab must keep its SpriteRenderer at child
		// index 0.
		SpriteRenderer newSR = transform.GetChild(0).transform.GetComponent<SpriteRenderer>();

		if(typeOfSkull == string.Empty) {
			// Untyped skulls pick any sprite, while each typed name maps to a fixed index, so
			// skullSprites needs at least six entries; a name that matches no branch keeps the
			// prefab's sprite.
			newSR.sprite = skullSprites[Random.Range(0, skullSprites.Length)];
		} else if(typeOfSkull == "hero") {
			newSR.sprite = skullSprites[1];
		} else if(typeOfSkull == "clown") {
			newSR.sprite = skullSprites[0];
		} else if(typeOfSkull == "kitten") {
			newSR.sprite = skullSprites[2];
		} else if(typeOfSkull == "monkey") {
			newSR.sprite = skullSprites[3];
		} else if(typeOfSkull == "owl") {
			newSR.sprite = skullSprites[4];
		} else if(typeOfSkull == "wiard") {
			newSR.sprite = skullSprites[5];
		}

		int randomAngle = Random.Range(1,10);
		// Values 6 to 9 (4 of 9) leave the child unrotated; otherwise a 180 degree Y turn shows it
		// facing the other way.
		if(randomAngle > 5) {
			transform.GetChild(0).transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
		} else {
			transform.GetChild(0).transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
		}

		alive = true;
		frozen = false;
		burned = false;
	}

	// Update is called once per frame
	void Update () {
		
		// Once health is spent and the skull is not burning, it eases toward 0.01 scale each
		// frame; burned skulls are left to burnTimer. Health is clamped because extra digest hits
		// push it below 0.
		if(!burned && Health <= 0) {
			Digested = true;
			Health = 0;
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.01f, 0.01f, 0.01f), Time.deltaTime * 0.5f);
			// Only x is tested, since y may be negative after the flip in Start.
			if(transform.localScale.x <= 0.2f) {
				Death();
			}
		}

		if(selfDestructTimer) {
			StartCoroutine("deathTimer");
		}
	}

	IEnumerator deathTimer() {
		yield return new WaitForSeconds(3);
		Death();
	}

	public void collisionReaction(float force) {
		// Push strength is force ±13; from a pustule hit (150) it lies between 137 and 163.
		float minus = force - 13;
		float plus = force + 13;
		// Integer range 0 to 8; 6, 7 or 8 (3 of 9) push along transform.right, and the rest push
		// the opposite way.
		float num = Random.Range(0,9);
		if(num > 5) {
			Rigidbody2D thisRigidBody = transform.GetComponent<Rigidbody2D>();
			thisRigidBody.AddForce(transform.right * Random.Range(minus, plus));
		} else {
			Rigidbody2D thisRigidBody = transform.GetComponent<Rigidbody2D>();
			thisRigidBody.AddForce(-transform.right * Random.Range(minus, plus));
		}
	}

	void OnTriggerEnter2D(Collider2D other) {

		if (other.transform.tag == "MainCamera") {
			selfDestructTimer = false;
			// Stopping by name cancels the coroutine started with the string "deathTimer", so the
			// skull survives while inside the camera trigger.
			StopCoroutine("deathTimer");
		}

		if(other.gameObject.tag == "Pustule") {

			collisionReaction(150);
			
			Rigidbody2D thisRigidBody = transform.GetComponent<Rigidbody2D>();
			thisRigidBody.AddForce(transform.up * Random.Range(50, 70));

			// A frozen skull with no parent freezes the pustule it hits, unless that pustule is
			// already frozen.
			if(frozen && transform.parent == null) {
				tz_pustule thisPustule = other.GetComponent<tz_pustule>();
				if(other.GetComponent<tz_pustule>() && !thisPustule.frozen) {
					thisPustule.freezePustule();
				}
			}
		}

		if(other.gameObject.tag == "Bulb" && !frozen) {
			tryDigestSkull();
		}

		if(other.gameObject.tag == "Explosion" && !burned) {
			tryBurnSkull();
		}

		if(other.transform.name == "poopy" && !frozen) {
			tryDigestSkull();
		}

		// Wing contact pushes the skull horizontally away from the wing (250 to 299) and adds an
		// upward kick; at equal x only the upward kick applies.
		if(other.gameObject.name == "Wing") {
			
			Rigidbody2D thisRigidBody = transform.GetComponent<Rigidbody2D>();
			
			if(transform.position.x > other.gameObject.transform.position.x) {
				thisRigidBody.AddForce(Vector3.right * Random.Range(250,300));
			} else if(transform.position.x < other.gameObject.transform.position.x) {
				thisRigidBody.AddForce(-Vector3.right * Random.Range(250,300));
			}
			
			thisRigidBody.AddForce(transform.up * Random.Range(75,95));
		}
	}

	void OnTriggerStay2D(Collider2D other) {
		if(other.gameObject.tag == "Explosion" && !burned) {
			tryBurnSkull();
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if(other.transform.tag == "MainCamera") {
			selfDestructTimer = true;
		}
	}

	public void tryDigestSkull() {

		SpriteRenderer skullSR = transform.GetChild(0).GetComponent<SpriteRenderer>();
		Color colorChange = skullSR.color;
		
		// Each hit tints the skull further toward green; at 0 it is marked not alive and Update
		// begins the shrink.
		Health = Health - 1;
		if(Health == 2) {
			skullSR.color = Color.Lerp(colorChange, Color.green, 0.55f);
		} else if(Health == 1){
			skullSR.color = Color.Lerp(colorChange, Color.green, 0.95f);
		} else if(Health == 0) {
			skullSR.color = Color.Lerp(colorChange, Color.green, 0.45f);
			alive = false;
		}
	}

	public void tryBurnSkull() {
		burned = true;
		// Stopping freezeTimer keeps a pending thaw from repainting the skull white during the
		// burn.
		StopCoroutine("freezeTimer");
		StartCoroutine("burnTimer");
	}

	/// <summary>
	/// Lowers the spawning pustule's child count and makes a Hero parent release the skull before
	/// destroying it.
	/// </summary>
	void Death() {
		if(parentPustule) {
			tz_skullDropPustule parent = parentPustule.GetComponent<tz_skullDropPustule>();
			parent.tryLowerChildrenNum();
		}

		if(transform.parent != null && transform.parent.name == "Hero") {
			tz_playerPowerups playerPower = transform.parent.GetComponent<tz_playerPowerups>();
			playerPower.tryDropObject(gameObject);
		}

		Destroy(gameObject);
	}

	public void setParentPustule(GameObject sent) {
		parentPustule = sent;
	}

	/// <summary>
	/// freezeSkull sets frozen and cancels any thaw in progress; shootfrozenSkull then starts
	/// freezeTimer, so the skull thaws six seconds after being shot.
	/// </summary>
	public void freezeSkull() {
		frozen = true;
		StopCoroutine("freezeTimer");
	}
	public void shootfrozenSkull() {
		StartCoroutine("freezeTimer");
	}
	/// <summary>
	/// Tints back toward white in three 0.1-second steps, then clears frozen and destroys the
	/// second child, if there is one.
	/// </summary>
	IEnumerator freezeTimer() {
		SpriteRenderer skullSR = transform.GetChild(0).GetComponent<SpriteRenderer>();
		Color colorSave = skullSR.color;
		
		yield return new WaitForSeconds(6);
		skullSR.color = Color.Lerp(colorSave, Color.white, 0.25f);
		yield return new WaitForSeconds(0.1f);
		skullSR.color = Color.Lerp(colorSave, Color.white, 0.5f);
		yield return new WaitForSeconds(0.1f);
		skullSR.color = Color.Lerp(colorSave, Color.white, 0.75f);
		yield return new WaitForSeconds(0.1f);
		frozen = false;
		skullSR.color = Color.Lerp(colorSave, Color.white, 1f);
		
		if(transform.childCount > 1) {
			Destroy(transform.GetChild(1).gameObject);
		}
	}

	/// <summary>
	/// Tints from red toward dark grey while alpha drops from 255 to 20 over about 0.3 seconds,
	/// then calls Death.
	/// </summary>
	IEnumerator burnTimer() {
		SpriteRenderer skullSR = transform.GetChild(0).GetComponent<SpriteRenderer>();
		Color colorSave = Color.red;
		
		skullSR.color = Color.Lerp(colorSave, new Color32(45, 45, 45, 255), 0.25f);
		yield return new WaitForSeconds(0.1f);
		skullSR.color = Color.Lerp(colorSave, new Color32(45, 45, 45, 150), 0.5f);
		yield return new WaitForSeconds(0.1f);
		skullSR.color = Color.Lerp(colorSave, new Color32(45, 45, 45, 95), 0.75f);
		yield return new WaitForSeconds(0.1f);
		skullSR.color = Color.Lerp(colorSave, new Color32(45, 45, 45, 20), 1f);
		
		Death();
	}
}
