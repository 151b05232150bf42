/*
 * A floating jar with a random spin and a small push, whose child sprite cycles through random
 * items until the player breaks the jar with one or two calls to tryOpenJar. Breaking plays an
 * opening animation that removes the box collider and leaves only the current item visible. While
 * the circle collider is solid, the first player contact grants that item once. The item's sprite
 * name sets the hearts, points and effect: healing beads, clearing nearby bulbs or pustules, a
 * bomb, invincibility, or a heal that also revives dead beads. Sushi, banana and bomb pickups
 * raise persistent PlayerPrefs counters that unlock beads, and most effect paths end by calling
 * death.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class tz_itemJar : MonoBehaviour 
{
	public Sprite[] possibleItems;
	public Sprite[] jarSprites;
	public GameObject cloudParticlePrefab;
	private SpriteRenderer childSR;
	private float waitTime;
	private bool canOpenJar;
	private int timeReset;
	private int JarHealth; //main start health
	/// <summary>
	/// Rolled once in Start; together with JarHealth it decides which cracked sprite each hit
	/// shows.
	/// </summary>
	private int FULLJarHealth; //limit of start health (hidden)
	private SpriteRenderer mySR;
	private bool onCD; //on cooldown from being hit
	private bool jarOpen; //jar is open
	/// <summary>
	/// Recomputed every frame in Update, because removeAll and placeBomb turn the circle collider
	/// into a trigger.
	/// </summary>
	private bool canUseItem; //state that allows the object to be used - item can be gone by only being in trigger mode
	private bool ItemNotUsed; //potions cannot be stacked
	private string itemType; //type of item to give to player
	private int heartsToGive; //amount of hearts to recover
	private int pointsToGive; //amount of points to receive
	private tz_playerController2D PC;
	private bool canSpawnDT; //spawn drifting text
	/// <summary>
	/// Kept separate from canSpawnDT so an item that gives both points and hearts can show both
	/// texts.
	/// </summary>
	private bool canSpawnDT2; //spawn drifting text2

	private GameObject[] bulbs;
	private GameObject[] pustules;
	private GameObject[] enemies;

	private tz_HeartsController[] HeartsControllers;

	private bool canCount;

	// Use this for initialization
	void Start () 
	{
		canCount = true;
		canSpawnDT = true;
		canSpawnDT2 = true;
		ItemNotUsed = true;
		jarOpen = false;

		mySR = transform.GetComponent<SpriteRenderer>();

		// Integer Random.Range excludes the top, so the jar needs either 1 or 2 hits.
		FULLJarHealth = Random.Range(1,3); //1 hit? 2 hits?
		JarHealth = FULLJarHealth;

		timeReset = 3;
		canOpenJar = true; //full primary health

		childSR = transform.GetChild(0).GetComponent<SpriteRenderer>(); //above mine
		
		childSR.sprite = possibleItems[Random.Range(0, possibleItems.Length)];
		
		//start object cycling
		waitTime = Random.Range(1,4);
		// Started by name so that tryOpenJar can stop it with StopCoroutine("traverseItems") when
		// the jar breaks.
		StartCoroutine("traverseItems");

		slightPush();
	}

	void Update()
	{
		// The item can only be used after the jar opens and while its circle collider still blocks
		// like a solid body.
		if(!transform.GetComponent<CircleCollider2D>().isTrigger && jarOpen)
		{
			canUseItem = true;
		}
		else
		{
			canUseItem = false;
		}
	}

	void slightPush()
	{
		transform.rotation = Quaternion.Euler(transform.rotation.x,transform.rotation.y,Random.Range(0,360)); //so not all face the same direction

		Rigidbody2D myRigi = transform.GetComponent<Rigidbody2D>();
		// outOf is 0 to 14: 0–1 pushes up (2 in 15), 2–5 down (4 in 15), 6–8 right (3 in 15), 9–10
		// left (2 in 15), and 11–14 no push (4 in 15).
		int outOf = Random.Range(0, 15);
		int force = 5;

		if(outOf >= 0 && outOf <= 1)
		{
			 myRigi.AddForce(Vector3.up * force);
		}
		else if(outOf >= 2 && outOf <= 5)
		{
			 myRigi.AddForce(Vector3.down * force);
		}
		else if(outOf >= 6 && outOf <= 8)
		{
			 myRigi.AddForce(Vector3.right * force);
		}
		else if(outOf >= 9 && outOf <= 10)
		{
			 myRigi.AddForce(Vector3.left * force);
		}
		else
		{
			 //do nothing
		}
	}

	IEnumerator traverseItems()
	{
		yield return new WaitForSeconds(waitTime);

		Sprite newItem = possibleItems[Random.Range(0, possibleItems.Length)];
		// If the new pick equals the current sprite, one more random pick is taken and used as is.
		if(newItem == childSR.sprite)
		{
			childSR.sprite = possibleItems[Random.Range(0, possibleItems.Length)];
		}
		else
		{
			childSR.sprite = newItem;
		}

		// Every third swap the delay is re-rolled as 2 or 3 seconds; the first delay from Start is
		// 1, 2 or 3 seconds.
		timeReset--;
		if(timeReset <= 0)
		{
			timeReset = 3;
			waitTime = Random.Range(2,4);
		}

		// The coroutine restarts itself by name, so the cycle continues until it is stopped by
		// name.
		StartCoroutine("traverseItems");
	}

	public void tryOpenJar() //when player trys to smash open the jar
	{
		// The 0.25 s damage cooldown stops a single hit from counting more than once.
		if(canOpenJar && !onCD && JarHealth > 0)
		{
			StartCoroutine("CoolDownDmg");
			JarHealth -= 1;

			if(FULLJarHealth == 3)
			{
				if(JarHealth == 2){mySR.sprite = jarSprites[1];}
				else if(JarHealth == 1){mySR.sprite = jarSprites[2];}
			}
			// For a two-hit jar, the first hit shows the cracked sprite jarSprites[2]. A one-hit
			// jar goes straight to zero and opens.
			if(FULLJarHealth == 2 && JarHealth == 1)
			{
				mySR.sprite = jarSprites[2];
			}
			if(JarHealth == 0)
			{
				canOpenJar = false;
				StopCoroutine("traverseItems");
				StartCoroutine("OpenJarAnim");
			}

			// Hits that leave health play "glassDing", and the breaking hit plays "glassBreak".
			// The player controller is looked up by tag on first use.
			if(JarHealth >=1)
			{
				if(!PC)
				{
					PC = GameObject.FindWithTag("Player").GetComponent<tz_playerController2D>();
					PC.playMiscSoundEffect("glassDing");
				}
				else
				{
					PC.playMiscSoundEffect("glassDing");
				}
			}
			else
			{
				if(!PC)
				{
					PC = GameObject.FindWithTag("Player").GetComponent<tz_playerController2D>();
					PC.playMiscSoundEffect("glassBreak");
				}
				else
				{
					PC.playMiscSoundEffect("glassBreak");
				}
			}
		}
	}

	IEnumerator OpenJarAnim()
	{
		mySR.sprite = jarSprites[3];
		// The cloud effect is destroyed 5 s after spawning, independent of the jar.
		GameObject cloudP = Instantiate(cloudParticlePrefab, transform.position, transform.rotation) as GameObject;
		Destroy(cloudP, 5f);
		yield return new WaitForSeconds(0.25f);
		BoxCollider2D myBox = transform.GetComponent<BoxCollider2D>();
		// After 0.25 s the box collider is removed, the circle collider is centered and the jar
		// sprite is cleared, leaving only the child item visible.
		Destroy(myBox);
		CircleCollider2D myCirlce = transform.GetComponent<CircleCollider2D>();
		myCirlce.offset = Vector2.zero;
		mySR.sprite = null;
		jarOpen = true;
	}

	IEnumerator CoolDownDmg()
	{
		onCD = true;
		yield return new WaitForSeconds(0.25f);
		onCD = false;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(jarOpen && other.gameObject.tag == "Player" && canUseItem && ItemNotUsed)
		{
			PC = other.gameObject.GetComponent<tz_playerController2D>();
			// Cleared before the grant, so later contacts with the player do nothing.
			ItemNotUsed = false;
			jarItemInteract(other.gameObject);
		}
	}

	void jarItemInteract(GameObject sentGO)
	{
		//find item type
		string thisItem = childSR.sprite.name;

		//check if it is time to unlock anything
		if(thisItem == "sushi"){sushiCount();}
		// These achievement counters run before the reward values are chosen.
		if(thisItem == "banana"){bananaCount();}

		//set variable defaults
		heartsToGive = 0;
		// Hearts and points are reset here, so an unmatched sprite name grants 0 points.
		pointsToGive = 0;

		if(thisItem == "heart_big_1")
		{
			itemType = "heal";
			heartsToGive = 6;
			pointsToGive = 60;
		}
		else if(thisItem == "potion_3_A")
		{
			itemType = "heal";
			heartsToGive = 5;
			pointsToGive = 50;
		}
		else if(thisItem == "Pizza" || thisItem == "burger"){
			itemType = "heal";
			heartsToGive = 4;
			pointsToGive = 40;
		}
		else if(thisItem == "sushi" || thisItem == "apple_1" || thisItem == "apple_2")
		{
			itemType = "heal";
			heartsToGive = 3;
			pointsToGive = 30;
		}
		else if(thisItem == "Cherries" || thisItem == "banana" || thisItem == "carrot")
		{
			itemType = "heal";
			heartsToGive = 2;
			pointsToGive = 20;
		}
		else if(thisItem == "candy_1" || thisItem == "candy_2")
		{
			itemType = "heal";
			heartsToGive = 1;
			pointsToGive = 10;
		}
		else if(thisItem == "potion_3_B")
		{
			itemType = "destroy_green";
			pointsToGive = 50;
		}
		else if(thisItem == "potion_3_C")
		{
			itemType = "destroy_pustule";
			pointsToGive = 50;
		}
		else if(thisItem == "bomb_3")
		{
			itemType = "bomb";
			pointsToGive = 25;
		}
		else if(thisItem == "fist")
		{
			itemType = "destroy_all";
			pointsToGive = 100;
		}
		else if(thisItem == "bill")
		{
			itemType = "score";
			pointsToGive = 100;
		}
		else if(thisItem == "coin_big")
		{
			itemType = "score";
			pointsToGive = 75;
		}
		else if(thisItem == "idol")
		{
			itemType = "invincible";
			pointsToGive = 80;
		}
		else if(thisItem == "heart_cat")
		{
			itemType = "cat";
			heartsToGive = 6;
			pointsToGive = 90;
		}

		//play pickable success animation
		if(thisItem == "coin_big" || thisItem == "bill")
		{
			PC.playSuccessSoundEffect();
			PC.playMiscSoundEffect("coins");
		}
		//food
		else if(thisItem == "Pizza" || thisItem == "burger" || thisItem == "sushi" || thisItem == "apple_1" || thisItem == "apple_2" || thisItem == "Cherries" || thisItem == "banana" || thisItem == "carrot" || thisItem == "candy_1" || thisItem == "candy_2")
		{
			PC.playMiscSoundEffect("eat");
		}
		//effect
		else
		{
			PC.playSuccessSoundEffect();
		}

		//create drifting text notifications
		if(pointsToGive >= 1 && heartsToGive <=0)
		{
			// For example, "bill" gives 100 points and no hearts, so only one white "100" text
			// appears. "Pizza" gives 40 points and 4 hearts, so a white "40" drifts up and a red
			// "4" drifts down.
			createDriftText(Color.white, pointsToGive, "random");
		}
		if(heartsToGive >= 1 && pointsToGive <=0)
		{
			createDriftText(Color.red, heartsToGive, "random");
		}
		if(heartsToGive >= 1 && pointsToGive >= 1)
		{
			createDriftText(Color.white, pointsToGive, "up");
			createDriftText2(Color.red, heartsToGive, "down");
		}

		//send score
		PC.ReceiveScore(pointsToGive);

		//processItemType
		if(itemType == "heal")
		{
			healBeads(heartsToGive);
		}
		else if(itemType == "destroy_green")
		{
			removeBulbs(sentGO);
		}
		else if(itemType == "destroy_pustule")
		{
			removePustules(sentGO);
		}
		else if(itemType == "destroy_all")
		{
			removeAll(sentGO); //inculdes wand animation
		}
		else if(itemType == "bomb")
		{
			placeBomb(sentGO);
		}
		else if(itemType == "score")
		{
			death(0.05f);
		}
		else if(itemType == "invincible")
		{
			giveInvincibility();
		}
		else if(itemType == "cat")
		{
			catStats(heartsToGive);
		}
	}

	void createDriftText(Color myColor, int numToSend, string upDownNeither)
	{
		if(canSpawnDT)
		{
			// Never reset, so each jar shows at most one text of each kind.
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

	void healBeads(int heartsNUM)
	{
		// The player is healed first, then every hearts controller that is not the player's gets
		// the same number of hearts.
		PC.Heal(heartsNUM);

		if(HeartsControllers == null)
		{
			// The controller list is found once per jar and reused afterwards.
			HeartsControllers = FindObjectsOfType(typeof(tz_HeartsController)) as tz_HeartsController[];
		}

		foreach (tz_HeartsController HeartC in HeartsControllers)
		{
			if(!HeartC.playerHearts)
			{
				HeartC.changeHeartCount(heartsNUM);
			}

			// The jar is destroyed once the loop reaches the last controller. If no controllers
			// were found, the loop body never runs and death is not called here.
			if(HeartC == HeartsControllers[HeartsControllers.Length -1])
			{
				//destroy item
				death(0.05f);
			}
		}
	}
	void catStats(int heartsNUM)
	{
		PC.Heal(heartsNUM);

		if(HeartsControllers == null)
		{
			HeartsControllers = FindObjectsOfType(typeof(tz_HeartsController)) as tz_HeartsController[];
		}

		foreach (tz_HeartsController HeartC in HeartsControllers)
		{
			if(!HeartC.playerHearts)
			{
				HeartC.changeHeartCount(heartsNUM);

				//if bead is dead...
				tz_followeBeadAI FBAI = HeartC.focusObject.GetComponent<tz_followeBeadAI>();
				// Beads whose die flag is set are revived through their tz_followeBeadAI, found on
				// the controller's focusObject.
				if(FBAI.die)
				{
					FBAI.Revive();
				}
			}

			if(HeartC == HeartsControllers[HeartsControllers.Length -1])
			{
				//destroy item
				death(0.05f);
			}
		}
	}

	void removeBulbs(GameObject sentGO)
	{
		if(bulbs == null)
		{
			bulbs = GameObject.FindGameObjectsWithTag("Bulb");
		}

		foreach (GameObject item in bulbs)
		{
			float dist = Vector3.Distance(item.transform.position, sentGO.transform.position);
			// Only bulbs within 5 units of the player are destroyed. The list is found once and
			// reused, and the jar is destroyed when the loop reaches its last entry.
			if(dist < 5f)
			{
				Destroy(item);
			}
			//destroy remove item
			if(item == bulbs[bulbs.Length-1])
			{
				//destroy item
				death(0.05f);
			}
		}
		//nothing to clear - destroy item
		if(bulbs.Length == 0)
		{
			// With no bulbs found, the loop does nothing, so the jar is destroyed here instead.
			death(0.05f);
		}
	}

	void removePustules(GameObject sentGO)
	{
		if(pustules == null)
		{
			pustules = GameObject.FindGameObjectsWithTag("Pustule");
		}

		foreach (GameObject item in pustules)
		{
			float dist = Vector3.Distance(item.transform.position, sentGO.transform.position);
			if(dist < 5f)
			{
				// Uses the same 5 unit radius and last-entry rule as removeBulbs, applied to
				// "Pustule" objects.
				Destroy(item);
			}
			//destroy remove item
			if(item == pustules[pustules.Length-1])
			{
				//destroy item
				death(0.05f);
			}
		}
		//nothing to clear - destroy item
		if(pustules.Length == 0)
		{
			death(0.05f);
		}
	}

	void removeAll(GameObject sentGO)
	{
		//wand animation//
		transform.GetChild(0).transform.rotation = Quaternion.Euler(transform.GetChild(0).transform.rotation.x,transform.GetChild(0).transform.rotation.y,Random.Range(0,360)); //so not all face the same direction
		transform.GetComponent<CircleCollider2D>().isTrigger = true;
		transform.GetChild(0).transform.localScale = new Vector3(3f,3f,3f);
		// Lerp from clear to white at 0.55 gives white at 55 percent opacity for the enlarged wand
		// sprite.
		childSR.color = Color.Lerp(Color.clear, Color.white, 0.55f);
		////////////////////////////////////////////////////////////////

		if(pustules == null)
		{
			pustules = GameObject.FindGameObjectsWithTag("Pustule");
		}
		if(bulbs == null)
		{
			bulbs = GameObject.FindGameObjectsWithTag("Bulb");
		}

		// Pustules fill the first slots and bulbs follow. For example, 2 pustules and 3 bulbs give
		// 5 entries, with the bulbs at indices 2 to 4.
		enemies = new GameObject[pustules.Length + bulbs.Length];

		for(int i = 0; i < pustules.Length; i++)
		{
			enemies[i] = pustules[i];
		}
		for(int i = 0; i < bulbs.Length; i++)
		{
			enemies[i + pustules.Length] = bulbs[i];
		}

		foreach (GameObject item in enemies)
		{

			float dist = Vector3.Distance(item.transform.position, sentGO.transform.position);
			// This uses a wider 7 unit radius, and the jar's death is delayed 0.5 s so the wand
			// effect stays visible.
			if(dist < 7f)
			{
				Destroy(item);
			}
			//destroy remove item
			if(item == enemies[enemies.Length-1])
			{
				//destroy item
				death(0.5f);
			}
		}
		//nothing to clear - destroy item
		if(enemies.Length == 0)
		{
			death(0.5f);
		}
	}

	void placeBomb(GameObject sentGO)
	{
		//achievement
		int activations = PlayerPrefs.GetInt("Bombs Detonated");
		PlayerPrefs.SetInt("Bombs Detonated", activations + 1);
		PlayerPrefs.Save();
		// The count is saved, then compared; the unlock is stored on the sixth detonation and on
		// every later one.
		if(PlayerPrefs.GetInt("Bombs Detonated") > 5)
		{
			PlayerPrefs.SetString("ClownBead", "unlocked");
			PlayerPrefs.Save();
		}

		transform.GetComponent<CircleCollider2D>().isTrigger = true;
		// The explosion prefab comes from the player's tz_playerPowerups and is spawned at the
		// jar's position.
		GameObject myExplosion = sentGO.GetComponent<tz_playerPowerups>().bombPrefab;
		Instantiate(myExplosion, transform.position, transform.rotation);
		
		//destroy item
		death(0.05f);
	}

	//achievement
	void sushiCount()
	{
		// canCount is never reset, so a jar adds to these counters at most once. The unlock
		// follows once the eleventh sushi is counted.
		if(canCount)
		{
			canCount = false;
			int activations = PlayerPrefs.GetInt("Sushi Eaten");
			PlayerPrefs.SetInt("Sushi Eaten", activations + 1);
			PlayerPrefs.Save();
			if(PlayerPrefs.GetInt("Sushi Eaten") > 10)
			{
				PlayerPrefs.SetString("KittenBead", "unlocked");
				PlayerPrefs.Save();
			}
		}
	}

	//achievement
	void bananaCount()
	{
		if(canCount)
		{
			canCount = false;
			int activations = PlayerPrefs.GetInt("Bananas Eaten");
			PlayerPrefs.SetInt("Bananas Eaten", activations + 1);
			PlayerPrefs.Save();
			// The unlock follows once the sixteenth banana is counted.
			if(PlayerPrefs.GetInt("Bananas Eaten") > 15)
			{
				PlayerPrefs.SetString("MonkeyBead", "unlocked");
				PlayerPrefs.Save();
			}
		}
	}

	void giveInvincibility()
	{
		PC.toggleInvincibility("on");
		death(0.05f);
	}

	void death(float timer)
	{
		// The jar turns black immediately and is removed after the given delay.
		mySR.color = Color.black;
		Destroy(this.gameObject, timer);
	}
}
