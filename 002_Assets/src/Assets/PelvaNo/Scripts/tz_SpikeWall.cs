/*
 * Sets up a spiked wall segment that may remove itself at spawn, may slide along its own down axis
 * in a repeating cycle, and grows a fan of green spike sprites. Start rolls the random outcomes,
 * detaches the wall from its parent while remembering it, and spawns the spikes as children.
 * Update drives the lerp for whichever of canMoveDown or canMoveUp is set. Reaching the end calls
 * countMovesDown or afterMoveUp, which snap into place and start coroutines that flip the flags
 * after a delay. The wall destroys itself once the remembered parent is gone.
 */
using UnityEngine;
using System.Collections;

public class tz_SpikeWall : MonoBehaviour {
	/// <summary>
	/// 0 means pick 2 or 3 at Start; spawnSpikes builds patterns for 1 to 4 and nothing for other
	/// values.
	/// </summary>
	public int numberOfSpikes;
	public Sprite[] spikeSprites;

	/// <summary>
	/// When false, the 3-in-10 removal roll at Start is skipped.
	/// </summary>
	public bool canMaybeAutoDie = true;
	public bool canMaybeMove = true;
	bool movingSpikeWall;
	Vector3 startPosition;
	Vector3 movePosition;

	/// <summary>
	/// Counts descents; the second one triggers the 3 s cool-down and is reset to 0 there.
	/// </summary>
	int moveCount;

	bool canMoveDown;
	bool canMoveUp;
	/// <summary>
	/// Lerp parameters, advanced by speed each Update and snapped to 1 when a move ends.
	/// </summary>
	float timeLerpUp;
	float timeLerpDown;

	GameObject spikeWallBG;
	Vector3 BGscaleStart;
	Vector3 BGscaleEnd;

	float speed;
	/// <summary>
	/// Parent kept after detaching; Unity's null check turns true once it is destroyed, which ends
	/// this wall in Update.
	/// </summary>
	GameObject parentSave;

	void Start () {
		moveCount = 0;

		// The int overload excludes the max, giving 0..9; values 0 to 2 remove the wall, a 3-in-10
		// chance. Forcing 5 always keeps it.
		int RandomiseDeath = Random.Range(0, 10);
		if (!canMaybeAutoDie) { RandomiseDeath = 5; }

		if (RandomiseDeath < 3) {
			Destroy(this.gameObject);
		} else {
		// Detaching makes localPosition a world position, so startPosition and the world point
		// from TransformPoint share one space for the lerp; the wall no longer follows its
		// parent's motion.
		parentSave = transform.parent.gameObject;
		transform.parent = null;

			startPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
			Vector3 localVector = new Vector3(0, -0.5f, 0);
			// Half a unit along the wall's local down axis, rotated and scaled by its transform.
			movePosition = transform.TransformPoint(localVector);
		
			if (canMaybeMove) {
				int randomiseMove = Random.Range(0, 10);
				// Values above 2 make 7 of 10 walls move; the rest clear canMaybeMove.
				if (randomiseMove > 2) {
					movingSpikeWall = true;
					StartCoroutine(startWait());

					spikeWallBG = transform.GetChild(0).gameObject;
					// Background child 0 widens along x only during the descent, by a random 0.15
					// to 0.25 over its start width.
					BGscaleStart = new Vector3(0.2486476f, 0.6349502f, 1f);
					BGscaleEnd = new Vector3((0.2486476f) + Random.Range(0.15f, 0.25f), 0.6349502f, 1f);

					// speed is added to the lerp parameter per Update call, not scaled by time: at
					// 0.05 a move takes about 20 frames, at 0.02 about 50.
					speed = Random.Range(0.02f, 0.08f);
				} else {
					canMaybeMove = false;
				}
			}

			// The int Random.Range(2, 4) yields 2 or 3.
			if (numberOfSpikes == 0) { numberOfSpikes = Random.Range(2, 4); }
			spawnSpikes(numberOfSpikes);
		}
	}

