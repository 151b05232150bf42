/*
 * Runs a placed bomb's fuse and its detonation. Start gives the bomb a random spin and possibly a
 * mirror flip, caches the camera shaker on the GameMaster-tagged object, and starts bombTick.
 * bombTick pulses the sprite from white toward red at rising strength, swaps the fuse sprites and
 * moves the first child along, then calls Explode. A collision with a Bulb-tagged object whose
 * name begins with "Spike" ends the fuse early. Explode turns the bomb into a trigger tagged
 * "Explosion", tells the player's scripts, shakes the camera and destroys the object shortly
 * after.
 */
using UnityEngine;
using System.Collections;

public class tz_bomb : MonoBehaviour {

	/// <summary>
	/// Indexes 1 and 2 are used for the fuse stages and 3 or 4 for the blast, so at least five
	/// entries are needed.
	/// </summary>
	public Sprite[] bombSprites;
	private SpriteRenderer bombRenderer;
	public GameObject explosionParticle;
	private tz_CameraShake camShake;
	/// <summary>
	/// Guards Explode so it runs once, even if the fuse ending and a Spike collision both reach it.
	/// </summary>
	private bool canExplode;
	
	// Use this for initialization
	void Start () 
	{
		camShake = GameObject.FindWithTag("GameMaster").GetComponent<tz_CameraShake>();

		// The int overload returns 0..9, so the unflipped branch (6..9) is taken four times in
		// ten. The other branch also flips around Y to mirror the sprite.
		float randomRotation = Random.Range(0,10);
		
		if(randomRotation >5){
			this.transform.rotation = Quaternion.Euler(0,0,Random.Range(0,360));
		}else{
			this.transform.rotation = Quaternion.Euler(0,180, Random.Range(0,360));
		}
		
		bombRenderer = transform.GetComponent<SpriteRenderer>();
		canExplode = true;
		// Started by name so that OnCollisionEnter2D can stop it with the same string.
		StartCoroutine("bombTick");
	}
	
	/// <summary>
	/// The waits add up to about 4.3 s before Explode. The red tint rises through 0.1, 0.25, 0.5
	/// and then full red.
	/// </summary>
	IEnumerator bombTick(){
		
		Color barelyRed = Color.Lerp(Color.white, Color.red, 0.1f);
		this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		yield return new WaitForSeconds(0.05f);
		this.transform.localScale = new Vector3(1f, 1f, 1f);
		yield return new WaitForSeconds(0.2f);
		bombRenderer.color = barelyRed;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = Color.white;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = barelyRed;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = Color.white;
		
		
		Color redish = Color.Lerp(Color.white, Color.red, 0.25f);
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = redish;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = Color.white;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = redish;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = Color.white;
		
		Color moreRed = Color.Lerp(Color.white, Color.red, 0.5f);
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = moreRed;
		bombRenderer.sprite = bombSprites[1];
		// The offset is in the bomb's local space. TransformPoint applies the random spin and
		// flip, so the child lands on the same spot of the sprite either way.
		Vector3 offset = new Vector3(-0.086f, 0.176f, 0);
		Vector3 sparkPosition = this.transform.TransformPoint(offset);
		this.transform.GetChild(0).transform.position = sparkPosition;
		
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = Color.white;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = moreRed;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = Color.white;
		
		
		Color mostRed = Color.Lerp(Color.white, Color.red, 1f);
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = mostRed;
		bombRenderer.sprite = bombSprites[2];
		Vector3 offset2 = new Vector3(0f, 0.164f, 0);
		Vector3 sparkPosition2 = this.transform.TransformPoint(offset2);
		this.transform.GetChild(0).transform.position = sparkPosition2;
		
		
		
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = Color.white;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = mostRed;
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = Color.white;
		
		// A squash to 0.95 and then a bulge to 1.2 in the last 0.3 s, just before the blast.
		this.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
		
		yield return new WaitForSeconds(0.25f);
		bombRenderer.color = mostRed;
		this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		yield return new WaitForSeconds(0.05f);
		
		
		
		Explode();
		
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		if( (other.gameObject.tag == "Bulb") && (other.transform.name.Substring(0,5) == "Spike") ){
			// Stopping the coroutine keeps its later steps from recolouring, rescaling or
			// re-exploding the blast.
			StopCoroutine("bombTick");
			Explode();
		}
	}
	
	void Explode()
	{
		if(canExplode){
			
			canExplode = false;
			GameObject.FindWithTag("Player").GetComponent<tz_playerController2D>().playMiscSoundEffect("explosion");
			
			Rigidbody2D rb = transform.GetComponent<Rigidbody2D>();
			CircleCollider2D bombCollider = transform.GetComponent<CircleCollider2D>();
			
			// Kinematic stops physics motion. As a trigger, overlapping objects get trigger
			// callbacks, where the bulb script checks for the "Explosion" tag.
			rb.isKinematic = true;
			bombCollider.isTrigger = true;
			this.transform.tag = "Explosion";
			
			// Enlarges the collider to cover the blast area.
			bombCollider.radius = 0.5f;
			bombRenderer.color = Color.white;
			this.transform.rotation = Quaternion.Euler(this.transform.rotation.x, 0, this.transform.rotation.z);
			
			
			// 0..9 again: values above 5 show sprite 4 (four in ten), the rest show sprite 3.
			int explodeImage = Random.Range(0,10);
			if(explodeImage > 5){
				explodeImage = 4;	
			}else{
				explodeImage = 3;	
			}
			
			bombRenderer.sprite = bombSprites[explodeImage];
			
			this.transform.rotation = Quaternion.Euler(0,0,0);
			Instantiate(explosionParticle, this.transform.position, this.transform.rotation);
			tz_playerPowerups bombCount = GameObject.FindWithTag("Player").GetComponent<tz_playerPowerups>();
			bombCount.removeBomb();
			
			camShake.Shake(0.025f,0.15f);
			
			// The 0.35 s delay keeps the blast sprite and trigger alive briefly so overlapping
			// objects react before removal.
			Destroy(this.gameObject, 0.35f);
		}
	}
	
}
