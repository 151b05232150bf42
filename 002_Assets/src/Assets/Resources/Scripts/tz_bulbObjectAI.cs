/*
 * Drives a short-lived bulb body. It spawns at a random smaller scale, pops in over 0.12 s through
 * grow, then drifts with random drag and gravity. Update counts lifetimer down by 0.01 each frame;
 * once it reaches zero, the bulb shrinks toward almost nothing until Death fires. Contacts with
 * other bulbs, skulls, pustules, explosions and named attack objects push it, shorten its life or
 * kill it. Death runs once through the alive flag, untags the bulb, spawns particles, hides the
 * sprite and destroys the object 2.5 s later.
 */
using UnityEngine;
using System.Collections;

public class tz_bulbObjectAI : MonoBehaviour {
	
	public GameObject bulbParticle;
	
	private float shrinkSpeed;
	/// <summary>
	/// Counts per frame, not per second. A start value of 10 lasts 1000 frames.
	/// </summary>
	private float lifetimer;
	private float lifetimerStart;
	private Vector3 startScale;
	/// <summary>
	/// Stays false until grow finishes, so contacts in the first 0.12 s are ignored and Death
	/// cannot run yet.
	/// </summary>
	private bool alive;
	// Use this for initialization
	void Start ()
	{
		lifetimer = Random.Range(0.45f, 10f);
		lifetimerStart = lifetimer;
		shrinkSpeed = Random.Range(1f, 4f);
		Rigidbody2D bulb_rb2D = transform.GetComponent<Rigidbody2D>();
		// The int overload gives whole values from 10 to 19.
		bulb_rb2D.drag = Random.Range(10, 20);
		bulb_rb2D.gravityScale = Random.Range(0.25f, 0.8f);
		
		float randomScaler = Random.Range(0.65f, 0.95f);
		Vector3 scaleChange = new Vector3(this.transform.localScale.x * randomScaler, this.transform.localScale.y * randomScaler, this.transform.localScale.z * randomScaler);
		
		this.transform.localScale = scaleChange;
		
		// Recorded after the random scaling, so grow returns to this reduced size.
		startScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
		
		StartCoroutine(grow());
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if(lifetimer > 0){
			lifetimer -= 0.01f;
		}
		
		if(lifetimer <= 0 && alive == true){
			lifetimer = 0;
			
			// Lerp moves the bulb a fraction deltaTime*shrinkSpeed of the remaining gap each
			// frame. With shrinkSpeed 2 at 60 fps, that is about 3.3% per frame, so the shrink
			// slows as it goes.
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.01f, 0.01f, 0.01f), Time.deltaTime * shrinkSpeed );
			// A new threshold between 0.35 and 0.5 is drawn each frame, so death comes once the x
			// scale falls into that band.
			if(transform.localScale.x <= Random.Range(0.35f, 0.5f)){
				Death();
			}
		}
	}
	
	
	void OnCollisionEnter2D(Collision2D other)
	{
		if(alive == true){
			if(other.gameObject.tag == "Bulb"){
				lifetimer -= 1f;
				collisionReaction(50f);
			}
			if(other.gameObject.tag == "Skull"){
				tz_skullAI enemyScript = other.gameObject.GetComponent<tz_skullAI>();
				// An undigested, unfrozen skull gets tryDigestSkull, and the bulb parents itself
				// to it and turns kinematic so it rides along while dying. An undigested frozen
				// skull just kills the bulb.
				if(enemyScript.Digested == false && enemyScript.frozen == false){
					enemyScript.tryDigestSkull();
					transform.parent = other.gameObject.transform;
					Rigidbody2D bulb_rb2D = transform.GetComponent<Rigidbody2D>();
					bulb_rb2D.isKinematic = true;
					Death();
				}
				if(enemyScript.Digested == false && enemyScript.frozen == true){
					Death();	
				}
			}
			
			if(other.gameObject.tag == "Explosion"){
				Death();
				
			}
		}
	}
	
	public void collisionReaction(float force)
	{
		// The bulb is only pushed once its timer has dropped more than 0.02 below its start, which
		// takes two frames of countdown or any collision penalty.
		if(lifetimer < lifetimerStart - 0.02f){
			float minForce = force - 13f;
			float maxForce = force + 13f;
			// The int overload gives 0..8: 6, 7 and 8 push right (three in nine), and 0..5 push
			// left. The force is within 13 of the argument, for example 50 gives 37..63.
			float randomChoice = Random.Range(0,9);
			if(randomChoice > 5){
				Rigidbody2D bulb_rb2D = transform.GetComponent<Rigidbody2D>();
				bulb_rb2D.AddForce( transform.right * Random.Range(minForce,maxForce) );
			}
			if(randomChoice <= 5){
				Rigidbody2D bulb_rb2D = transform.GetComponent<Rigidbody2D>();
				bulb_rb2D.AddForce( -transform.right * Random.Range(minForce,maxForce) );
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(alive == true){
			if(other.gameObject.tag == "Pustule"){
				collisionReaction(150f);
				Rigidbody2D bulb_rb2D = transform.GetComponent<Rigidbody2D>();
				bulb_rb2D.AddForce( transform.up * Random.Range(50,70) );
					
				// Only the object named "pustule_sprite" kills the bulb; other Pustule-tagged
				// triggers just bounce and lift it.
				if(other.transform.name == "pustule_sprite"){
					Death();	
				}
				
			}
			
			if(other.gameObject.tag == "Explosion"){
				Death();	
			}
			if(other.gameObject.name == "CatSlash"){
				Death();	
			}
			if(other.gameObject.name == "poopy"){
				lifetimer -= 1;
				// The bulb sticks to "poopy" by parenting and turning kinematic. It is not killed
				// here; it loses a second of life.
				transform.parent = other.gameObject.transform;
				Rigidbody2D bulb_rb2D = transform.GetComponent<Rigidbody2D>();
				bulb_rb2D.isKinematic = true;
			}
			if(other.gameObject.name == "magicBoom"){
				Death();	
			}
			if(other.gameObject.name == "Wing"){
				lifetimer -= 1;
				Rigidbody2D bulb_rb2D = transform.GetComponent<Rigidbody2D>();
				
				// Pushes the bulb horizontally away from the Wing; at exactly equal x there is no
				// sideways push. The int ranges give 250..299.
				if(transform.position.x > other.gameObject.transform.position.x){
					bulb_rb2D.AddForce( Vector3.right * Random.Range(250,300) );
				}else if(transform.position.x < other.gameObject.transform.position.x){
					bulb_rb2D.AddForce( -Vector3.right * Random.Range(250,300) );
				}
				bulb_rb2D.AddForce( transform.up * Random.Range(75,95) ); //lift bulb	
			}
			
		}
		
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		// Leaving the MainCamera-tagged trigger kills the bulb. Death's alive check makes repeat
		// calls harmless.
		if(other.transform.tag == "MainCamera"){
			Death();	
		}
	}
	
	void OnTriggerStay2D(Collider2D other)
	{
		// While overlapping, this gives a milder, repeated 80-force nudge on every physics step.
		if(other.gameObject.tag == "Bulb"){
			collisionReaction(80f);
		}
	}
	
	void Death()
	{
		if(alive == true){
			alive = false;
			this.gameObject.tag = "Untagged";
			// The tags are removed so other scripts' "Bulb" checks stop matching the dying bulb.
			// The code expects at least two children, with the sprite on child 0.
			transform.GetChild(1).transform.gameObject.tag = "Untagged";
			
			GameObject particleSystem = Instantiate(bulbParticle, this.transform.position, this.transform.rotation) as GameObject;
			// Parented so the particles go away with the bulb when die destroys it.
			particleSystem.transform.parent = transform;
			SpriteRenderer myRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
			myRenderer.sprite = null;
			StartCoroutine("die");
		}
	}
	
	IEnumerator die()
	{
		
		yield return new WaitForSeconds(2.5f);
		Destroy(this.gameObject);
	}
	
	IEnumerator grow()
	{
		this.transform.localScale = new Vector3(transform.localScale.x/2, transform.localScale.y/2, transform.localScale.z/2);
		yield return new WaitForSeconds(0.12f);
		this.transform.localScale = startScale;
		alive = true;
	}
	
	/// <summary>
	/// Sets the countdown directly. lifetimerStart is unchanged, so collisionReaction still
	/// measures from the original start.
	/// </summary>
	public void lifeTimerSet(int amt)
	{
		this.lifetimer = amt;
	}
}
