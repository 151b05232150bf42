/*
 * Controls an enemy that starts buried and rises to attack when a Player-tagged collider enters or
 * stays in its large trigger. In attack mode, Update pulses its scale, turns it toward the player
 * and moves it toward a random point near the player. waitAndFind re-rolls that point every timer
 * seconds. The enemy destroys itself when more than 8 units from the player. Frozen skulls and
 * named weapon objects call getHurt, which removes one health per 0.5 s cooldown and calls death
 * at zero. Start may remove the enemy outright based on saved progress, and the name chosen (A or
 * B) selects the stats.
 */
using UnityEngine;
using System.Collections;

public class tz_enemyAI : MonoBehaviour {
	public Transform target;
	private float moveSpeed;
	private float rotationSpeed;
	private Vector3 nearTarget;
	private bool canWaitAndFind;
	private float sightRadius;
	private float timer;
	private Vector3 startScale;
	private float scaleAmount;
	private float timeScaleAmount;
	private bool stuckInGround;
	private bool canWiggle = true;
	
	public bool getRandomName;
	
	public bool canAutoKill;
	
	public Sprite[] skullSprites;
	public GameObject skullParticle;
	public Sprite[] sphereSprites;
	
	private int health;
	private bool canDie;
	private Color startColor;
	private bool onCD;
	
	
	// Use this for initialization
	void Start () 
	{
		//Autokill randomly
		if(canAutoKill){
		// Rolls 0..59 and adds 2 per saved level and per bead, destroying the enemy above 40. With
		// no progress, 19 rolls in 60 remove it. With 5 levels and 5 beads, 39 in 60 do. Destroy
		// takes effect after the frame, so the rest of Start still runs.
		float autokillOdds = Random.Range(0, 60) + PlayerPrefs.GetInt("Levels Lasted") * 2 + PlayerPrefs.GetInt("Beads Collected") * 2;
			if(autokillOdds > 40){
				Destroy(this.gameObject);
			}
		}
		
		if(getRandomName){
			// 0..9 with values above 4 gives an even split between A and B.
			float randomName = Random.Range(0,10);
			if(randomName > 4){
				transform.name = "enemyCell_A";
			}else{
				transform.name = "enemyCell_B";
			}
		}
		
		target=GameObject.FindGameObjectWithTag("Player").transform;
		// sightRadius is still zero here because setStats runs later, so this first target is the
		// player's own position.
		nearTarget = Random.insideUnitSphere * sightRadius + target.transform.position;
		canWaitAndFind = true;
		
		if(transform.name == "enemyCell_A"){
			this.startScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
		}
		if(transform.name == "enemyCell_B"){
			// B uses a fixed base scale of 1.4 instead of its own scale.
			this.startScale = new Vector3(1.4f, 1.4f, 1.4f);
		}
		scaleAmount = Random.Range(1f, 1.07f);
		timeScaleAmount = Random.Range(5f, 6f);
		
		// The int overload gives 2 or 3.
		health = Random.Range(2, 4);
		onCD = false;
		canDie = true;
		startColor = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
		setStats();
		// Every enemy begins in ground mode and waits for the player.
		parameters("ground");
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Buried enemies and enemies with no health skip all movement.
		if(stuckInGround == false && health >= 1){
			
			
			
			if(canWiggle == true){
				Vector3 wiggleSize1 = new Vector3(this.startScale.x, this.startScale.y, this.startScale.z); 
				Vector3 wiggleSize2 = new Vector3( this.startScale.x * scaleAmount, this.startScale.y * scaleAmount, this.startScale.z * scaleAmount);
				
				// PingPong swings 0→1→0, so the scale moves between startScale and up to 7%
				// larger. One full cycle takes 2/timeScaleAmount, about 0.33 to 0.4 s.
				this.transform.localScale = Vector3.Lerp(wiggleSize1, wiggleSize2, Mathf.PingPong(Time.time * timeScaleAmount, 1));
			}
			 
			
			
			if(target != null){ 
				Vector3 relativePosition  = target.position - this.transform.position; 
				relativePosition.z = 0; //prevent rotation of z axis
			
				if(relativePosition != Vector3.zero){
					// FromToRotation points the root's local +x at the player. The Slerp eases it
					// there by rotationSpeed*deltaTime each frame.
					transform.rotation=Quaternion.Slerp(transform.rotation, Quaternion.FromToRotation(Vector3.right, relativePosition),rotationSpeed*Time.deltaTime );
				}
				
				// Resets the child's rotation so its sprite stays upright while the root turns.
				transform.GetChild(0).transform.rotation = Quaternion.identity;
				
				Vector2 translatedPosition = transform.position;
				transform.position = Vector2.MoveTowards(translatedPosition, new Vector2(nearTarget.x, nearTarget.y) , Time.deltaTime * moveSpeed);
				// The flag lets only one waitAndFind run at a time. A re-targets every 0.5 s and B
				// every 3.5 s.
				if(canWaitAndFind == true){
					StartCoroutine("waitAndFind");
					canWaitAndFind = false;
				}
				
				float enemyDist = Vector2.Distance(target.transform.position, this.transform.position);
				if(enemyDist > 8){
					Destroy(this.gameObject);
				}

				
			}
			
			// Velocity is zeroed each frame so physics pushes do not carry over; movement comes
			// only from MoveTowards on the transform.
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			
			
			
		}
	}
	