	void Update () {		
		if (movingSpikeWall && canMoveDown) {
			// The parameter can pass 1 by up to one step; Vector3.Lerp clamps, so the wall still
			// lands on movePosition.
			if (timeLerpDown < 1f) { timeLerpDown = timeLerpDown + speed; }
			transform.localPosition = Vector3.Lerp(startPosition, movePosition, timeLerpDown);
			spikeWallBG.transform.localScale = Vector3.Lerp(BGscaleStart, BGscaleEnd, timeLerpDown);

			// countMovesDown clears canMoveDown in the same call, since StartCoroutine runs the
			// body to its first yield at once, so this fires once per descent.
			if (timeLerpDown >= 0.99f) {
				countMovesDown();
			}
		}

		if (movingSpikeWall && canMoveUp) {
			if (timeLerpUp < 1f) { timeLerpUp = timeLerpUp + speed; }
			transform.localPosition = Vector3.Lerp(movePosition, startPosition, timeLerpUp);
			spikeWallBG.transform.localScale = Vector3.Lerp(BGscaleEnd, BGscaleStart, timeLerpUp);

			if (timeLerpUp >= 0.99f) {
				afterMoveUp();
			}
		}

		// Unity's overloaded bool turns false once the saved parent is destroyed.
		if (!parentSave) { Death(); }
	}

	IEnumerator startWait() {
		// The int overload gives 1..9; 6 to 9, a 4-in-9 chance, delay the first descent by one
		// second.
		float maybeWait = Random.Range(1, 10);
		if (maybeWait > 5) {
			yield return new WaitForSeconds(1);
		}
		canMoveDown = true;
		canMoveUp = false;
	}

	void countMovesDown() {
		moveCount++;

		// Every second descent holds the wall down through the 3 s cool-down before rising; other
		// descents rise after 0.8 s.
		if (moveCount == 2) {
			StartCoroutine(movementCoolDown());
		} else {
			canMoveDown = false;
			// Snapping to movePosition and t=1 removes any overshoot, so the up-lerp starts from
			// the exact end point.
			this.gameObject.transform.localPosition = movePosition; timeLerpDown = 1;
			StartCoroutine(quickWait("fromDown"));
		}
	}

	void afterMoveUp() {
		canMoveUp = false;
		this.gameObject.transform.localPosition = startPosition; timeLerpUp = 1;
		StartCoroutine(quickWait("fromUp"));
	}

	/// <summary>
	/// After 0.8 s reverses direction: "fromDown" starts the climb from t=0, "fromUp" the next
	/// descent. WaitForSeconds uses scaled time, so the wait stalls while timeScale is 0.
	/// </summary>
	IEnumerator quickWait(string updown) {
		yield return new WaitForSeconds(0.8f);

		if (updown == "fromDown") { timeLerpUp = 0; canMoveUp = true; }
		if (updown == "fromUp") { timeLerpDown = 0; canMoveDown = true; }
	}

	/// <summary>
	/// Clears canMoveDown before the first yield, so Update stops calling countMovesDown during the
	/// 3 s wait.
	/// </summary>
	IEnumerator movementCoolDown() {
		canMoveDown = false;
		this.gameObject.transform.localPosition = movePosition; timeLerpDown = 1;
		yield return new WaitForSeconds(3f);
		moveCount = 0;
		StartCoroutine(quickWait("fromDown"));
	}

