/*
 * A follower bead that joins the end of the player's chain of up to five beads on start, hanging
 * from the previous link by a SpringJoint2D and registering itself in the player's connectedBeads
 * slots. It shows a random bead sprite, tinted with the player's selected color a moment later.
 * Each physics step it faces the object it hangs from and, once die is set, marks itself not
 * alive. Hazard contacts cost one heart from its hearts container, with a short red-flash
 * cooldown. Shortly after start it adds to the persistent "Beads Collected" count, shows floating
 * text and awards the player 150 points.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class tz_followeBeadAI : MonoBehaviour {

	private GameObject playerLink;
	/// <summary>
	/// Found by the "Player" tag in Start and shared by attachBead, GetHurt and the scoring
	/// methods.
	/// </summary>
	private tz_playerController2D playerAI;

	//sprites
	public Sprite[] beadSprites;

	//for animating
	private SpriteRenderer myRenderer;

	//attachment to another object
	private GameObject Who;
	/// <summary>
	/// Only becomes true when attachBead actually links the bead; FixedUpdate turns the bead toward
	/// Who only while this is set.
	/// </summary>
	public bool attached;

	//stats
	public GameObject myHealthBar;
	public bool die;
	public GameObject myHeartsContainer;
	private tz_HeartsController myHeartsController;
	/// <summary>
	/// True for the 0.2 s after a hit, during which GetHurt ignores further damage.
	/// </summary>
	private bool onCD;
	/// <summary>
	/// Kept so CoolDownDmg can return the sprite to its normal tint after the red flash.
	/// </summary>
	private Color selectedColor;
	public bool alive;

	private GameObject GameMaster;
	private tz_CameraShake camShake;

	private bool canSpawnDT; //spawn drifting text
	private bool canSendScore; //send the appropriate amount of points to playerAI
	private bool canSpawnBDT; //spawn drifting text without increasing points

	// Use this for initialization
	void Start () 
	{
		canSendScore = true;
		canSpawnDT = true;
		canSpawnBDT = true;
		GameMaster = GameObject.FindWithTag("GameMaster");
		camShake = GameMaster.GetComponent<tz_CameraShake>();

		playerLink = GameObject.FindWithTag("Player");
		playerAI = playerLink.GetComponent<tz_playerController2D>();

		// Must run after playerAI is found, since the chain position comes from
		// playerAI.numberOfBeads.
		attachBead();

		myRenderer = transform.GetComponent<SpriteRenderer>();

		// Must follow the renderer lookup above, because pickSprite writes to myRenderer.
		pickSprite();

		onCD = false;
		alive = true;

		StartCoroutine("waitAndScore");
	}

	void pickSprite()
	{
		// The integer Random.Range excludes its upper bound, so any index of beadSprites can be
		// picked.
		myRenderer.sprite = beadSprites[Random.Range(0, beadSprites.Length)];
		StartCoroutine("waitAndColor");
	}

	void attachBead()
	{
		// With five or more beads already attached nothing happens: no spring link, no rename and
		// attached is not set. Each possible count picks exactly one branch below, so the new bead
		// hangs from the previous tail.
		if(playerAI.numberOfBeads <5)
		{
			//attach to player object first
			if(playerAI.numberOfBeads == 0)
			{
				Who = playerLink;

				//tell the owner
				playerAI.connectedBeads.Bead1 = this.transform.gameObject;
			}
			//attach to first bead object second
			if(playerAI.numberOfBeads == 1)
			{
				Who = playerAI.connectedBeads.Bead1;

				//tell the owner
				playerAI.connectedBeads.Bead2 = this.transform.gameObject;
			}
			//attach to second bead object third
			if(playerAI.numberOfBeads == 2)
			{
				Who = playerAI.connectedBeads.Bead2;

				//tell the owner
				playerAI.connectedBeads.Bead3 = this.transform.gameObject;
			}
			//attach to third bead object fourth
			if(playerAI.numberOfBeads == 3)
			{
				Who = playerAI.connectedBeads.Bead3;

				//tell the owner
				playerAI.connectedBeads.Bead4 = this.transform.gameObject;
			}
			//attach to fourth bead object fifth
			if(playerAI.numberOfBeads == 4)
			{
				Who = playerAI.connectedBeads.Bead4;

				//tell the owner
				playerAI.connectedBeads.Bead5 = this.transform.gameObject;
			}

			//connect the SpringJoint2D to the Rigidbody2D
			Rigidbody2D WhoRig = Who.GetComponent<Rigidbody2D>();
			SpringJoint2D SpringRig = this.GetComponent<SpringJoint2D>();

			// The spring now pulls this bead toward the body chosen above.
			SpringRig.connectedBody = WhoRig;
			// The increment follows slot selection, so the branches above compare against the
			// count from before this bead joined.
			playerAI.numberOfBeads++;

			// For example, with two beads already attached, this bead takes slot Bead3, hangs from
			// Bead2, and is named "FollowerBead3".
			this.transform.name = "FollowerBead" + playerAI.numberOfBeads;

			this.attached = true;
			playerAI.renderBeadLine();
		}
		
	}

	// called every physics step
	void FixedUpdate () 
	{
		//check for death and do it if it is the check
		if(die)
		{
			Death();
		}

		//controls face/hair axis direction
		if(attached)
		{
			//flip to the right
			if((Who) && (Who.transform.position.x > transform.position.x))
			{  
				// The bead faces right when its parent is to the right and is mirrored around Y
				// when the parent is to the left. With equal x, or once Who is destroyed, the last
				// rotation is kept.
				this.transform.rotation = Quaternion.Euler(0,0,0);
			}
			else if((Who) && (Who.transform.position.x < transform.position.x)) 
			{
				this.transform.rotation = Quaternion.Euler(0,180,0);
			}
		}
	}

	IEnumerator waitAndColor()
	{
		// The player's selectedColor is read after this short delay rather than inside Start.
		yield return new WaitForSeconds(0.01f);

		tz_playerController2D playerC = GameObject.FindWithTag("Player").GetComponent<tz_playerController2D>();
		myRenderer.color = playerC.selectedColor;
		selectedColor = playerC.selectedColor;
	}

	void Death()
	{
		// Only clears alive, which stops collision damage and bonus text; the sprite and
		// attachment are left unchanged.
		alive = false;
	}

	public void Revive()
	{
		die = false;
		alive = true;

		// Maps each dead sprite name to a fixed index in beadSprites, so the array order must
		// match these six names. Any other sprite name leaves the sprite unchanged.
		if(myRenderer.sprite.name == "Dead_hero")
		{
			myRenderer.sprite = beadSprites[0];
		}
		else if(myRenderer.sprite.name == "Dead_clown")
		{
			myRenderer.sprite = beadSprites[1];
		}
		else if(myRenderer.sprite.name == "Dead_kitten")
		{
			myRenderer.sprite = beadSprites[2];
		}
		else if(myRenderer.sprite.name == "Dead_monkey")
		{
			myRenderer.sprite = beadSprites[3];
		}
		else if(myRenderer.sprite.name == "Dead_owl")
		{
			myRenderer.sprite = beadSprites[4];
		}
		else if(myRenderer.sprite.name == "Dead_wizard")
		{
			myRenderer.sprite = beadSprites[5];
		}
	}

	
	void OnCollisionEnter2D(Collision2D other)
	{
		// Solid contacts with "Bulb" or "Enemy" objects hurt only while the bead is alive.
		if(other.gameObject.tag == "Bulb" && alive)
		{
			GetHurt();
		}
		if(other.gameObject.tag == "Enemy" && alive)
		{
			GetHurt();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Explosion" && alive)
		{
			GetHurt();
		}
		if(other.gameObject.tag == "Enemy" && alive)
		{
			GetHurt();
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{
		// Fires on every physics step of overlap, so continuous contact costs a heart once every
		// cooldown period rather than every step.
		if(other.gameObject.tag == "Explosion" && alive)
		{
			GetHurt();
		}
		if(other.gameObject.tag == "Enemy" && alive)
		{
			GetHurt();
		}
	}

	void GetHurt()
	{
		//if not on damage cooldown and the game is not won...
		if(!onCD && !playerAI.wonGame)
		{
			// The hearts controller is fetched on first hit and cached. If the container has none,
			// no heart is lost, but the shake and cooldown below still happen.
			if(myHeartsController == null)
			{
				//and no connection has been found
				myHeartsController = myHeartsContainer.GetComponent<tz_HeartsController>();

				if(myHeartsController != null)
				{
					myHeartsController.changeHeartCount(-1);
				}				
			}
			else
			{
				myHeartsController.changeHeartCount(-1);
			}
			
			//shake camera
			camShake.Shake(.01f, .05f);

			// Starts the 0.2 s window in which onCD blocks further damage.
			StartCoroutine(CoolDownDmg());
		}
	}
	
	IEnumerator CoolDownDmg()
	{
		onCD = true;
		myRenderer.color = Color.red;
		yield return new WaitForSeconds(0.1f);
		// The second 0.1 s shows a half blend between the normal tint and red before the normal
		// tint returns.
		myRenderer.color = Color.Lerp(selectedColor, Color.red, 0.5f);
		yield return new WaitForSeconds(0.1f);
		onCD = false;
		myRenderer.color = selectedColor;
	}

	IEnumerator waitAndScore()
	{
		yield return new WaitForSeconds(0.05f);

		//send score
		int currentBeadNum = PlayerPrefs.GetInt("Beads Collected");
		PlayerPrefs.SetInt("Beads Collected", currentBeadNum + 1);
		createDriftText();

		sendScore();
	}

	void createDriftText()
	{
		if(canSpawnDT)
		{
			// The flag is reset 0.5 s later by driftTextCoolDown, so at most one text appears per
			// half second.
			canSpawnDT = false;

			GameObject driftText = new GameObject("driftText");
			tz_driftText driftScript = driftText.AddComponent<tz_driftText>();
			driftScript.initText(Color.white, this.gameObject, 150, "random");

			StartCoroutine("driftTextCoolDown");
		}
	}

	IEnumerator driftTextCoolDown()
	{
		yield return new WaitForSeconds(0.5f);
		canSpawnDT = true;
	}

	public void bonusDriftText()
	{
		// canSpawnBDT is never set back to true, so each bead can give this bonus text and 150
		// points at most once.
		if(canSpawnBDT && alive)
		{
			canSpawnBDT = false;

			GameObject driftText = new GameObject("driftText");
			tz_driftText driftScript = driftText.AddComponent<tz_driftText>();
			driftScript.initText(Color.white, this.gameObject, 150, "random");

			playerAI.ReceiveScore(150);
		}
	}

	void sendScore()
	{
		if(canSendScore)
		{
			// The 0.5 s cooldown below limits how often this bead sends its 150 points.
			canSendScore = false;
			playerAI.ReceiveScore(150);

			StartCoroutine("scoreSendCoolDown");
		}
	}

	IEnumerator scoreSendCoolDown()
	{
		yield return new WaitForSeconds(0.5f);
		canSendScore = true;
	}
}