	IEnumerator waitAndFind()
	{
		nearTarget = Random.insideUnitSphere * sightRadius + target.transform.position;
		yield return new WaitForSeconds(timer);
		canWaitAndFind =true;
	}
	
	void setStats()
	{
		if(transform.name == "enemyCell_A"){
			//skull
			
			 moveSpeed = Random.Range(0.6f, 0.95f);
			 rotationSpeed = Random.Range(0.35f, 0.45f);
			 sightRadius = 1f;
			 timer = 0.5f;
		}
		if(transform.name == "enemyCell_B"){
			//orb 
			
			 moveSpeed = Random.Range(0.35f, 0.45f);
			 rotationSpeed = Random.Range(1.45f, 1.55f);
			 sightRadius = 3f;
			 timer = 3.5f;
		}
	}
	
	void parameters(string groundOrattack)
	{
		CircleCollider2D enemyCollider = GetComponent<CircleCollider2D>();
		
		// Ground mode uses a 1.35 trigger as a detection zone. Attack mode shrinks the collider to
		// a solid 0.18.
		if(groundOrattack == "ground"){
			stuckInGround = true;
			enemyCollider.radius = 1.35f;
			enemyCollider.isTrigger = true;
			transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = skullSprites[1];
			GetComponent<SpriteRenderer>().enabled = false;
		
		}
		if(groundOrattack == "attack"){
			transform.rotation = Quaternion.identity;
			this.smoke();
			stuckInGround = false;
			enemyCollider.radius = 0.18f;
			enemyCollider.isTrigger = false;
			transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = skullSprites[0];
			if(transform.name == "enemyCell_B"){
				GetComponent<SpriteRenderer>().sprite = sphereSprites[1];
			}
			GetComponent<SpriteRenderer>().enabled = true;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
	
		if(other.transform.tag == "Player" && stuckInGround == true){
		
			parameters("attack");
		}
		if(other.transform.tag == "Skull" && stuckInGround == false && other.transform.GetComponent<tz_skullAI>().frozen == true){
			this.getHurt();
		}
		// Weapons are matched by object name. "Bomb(Clone)" covers Unity's name for instantiated
		// copies.
		if(other.transform.name == "Bomb" || other.transform.name == "Bomb(Clone)" || 
		   other.transform.name == "CatSlash" || other.transform.name == "poopy" || 
		   other.transform.name == "Wing" || other.transform.name == "magicBoom"){
			
			if(stuckInGround == false){
				this.getHurt();
			}
		}
	}
	
	void OnTriggerStay2D(Collider2D other)
	{
		if(other.transform.tag == "Player" && stuckInGround == true){
			parameters("attack");
		}
		
		// Repeating these checks in Stay keeps hurting the enemy while it overlaps, limited by the
		// onCD cooldown.
		if(other.transform.tag == "Skull" && stuckInGround == false && other.transform.GetComponent<tz_skullAI>().frozen == true){
			this.getHurt();
		}
		if(other.transform.name == "Bomb" || other.transform.name == "Bomb(Clone)" || 
		   other.transform.name == "CatSlash" || other.transform.name == "poopy" || 
		   other.transform.name == "Wing" || other.transform.name == "magicBoom"){
			
			if(stuckInGround == false){
				this.getHurt();
			}
		}
	}
	
	void smoke()
	{
		GameObject particleObject = Instantiate(skullParticle, this.transform.position, this.transform.rotation) as GameObject;
		Destroy(particleObject, 6);
	}
	
	void getHurt()
	{
	
		if(onCD == false){
			onCD = true;
			health -= 1;
			// For example, health 3 takes three hits at least 0.5 s apart.
			if(health <= 0){
				this.death();
			}
			StartCoroutine("DMG_cooldown");
			// The sound plays on each hit that leaves health at zero or above, including the
			// killing hit.
			if(health >= 0){
				GameObject.FindWithTag("Player").GetComponent<tz_playerController2D>().playMiscSoundEffect("enemy_death");	
			}
			
		}
	}
	
	IEnumerator DMG_cooldown()
	{
		transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.red;
		yield return new WaitForSeconds(0.5f);
		
		onCD = false;
		transform.GetChild(0).GetComponent<SpriteRenderer>().color = startColor;
		
	}
	
	void death()
	{
		if(canDie == true){
			canDie = false;
			// Setting health to zero also stops Update's movement, because Update requires health
			// of at least 1.
			health = 0;
			this.smoke();
			
			GetComponent<SpriteRenderer>().enabled = false;
			transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			// As an untagged trigger, the enemy no longer blocks bodies or matches tag checks
			// during the 8 s before it is destroyed.
			GetComponent<CircleCollider2D>().isTrigger = true;
			this.gameObject.tag = "Untagged";
			Destroy(this.gameObject, 8);
		}
	}
}
