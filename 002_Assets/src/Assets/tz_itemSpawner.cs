/*
 * A pickup that gets a random sprite on start: a food sprite when Random.Range(0,10) gives 6 to 9,
 * so about 4 in 10, and an object sprite otherwise. While it is outside the camera's trigger, it
 * destroys itself after 3 s, and entering that trigger stops the countdown. On its first contact
 * with the player, a food item uses its sprite name to give points and hearts, shows two floating
 * texts, awards the score and heals the beads before destroying itself. The object type does
 * nothing on contact.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class tz_itemSpawner : MonoBehaviour {

	public Sprite[] foodSprites;
	public Sprite[] objectSprites;
	private int myType;
	private bool selfDestructTimer;
	private SpriteRenderer itemRenderer;
	private int heartsToGive;
	private int pointsToGive;
	private bool canInteract;

	private tz_HeartsController[] HeartsControllers;

	[SerializeField]
	private bool canSpawnDT; //spawn drifting text
	[SerializeField]
	private bool canSpawnDT2; //spawn drifting text2

	// Use this for initialization
	void Start () 
	{
		canSpawnDT = true;
		canSpawnDT2 = true;
		itemRenderer = transform.GetComponent<SpriteRenderer>();
		selfDestructTimer = true;
		chooseItemType();
		canInteract = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(selfDestructTimer)
		{
			// A new deathTimer starts on every frame while the flag is set, so the item is
			// destroyed 3 s after the first frame outside the camera.
			StartCoroutine("deathTimer");
		}
	}

	IEnumerator deathTimer()
	{
		yield return new WaitForSeconds(3);
		Destroy(this.gameObject);
	}

	void chooseItemType()
	{
		int chance = Random.Range(0,10);
		//1 // Foods
		if(chance > 5){myType = 1;} //can be changed to account for percent spawn per class
		//2 //Two kinds of Objects
		else{myType = 2;}

		pickSprite(myType);
	}

	void pickSprite(int type)
	{
		//1 // Foods
		if(type == 1)
		{
			itemRenderer.sprite = foodSprites[Random.Range(0,foodSprites.Length)];
		}
		//2 //Two kinds of Objects
		else if(type == 2)
		{
			itemRenderer.sprite = objectSprites[Random.Range(0,objectSprites.Length)];
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.transform.tag == "MainCamera")
		{
			selfDestructTimer = false;
			// Stopping by name ends every running deathTimer at once. OnTriggerExit2D sets the
			// flag again, which restarts the countdown.
			StopCoroutine("deathTimer");
		}

		//if the player touches the item then...
		if(other.transform.tag == "Player" && canInteract)
		{
			interact(other.gameObject);
			// canInteract is cleared after the first player contact, so the item can only be used
			// once.
			canInteract = false;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.transform.tag == "MainCamera")
		{
			selfDestructTimer = true;
		}
	}

	void interact(GameObject sent)
	{
		//1 // Foods
		if(myType == 1)
		{
			// Unlisted food names keep the 0 hearts and 0 points that the fields start with.
			if(itemRenderer.sprite.name == "apple_1")
			{
				heartsToGive = 3;
				pointsToGive = 30;
			}
			else if(itemRenderer.sprite.name == "apple_2")
			{
				heartsToGive = 3;
				pointsToGive = 30;
			}
			else if(itemRenderer.sprite.name == "burger")
			{
				heartsToGive = 4;
				pointsToGive = 40;
			}
			else if(itemRenderer.sprite.name == "chicken_whole")
			{
				heartsToGive = 5;
				pointsToGive = 50;
			}
			else if(itemRenderer.sprite.name == "candy_1")
			{
				heartsToGive = 1;
				pointsToGive = 10;
			}
			else if(itemRenderer.sprite.name == "candy_2")
			{
				heartsToGive = 1;
				pointsToGive = 10;
			}
			else if(itemRenderer.sprite.name == "carrot")
			{
				heartsToGive = 2;
				pointsToGive = 20;
			}
			else if(itemRenderer.sprite.name == "Pizza"){
				heartsToGive = 4;
				pointsToGive = 40;
			}

			sent.GetComponent<tz_playerController2D>().playMiscSoundEffect("eat");
			createDriftText(Color.white, pointsToGive, "up");
			createDriftText2(Color.red, heartsToGive, "down");
			sent.GetComponent<tz_playerController2D>().ReceiveScore(pointsToGive);
			// healBeads runs after the score because it destroys the item once its loop reaches
			// the last hearts controller.
			healBeads(sent);
		}
		//2 //Two kinds of Objects
		else if(myType == 2)
		{
		}
	}

	void healBeads(GameObject recieved)
	{
		recieved.GetComponent<tz_playerController2D>().Heal(heartsToGive);

		if(HeartsControllers == null)
		{
			// The hearts controllers are found once and reused. Each controller that does not
			// belong to the player gets heartsToGive hearts, and the player is healed separately
			// above.
			HeartsControllers = FindObjectsOfType(typeof(tz_HeartsController)) as tz_HeartsController[];
		}

		foreach (tz_HeartsController HeartC in HeartsControllers)
		{
			if(!HeartC.playerHearts)
			{
				HeartC.changeHeartCount(heartsToGive);
			}

			// With no controllers found, the loop never runs and the item is left to deathTimer.
			if(HeartC == HeartsControllers[HeartsControllers.Length -1])
			{
				//destroy item
				death(0.05f);
			}
		}
	}

	void createDriftText(Color myColor, int numToSend, string upDownNeither)
	{
		if(canSpawnDT)
		{
			canSpawnDT = false;

			GameObject driftText = new GameObject("driftText");
			tz_driftText driftScript = driftText.AddComponent<tz_driftText>();
			driftScript.initText(myColor, this.gameObject, numToSend, upDownNeither);
		}
	}

	void createDriftText2(Color myColor, int numToSend, string upDownNeither)
	{
		if(canSpawnDT2)
		{
			canSpawnDT2 = false;
			GameObject driftText = new GameObject("driftText");
			tz_driftText driftScript = driftText.AddComponent<tz_driftText>();
			driftScript.initText(myColor, this.gameObject, numToSend, upDownNeither);
		}
	}

	void death(float timer)
	{
		// Turns the item black before it is destroyed after the given delay.
		itemRenderer.color = Color.black;
		Destroy(this.gameObject, timer);
	}
}