	//Spikes Spawning Patterns
	void spawnSpikes(int amt) {
		// Each spike is a new object with a random sprite tinted green on the Foreground layer, a
		// PolygonCollider2D and the tag Bulb, parented to the wall so it moves with it.
		string sortingName = "Foreground"; int orderInLayer = 1;

		if (amt == 1) {
			Vector3 localVector = new Vector3(0, 0.1f, 0);
			GameObject go = new GameObject("Spike1");
				// Offsets pass through TransformPoint, so they follow the wall's position,
				// rotation and scale. The scale is set before parenting, and parenting keeps world
				// scale, so the spike's size is the random 0.95 to 1.05 rather than a multiple of
				// the wall's.
				go.transform.position = transform.TransformPoint(localVector);
				float scale = Random.Range(0.95f, 1.05f);
				go.transform.localScale = new Vector3(scale, scale, scale);
				go.transform.rotation = this.transform.rotation;
				go.transform.parent = this.transform;
				SpriteRenderer goSR = go.AddComponent<SpriteRenderer>();
					goSR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					goSR.color = Color.green;
					goSR.sortingOrder = orderInLayer;
					goSR.sortingLayerName = sortingName;
				go.AddComponent<PolygonCollider2D>();
				go.tag = "Bulb";

		} else if (amt == 2) {
			// Two spikes 0.05 either side of centre, tilted 25° each way so they lean apart.
			Vector3 localVector1 = new Vector3(-0.05f, 0.1f, 0);
			GameObject go1 = new GameObject("Spike1");
				go1.transform.position = transform.TransformPoint(localVector1);
				float scale1 = Random.Range(0.95f, 1.05f);
				go1.transform.localScale = new Vector3(scale1, scale1, scale1);
				go1.transform.rotation = this.transform.rotation;
				go1.transform.Rotate(Vector3.forward * 25);
				go1.transform.parent = this.transform;
				SpriteRenderer go1SR = go1.AddComponent<SpriteRenderer>();
					go1SR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					go1SR.color = Color.green;
					go1SR.sortingOrder = orderInLayer;
					go1SR.sortingLayerName = sortingName;
				go1.AddComponent<PolygonCollider2D>();
				go1.tag = "Bulb";

			Vector3 localVector2 = new Vector3(0.05f, 0.1f, 0);
			GameObject go2 = new GameObject("Spike2");
				go2.transform.position = transform.TransformPoint(localVector2);
				float scale2 = Random.Range(0.95f, 1.05f);
				go2.transform.localScale = new Vector3(scale2, scale2, scale2);
				go2.transform.rotation = this.transform.rotation;
				go2.transform.Rotate(Vector3.forward * -25);
				go2.transform.parent = this.transform;
				SpriteRenderer go2SR = go2.AddComponent<SpriteRenderer>();
					go2SR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					go2SR.color = Color.green;
					go2SR.sortingOrder = orderInLayer;
					go2SR.sortingLayerName = sortingName;
				go2.AddComponent<PolygonCollider2D>();
				go2.tag = "Bulb";

		} else if (amt == 3) {

			// Three spikes: an upright middle one, and outer ones 0.1 out and lower at y 0.02,
			// leaning 35° away and stretched in height by up to 0.95 extra.
			Vector3 localVector1 = new Vector3(-0.1f, 0.02f, 0);
			GameObject go1 = new GameObject("Spike1");
				go1.transform.position = transform.TransformPoint(localVector1);
				float scale1 = Random.Range(0.95f, 1.05f);
				go1.transform.localScale = new Vector3(scale1, scale1 + Random.Range(0, 0.95f), scale1);
				go1.transform.rotation = this.transform.rotation;
				go1.transform.Rotate(Vector3.forward * 35);
				go1.transform.parent = this.transform;
				SpriteRenderer go1SR = go1.AddComponent<SpriteRenderer>();
					go1SR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					go1SR.color = Color.green;
					go1SR.sortingOrder = orderInLayer;
					go1SR.sortingLayerName = sortingName;
				go1.AddComponent<PolygonCollider2D>();
				go1.tag = "Bulb";

			Vector3 localVector2 = new Vector3(0, 0.1f, 0);
			GameObject go2 = new GameObject("Spike2");
				go2.transform.position = transform.TransformPoint(localVector2);
				float scale2 = Random.Range(0.95f, 1.05f);
				go2.transform.localScale = new Vector3(scale2, scale2, scale2);
				go2.transform.rotation = this.transform.rotation;
				go2.transform.parent = this.transform;
				SpriteRenderer go2SR = go2.AddComponent<SpriteRenderer>();
					go2SR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					go2SR.color = Color.green;
					go2SR.sortingOrder = orderInLayer;
					go2SR.sortingLayerName = sortingName;
				go2.AddComponent<PolygonCollider2D>();
				go2.tag = "Bulb";

			Vector3 localVector4 = new Vector3(0.1f, 0.02f, 0);
			GameObject go4 = new GameObject("Spike3");
				go4.transform.position = transform.TransformPoint(localVector4);
				float scale4 = Random.Range(0.95f, 1.05f);
				go4.transform.localScale = new Vector3(scale4, scale4 + Random.Range(0, 0.95f), scale4);
				go4.transform.rotation = this.transform.rotation;
				go4.transform.Rotate(Vector3.forward * -35);
				go4.transform.parent = this.transform;
				SpriteRenderer go4SR = go4.AddComponent<SpriteRenderer>();
					go4SR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					go4SR.color = Color.green;
					go4SR.sortingOrder = orderInLayer;
					go4SR.sortingLayerName = sortingName;
				go4.AddComponent<PolygonCollider2D>();
				go4.tag = "Bulb";

		} else if (amt == 4) {
			// Four spikes: two upright inner ones at ±0.05 and two outer ones at ±0.15, leaning
			// 35° away and stretched in height.
			Vector3 localVector1 = new Vector3(-0.15f, 0.1f, 0);
			GameObject go1 = new GameObject("Spike1");
				go1.transform.position = transform.TransformPoint(localVector1);
				float scale1 = Random.Range(0.95f, 1.05f);
				go1.transform.localScale = new Vector3(scale1, scale1 + Random.Range(0, 0.95f), scale1);
				go1.transform.rotation = this.transform.rotation;
				go1.transform.Rotate(Vector3.forward * 35);
				go1.transform.parent = this.transform;
				SpriteRenderer go1SR = go1.AddComponent<SpriteRenderer>();
					go1SR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					go1SR.color = Color.green;
					go1SR.sortingOrder = orderInLayer;
					go1SR.sortingLayerName = sortingName;
				go1.AddComponent<PolygonCollider2D>();
				go1.tag = "Bulb";

			Vector3 localVector2 = new Vector3(-0.05f, 0.1f, 0);
			GameObject go2 = new GameObject("Spike2");
				go2.transform.position = transform.TransformPoint(localVector2);
				float scale2 = Random.Range(0.95f, 1.05f);
				go2.transform.localScale = new Vector3(scale2, scale2, scale2);
				go2.transform.rotation = this.transform.rotation;
				go2.transform.parent = this.transform;
				SpriteRenderer go2SR = go2.AddComponent<SpriteRenderer>();
					go2SR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					go2SR.color = Color.green;
					go2SR.sortingOrder = orderInLayer;
					go2SR.sortingLayerName = sortingName;
				go2.AddComponent<PolygonCollider2D>();
				go2.tag = "Bulb";

			Vector3 localVector3 = new Vector3(0.05f, 0.1f, 0);
			GameObject go3 = new GameObject("Spike3");
				go3.transform.position = transform.TransformPoint(localVector3);
				float scale3 = Random.Range(0.95f, 1.05f);
				go3.transform.localScale = new Vector3(scale3, scale3, scale3);
				go3.transform.rotation = this.transform.rotation;
				go3.transform.parent = this.transform;
				SpriteRenderer go3SR = go3.AddComponent<SpriteRenderer>();
					go3SR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					go3SR.color = Color.green;
					go3SR.sortingOrder = orderInLayer;
					go3SR.sortingLayerName = sortingName;
				go3.AddComponent<PolygonCollider2D>();
				go3.tag = "Bulb";

			Vector3 localVector4 = new Vector3(0.15f, 0.1f, 0);
			GameObject go4 = new GameObject("Spike4");
				go4.transform.position = transform.TransformPoint(localVector4);
				float scale4 = Random.Range(0.95f, 1.05f);
				go4.transform.localScale = new Vector3(scale4, scale4 + Random.Range(0, 0.95f), scale4);
				go4.transform.rotation = this.transform.rotation;
				go4.transform.Rotate(Vector3.forward * -35);
				go4.transform.parent = this.transform;
				SpriteRenderer go4SR = go4.AddComponent<SpriteRenderer>();
					go4SR.sprite = spikeSprites[Random.Range(0, spikeSprites.Length)];
					go4SR.color = Color.green;
					go4SR.sortingOrder = orderInLayer;
					go4SR.sortingLayerName = sortingName;
				go4.AddComponent<PolygonCollider2D>();
				go4.tag = "Bulb";
		}
	}

	//Parent wall was destroyed
	void Death() { Destroy(this.gameObject); }
}
