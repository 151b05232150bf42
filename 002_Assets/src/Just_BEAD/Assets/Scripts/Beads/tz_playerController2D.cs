/*
 * Drives the player bead in a 2D side-view level. Each frame Update probes walls, ceiling, ground
 * and already placed trail objects with short linecasts, queues jumps and spawns trail particles
 * on free surfaces, while FixedUpdate applies horizontal velocity and any queued jump. Collisions
 * and triggers route damage through GetHurt into a hearts controller and count newly touched
 * walls, whose total turns into a poppers count at an interval set by difficulty. Score is kept in
 * a field and in PlayerPrefs, which also hold the beads-collected count that opens the exits. In
 * the Level1 scene a hold-to-switch selector pauses time and swaps sprites with one of up to five
 * chained beads, and a line is drawn through the chain every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class tz_playerController2D : MonoBehaviour {

	/// <summary>
	/// FixedUpdate multiplies this by Time.deltaTime, so 150 at a 0.02 s fixed step gives 3 units
	/// per second at full stick.
	/// </summary>
	public float mySpeed = 150f;
	
	private float moveDirection;
	/// <summary>
	/// Set in Update from input and consumed in FixedUpdate, which clears it after applying
	/// jumpPower; it carries the jump request between the two loops.
	/// </summary>
	private bool playerJumped;
	/// <summary>
	/// Cleared whenever the bead is grounded or on the ceiling, which allows exactly one extra jump
	/// before the next contact.
	/// </summary>
	private bool doubleJumped;
	/// <summary>
	/// Update overwrites this on every controlled frame: -4 while on the ceiling, 4 otherwise. The
	/// inspector value only matters until then.
	/// </summary>
	public float jumpPower = 4f;
	private Vector3 groundChecker;
	private bool isGrounded;


	private LayerMask selectedLayerMask;
	public LayerMask groundLayerMask;
	public LayerMask fullLayerMask;
	/// <summary>
	/// Public copy of isGrounded, rewritten on each controlled frame.
	/// </summary>
	public bool groundMaster;


	private Vector3 ceilingChecker;
	private bool isOnCeiling;
	/// <summary>
	/// Results of 0.5-unit linecasts to either side against the TractWall layer.
	/// </summary>
	private bool touchingWallL;
	private bool touchingWallR;

	/// <summary>
	/// Results of shorter 0.125-unit probes against the Poop layer. A trail particle is spawned on
	/// a touched side only when its flag is false, so particles do not pile up on one spot.
	/// </summary>
	private bool TouchingPoopBelow;
	private bool TouchingPoopAbove;
	private bool TouchingPoopLeft;
	private bool TouchingPoopRight;

	public bool facingRight = true;


	/// <summary>
	/// Prefab spawned against each touched surface. PooTrailRenderer is the first child and is
	/// eased toward whichever side is touched.
	/// </summary>
	public Transform PooParticle;
	private Transform PooTrailRenderer;


	private SpriteRenderer myRenderer;
	/// <summary>
	/// Start tints the sprite with a random entry. selectedColor is the tint that the damage, heal
	/// and invincibility effects return to.
	/// </summary>
	public Color[] beadColors;
	public Color selectedColor;

	/// <summary>
	/// Both counters grow once per newly touched wall. wallTouchCounter resets when it equals
	/// wallCounterPingNumber, and poppersToCreate then goes up by one; with normal difficulty (7),
	/// 14 new walls give 2 poppers.
	/// </summary>
	public int totalWallsTouched;
	public int wallCounterPingNumber = 7;
	private int wallTouchCounter;

	public int poppersToCreate;

	/// <summary>
	/// How many of Bead1..Bead5 are chained. renderBeadLine and selectNewBead read slot k only when
	/// this count is at least k, so those slots must be filled.
	/// </summary>
	public int numberOfBeads;
	/// <summary>
	/// Five fixed bead slots, serializable so they appear in the inspector.
	/// </summary>
	[System.Serializable]
	public class CONNECTEDBEADS
	{
		public GameObject Bead1;
		public GameObject Bead2;
		public GameObject Bead3;
		public GameObject Bead4;
		public GameObject Bead5;
	}
	public CONNECTEDBEADS connectedBeads;

	private LineRenderer beadLine;
	public bool canRenderBeadLine = true;

	/// <summary>
	/// When true, jump and movement input are skipped and a bead held on the ceiling is released in
	/// Update.
	/// </summary>
	private bool tempGameOver;

	/// <summary>
	/// Its tz_HeartsController is fetched lazily on the first GetHurt or Heal and cached in
	/// myHeartsController.
	/// </summary>
	public GameObject myHeartsContainer;
	private tz_HeartsController myHeartsController;
	/// <summary>
	/// Held true for 0.2 s by CoolDownDmg or CoolDownHeal; during that window both damage and
	/// healing are ignored.
	/// </summary>
	private bool onCD = false;
	private GameObject GameMaster;



	private tz_CameraShake camShake;



	public bool alive;
	private Rigidbody2D myRB;

	/// <summary>
	/// Gates all probing, trail spawning and movement; cleared for good once alive is false.
	/// </summary>
	public bool canControlCharacter = true;

	public Sprite[] beadSprites;

	/// <summary>
	/// While true, Jump, Return or Enter restarts the game, and the switch selector ignores input.
	/// </summary>
	public bool gameOver;
	/// <summary>
	/// score holds the real total; scoreDisplay counts up toward it in Update for the on-screen
	/// text.
	/// </summary>
	public int score;
	private int scoreDisplay;
	private Text scoreText;
	private bool showScoreText;

	public bool invincible;
	public GameObject invincibleParticle;

	/// <summary>
	/// Throttle gates that are reopened 0.5 s after use by driftTextCoolDown and scoreSendCoolDown.
	/// </summary>
	private bool canSpawnDT;
	private bool canSendScore;

	/// <summary>
	/// canOpenExit is a one-shot latch. openExitNum is the Beads Collected value that triggers
	/// openExit, set by setDifficulty.
	/// </summary>
	private bool canOpenExit;
	private int openExitNum;
	public bool Exits_OPEN;

	/// <summary>
	/// Snapshots taken at Level1 start. Indexes 0..4 hold the Clown, Kitten, Monkey, Owl and Wizard
	/// unlock states.
	/// </summary>
	public int highScore_AtStart;
	public bool[] beadUnlocked_atStart;

	/// <summary>
	/// Once true, GetHurt ignores every hit.
	/// </summary>
	public bool wonGame;


	/// <summary>
	/// The selection marker is created on the first Switch press and kept afterwards. Update moves
	/// it to selectionPlacement every frame. playerSelection is 0 for the hero and 1..5 for
	/// Bead1..Bead5.
	/// </summary>
	private GameObject playerSelectionDisplay;
	public Sprite playerSelectionSprite;
	private int playerSelection;
	private Vector3 selectionPlacement;
	private bool canInitPlayerSelection;
	private bool selecting;

	private float padMove;
	/// <summary>
	/// Counts frames since the last selection step, which throttles how fast a held stick moves the
	/// marker.
	/// </summary>
	private int pSelectPushNum;

	/// <summary>
	/// The bead that the marker currently points at; null while the marker is on the hero.
	/// </summary>
	private GameObject selectedBeadToChange;

	private Text switchText;

	/// <summary>
	/// Cached list of hearts controllers. slowDownTime sets it to null so that every selection
	/// refetches it.
	/// </summary>
	private tz_HeartsController[] HeartsControllers;

	public string gameDifficulty = "";


	public GameObject soundEffects;
	public tz_soundEffects playerSoundEffect_controller;


	/// <summary>
	/// Resets the time scale. In Level1 only, it then locks the cursor, spawns the sound-effects
	/// object, snapshots the high score and unlock flags, zeroes Beads Collected and hides the
	/// switch text. In every scene it then loads score, caches components, picks a tint, and
	/// applies the bead sprite and difficulty from a BeadPicker object if one exists, falling back
	/// to normal difficulty.
	/// </summary>
	void Start () {

		// The switch selector sets timeScale to 0, and the time scale outlives scene loads, so
		// each level start puts it back to 1.
		Time.timeScale = 1f;

		if(Application.loadedLevelName == "Level1")
		{
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;

			soundEffects = Instantiate(GameObject.FindWithTag("GameMaster").GetComponent<tz_GameMaster>().soundEffectsPREFAB, transform.position, transform.rotation) as GameObject;
			soundEffects.name = "SoundEffects_player";
			// Parents the sound object to the main camera's parent, so that camera must have a
			// parent.
			soundEffects.transform.parent = Camera.main.transform.parent.transform;
			playerSoundEffect_controller = soundEffects.GetComponent<tz_soundEffects>();

			scoreText = GameObject.Find("ScoreText").GetComponent<Text>();
			showScoreText = true;

			// canOpenExit is set only in this Level1 branch. In any other scene it stays false and
			// Update never calls openExit. The 0 here is replaced later when setDifficulty runs.
			canOpenExit = true;
			openExitNum = 0;

			wonGame = false;

			highScore_AtStart = PlayerPrefs.GetInt("High Score");

			beadUnlocked_atStart = new bool[5];

			// A flag is true only when the stored string is exactly "unlocked"; a missing key
			// reads as locked.
			if(PlayerPrefs.GetString("ClownBead") != "unlocked")
				beadUnlocked_atStart[0] = false;
			else
				beadUnlocked_atStart[0] = true;

			if(PlayerPrefs.GetString("KittenBead") != "unlocked")
				beadUnlocked_atStart[1] = false;
			else
				beadUnlocked_atStart[1] = true;

			if(PlayerPrefs.GetString("MonkeyBead") != "unlocked")
				beadUnlocked_atStart[2] = false;
			else
				beadUnlocked_atStart[2] = true;

			if(PlayerPrefs.GetString("OwlBead") != "unlocked")
				beadUnlocked_atStart[3] = false;
			else
				beadUnlocked_atStart[3] = true;

			if(PlayerPrefs.GetString("WizardBead") != "unlocked")
				beadUnlocked_atStart[4] = false;
			else
				beadUnlocked_atStart[4] = true;


			// Resets the count that opens the exit, so only beads collected during this run count.
			PlayerPrefs.SetInt("Beads Collected", 0);


			canInitPlayerSelection = true;
			selecting = false;
			pSelectPushNum = 0;

			switchText = GameObject.Find("SwitchText").GetComponent<Text>();
			switchText.enabled = false;		
		}


		Exits_OPEN = false; // <-------- just doing this here because I want to throw them on the in the top

		canSpawnDT = true;
		canSendScore = true;

		invincible = false;


		// The display starts at the stored score, so there is no count-up when the level begins.
		scoreDisplay = PlayerPrefs.GetInt("Player Score");
		score = PlayerPrefs.GetInt("Player Score");
		gameOver = false;


		GameMaster = GameObject.FindWithTag("GameMaster");
		camShake = GameMaster.GetComponent<tz_CameraShake>();

		// Takes the first child as the trail object, so the bead must have at least one child.
		PooTrailRenderer = transform.GetChild(0);

		myRenderer = GetComponent<SpriteRenderer>();
		// The integer Random.Range excludes its upper bound, so any index of beadColors can be
		// chosen; an empty array would throw.
		myRenderer.color = beadColors[Random.Range(0, beadColors.Length)];
		selectedColor = myRenderer.color;

		beadLine = GetComponent<LineRenderer>();
		beadLine.SetColors(selectedColor, selectedColor);


		alive = true;
		GetComponent<Rigidbody2D>().freezeRotation = true;


		// <------------- This is where I am getting the bead from the bead selection menu
		if(GameObject.Find("BeadPicker")){
			// startingBead values 0..5 pick the matching sprite. Any other value leaves the sprite
			// that the renderer already had.
			tz_beadPicker myBeadPicker = GameObject.Find("BeadPicker").GetComponent<tz_beadPicker>();

			if(myBeadPicker.startingBead == 0)
				myRenderer.sprite = beadSprites[0];
			else if(myBeadPicker.startingBead == 1)
				myRenderer.sprite = beadSprites[1];
			else if(myBeadPicker.startingBead == 2)
				myRenderer.sprite = beadSprites[2];
			else if(myBeadPicker.startingBead == 3)
				myRenderer.sprite = beadSprites[3];
			else if(myBeadPicker.startingBead == 4)
				myRenderer.sprite = beadSprites[4];
			else if(myBeadPicker.startingBead == 5)
				myRenderer.sprite = beadSprites[5];



			// A difficulty string other than these three calls nothing. In Level1 openExitNum then
			// stays 0, so the exit opens on the first Update because Beads Collected (0) is
			// already >= 0.
			if(myBeadPicker.gameDifficulty == "easy")
			{
				setDifficulty("easy");
			}
			if(myBeadPicker.gameDifficulty == "normal")
			{
				setDifficulty("normal");
			}
			if(myBeadPicker.gameDifficulty == "hard")
			{
				setDifficulty("hard");
			}

			// The picker is destroyed once it has been read, so its choices are applied only this
			// once.
			Destroy(GameObject.Find("BeadPicker"));

			AudioListener.volume = PlayerPrefs.GetFloat("Sound Level");		

		}
		else
		{
			// Without a picker, difficulty falls back to normal and the volume to a fixed 0.7.
			setDifficulty("normal");
			AudioListener.volume = 0.7f;
		}

	}



	/// <summary>
	/// Stores the name, then sets the walls-per-popper interval and the exit threshold: easy 1 and
	/// 3, normal 7 and 12, hard 14 and 18. Any other name only stores the string.
	/// </summary>
	private void setDifficulty(string difficulty)
	{
		gameDifficulty = difficulty;

		if(gameDifficulty == "easy")
		{
			wallCounterPingNumber = 1;
			openExitNum = 3;
		}
		if(gameDifficulty == "normal")
		{
			wallCounterPingNumber = 7;
			openExitNum = 12;
		}
		if(gameDifficulty == "hard")
		{
			wallCounterPingNumber = 14;
			openExitNum = 18;
		}
	}



	/// <summary>
	/// Zeroes the chain count, wall counters, poppers and score field. The PlayerPrefs score is
	/// left as it is.
	/// </summary>
	private void resetHero()
	{
		numberOfBeads = 0;
		totalWallsTouched = 0;
		wallTouchCounter = 0;

		poppersToCreate = 0;

		score = 0;
	}


	/// <summary>
	/// Runs the exit check and restart input first, then the score ticker, surface probes, jump
	/// queueing, trail spawning and, in Level1, the switch selector. It draws the bead line last so
	/// the line uses this frame's positions.
	/// </summary>
	void Update () {


		// THIS IS HANDLING THE OPENING OF THE EXIT
		if(canOpenExit && (PlayerPrefs.GetInt("Beads Collected") >= openExitNum))
		{
			// The latch is cleared before openExit, so the exit opens once even though Beads
			// Collected stays above the threshold.
			canOpenExit = false;
			openExit();
		}

		// Checked before the control gate, so a restart still works after the bead has lost
		// control.
		if (Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			if(gameOver)
				restartGame();
		}

		if(Application.loadedLevelName == "Level1")
		{


			if(showScoreText)
				scoreText.enabled =true;
			else
				scoreText.enabled=false;

			scoreText.text = "Points: " + scoreDisplay;

			// Counts up 5 per frame while below half the target, then 1 per frame. For example,
			// from 0 to 100 that is 10 frames of +5, then 50 frames of +1.
			if(scoreDisplay < score)
			{
				if(scoreDisplay < (score/2))
					scoreDisplay += 5;
				else
					scoreDisplay ++;
			}
			// Snaps down at once when score drops, for instance after a negative ReceiveScore
			// amount.
			if(scoreDisplay > score)
				scoreDisplay = score;

		}



		// Drops a bead off the ceiling by restoring gravity and queueing a jump with whatever
		// jumpPower is at that moment.
		if(isOnCeiling && tempGameOver)
		{
			isOnCeiling = false;
			GetComponent<Rigidbody2D>().gravityScale = 1;
			GetComponent<Rigidbody2D>().freezeRotation = true;
			playerJumped = true;
		}



		// alive is set in the script "tz_HeartsController.cs"
		if(alive == false)
		{
			// Control stays off from then on; rotation is unfrozen so the physics can tumble the
			// bead.
			canControlCharacter = false;
			GetComponent<Rigidbody2D>().freezeRotation = false;
		}



		if(canControlCharacter)
		{

			// Linecasts from the centre; a hit on TractWall anywhere along the 0.5-unit segment
			// counts as touching that side.
			Vector3 leftWallChecker = new Vector3(transform.position.x - .5f, transform.position.y, transform.position.z);
			Vector3 rightWallChecker = new Vector3(transform.position.x + .5f, transform.position.y, transform.position.z);
			touchingWallL = Physics2D.Linecast(transform.position, leftWallChecker, 1 << LayerMask.NameToLayer("TractWall"));
			touchingWallR = Physics2D.Linecast(transform.position, rightWallChecker, 1 << LayerMask.NameToLayer("TractWall"));


			
			ceilingChecker = new Vector3(transform.position.x, transform.position.y + .2f, transform.position.z);
			isOnCeiling = Physics2D.Linecast(transform.position, ceilingChecker, 1 << LayerMask.NameToLayer("TractWall"));
			// Sticking to the ceiling turns gravity off and flips jumpPower to -4, so a jump
			// pushes downward, away from the surface.
			if(isOnCeiling && !tempGameOver)
			{
				GetComponent<Rigidbody2D>().gravityScale = 0;
				doubleJumped = false;
				jumpPower = -4;
				if(PooTrailRenderer)
				{
					Vector3 ceilPooPosition = new Vector3(transform.position.x, transform.position.y + .1697367f, transform.position.z);
					// The Lerp factor ping-pongs between 0 and 1 every 2 s, so the trail eases
					// toward the offset point by a changing fraction each frame and snaps to it
					// when the factor reaches 1.
					PooTrailRenderer.transform.position = Vector3.Lerp(PooTrailRenderer.transform.position, ceilPooPosition, Mathf.PingPong(Time.time*1, 1));
				}
			}



			if(!isOnCeiling)
			{
				// SINCE THERE is a chance the gravity was changed by the ceiling code, we want to make sure it gets sorted out
				GetComponent<Rigidbody2D>().gravityScale = 1;
				jumpPower = 4;
				if(PooTrailRenderer)
				{
					Vector3 ceilPooPosition = new Vector3(transform.position.x, transform.position.y - .1697367f, transform.position.z);
					PooTrailRenderer.transform.position = Vector3.Lerp(PooTrailRenderer.transform.position, ceilPooPosition, Mathf.PingPong(Time.time*1, 1));
				}
			}





			if(touchingWallL)
			{
				if(PooTrailRenderer)
				{
					Vector3 ceilPooPosition = new Vector3(transform.position.x - .1697367f, transform.position.y, transform.position.z);
					PooTrailRenderer.transform.position = Vector3.Lerp(PooTrailRenderer.transform.position, ceilPooPosition, Mathf.PingPong(Time.time*1, 1));
				}
			}

			if(touchingWallR)
			{
				if(PooTrailRenderer)
				{
					Vector3 ceilPooPosition = new Vector3(transform.position.x + .1697367f, transform.position.y, transform.position.z);
					PooTrailRenderer.transform.position = Vector3.Lerp(PooTrailRenderer.transform.position, ceilPooPosition, Mathf.PingPong(Time.time*1, 1));
				}
			}






			// While airborne, the trail is pulled back to the bead centre. isGrounded here is
			// still the value from the previous frame, because the ground probe runs below.
			if(!isOnCeiling && !isGrounded)
			{
				if(PooTrailRenderer)
				{
					Vector3 ceilPooPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
					PooTrailRenderer.transform.position = Vector3.Lerp(PooTrailRenderer.transform.position, ceilPooPosition, Mathf.PingPong(Time.time*1, 1));
				}
			}




			groundChecker = new Vector3(transform.position.x, transform.position.y - .5f, transform.position.z);
			// Unlike the wall and ceiling probes, ground uses the inspector mask groundLayerMask,
			// with a reach of 0.5 below.
			isGrounded = Physics2D.Linecast(transform.position, groundChecker, groundLayerMask);
			groundMaster = isGrounded;
			if(!tempGameOver)
			{
				if(isGrounded)
				{
					doubleJumped = false;
				}

				// The first jump needs ground and no ceiling. Otherwise one air jump is allowed.
				// On the ceiling doubleJumped was just reset, so a press there takes the second
				// branch and FixedUpdate applies jumpPower -4.
				if(Input.GetButtonDown("Jump") && isGrounded && !isOnCeiling)
				{
					playerJumped = true;
				}
				else if(Input.GetButtonDown("Jump") && !doubleJumped)
				{
					doubleJumped = true;
					playerJumped = true;
				}

				// Wall jumps are checked apart from the normal jump, so one press can queue both.
				// WallJump(-4) on the left wall sets x velocity to +4, pushing away to the right.
				if(Input.GetButtonDown("Jump") && touchingWallL)
					WallJump(-4);

				if(Input.GetButtonDown("Jump") && touchingWallR)
					WallJump(4);
			}



			// changing how friction is applied
			if(touchingWallR || touchingWallL)
				GetComponent<Collider2D>().sharedMaterial.friction = 5;
			else
				GetComponent<Collider2D>().sharedMaterial.friction = 0;



			// Checks for poops so that it doesn't keep placing new ones on the same point
			Vector3 poopCheckerBelow = new Vector3(transform.position.x, transform.position.y - .125f, transform.position.z);
			TouchingPoopBelow = Physics2D.Linecast(transform.position, poopCheckerBelow, 1 << LayerMask.NameToLayer("Poop"));
			
			
			Vector3 poopCheckerAbove = new Vector3(transform.position.x, transform.position.y + .125f, transform.position.z);
			TouchingPoopAbove = Physics2D.Linecast(transform.position, poopCheckerAbove, 1 << LayerMask.NameToLayer("Poop"));

			
			Vector3 poopCheckerLeft = new Vector3(transform.position.x - .125f, transform.position.y, transform.position.z);
			TouchingPoopLeft = Physics2D.Linecast(transform.position, poopCheckerLeft, 1 << LayerMask.NameToLayer("Poop"));
			
			
			Vector3 poopCheckerRight = new Vector3(transform.position.x + .125f, transform.position.y, transform.position.z);
			TouchingPoopRight = Physics2D.Linecast(transform.position, poopCheckerRight, 1 << LayerMask.NameToLayer("Poop"));



			// Up to four particles can spawn in one frame, one for each touched side, at 0.2 above
			// or below or 0.18 to the side.
			if(isGrounded && !TouchingPoopBelow)
			{
				Vector3 firstParticlePosition = new Vector3(transform.position.x, transform.position.y -.2f, transform.position.z);
				Instantiate(PooParticle, firstParticlePosition, transform.rotation);
			}
			
			if(isOnCeiling && !TouchingPoopAbove)
			{
				Vector3 secondParticlePosition = new Vector3(transform.position.x, transform.position.y +.2f, transform.position.z);
				Instantiate(PooParticle, secondParticlePosition, transform.rotation);
			}
			
			if(touchingWallL && !TouchingPoopLeft)
			{
				Vector3 thirdParticlePosition = new Vector3(transform.position.x -.18f, transform.position.y, transform.position.z);
				Instantiate(PooParticle, thirdParticlePosition, transform.rotation);
			}
			
			if(touchingWallR && !TouchingPoopRight)
			{
				Vector3 fourthParticlePosition = new Vector3(transform.position.x +.18f, transform.position.y, transform.position.z);
				Instantiate(PooParticle, fourthParticlePosition, transform.rotation);
			}
			
		}



		if(Application.loadedLevelName == "Level1")
		{

			// On press, the marker is created once, the selection is reset to the hero when none
			// is in progress, and slowDownTime is restarted. That coroutine shows the marker and
			// pauses time after 0.1 s.
			if(Input.GetButtonDown("Switch") && !gameOver)
			{
				if(!playerSelectionDisplay)
				{
					playerSelectionDisplay = new GameObject("playerSelectionDisplay");
					playerSelectionDisplay.name = "playerSelectionDisplay";
					SpriteRenderer playerSelectionDisplayRenderer = playerSelectionDisplay.AddComponent<SpriteRenderer>();
					playerSelectionDisplayRenderer.sprite = playerSelectionSprite;
					playerSelectionDisplayRenderer.color = new Color32(255,255,255,210);
					playerSelectionDisplayRenderer.sortingOrder = 2000; // <------ this is trying to ensure that it displays on top of the beads
					playerSelectionDisplayRenderer.sortingLayerName = "Foreground";
				}
				
				if(canInitPlayerSelection)
				{
					canInitPlayerSelection = false;
					playerSelection = 0;
					selectedBeadToChange = null;
					
					// initialize the display on the hero bead
					selectionPlacement = new Vector3(transform.position.x, transform.position.y + .15f, transform.position.z);
					playerSelectionDisplay.transform.position = selectionPlacement;
				}
				
				if(playerSelectionDisplay)
				{
					switchText.enabled =  true;
					playerSelectionDisplay.SetActive(false);
					// Stopping by name matches the name-based StartCoroutine, so a repeated press
					// does not leave two pending coroutines.
					StopCoroutine("slowDownTime");
					StartCoroutine("slowDownTime");
				}
				
			}



			// On release, sprites are swapped with the selected bead if it is alive, the hearts
			// sprites of the player and that bead are refreshed, the marker is reset to the hero
			// and time resumes.
			if(Input.GetButtonUp("Switch") && !gameOver)
			{
				if(playerSelectionDisplay)
				{
					switchText.enabled =  false;

					if(selectedBeadToChange && selectedBeadToChange.GetComponent<tz_followeBeadAI>().alive)
					{
						// Only the sprites are exchanged; the GameObjects and their chain slots
						// stay where they are.
						Sprite tempSwitch = myRenderer.sprite;
						myRenderer.sprite = selectedBeadToChange.GetComponent<SpriteRenderer>().sprite;
						selectedBeadToChange.GetComponent<SpriteRenderer>().sprite = tempSwitch;

					}
					
					// Fetched again after each slowDownTime, so beads added since the last
					// selection are included.
					if(HeartsControllers == null)
					{
						HeartsControllers = FindObjectsOfType(typeof(tz_HeartsController)) as tz_HeartsController[];
					}
					
					foreach(tz_HeartsController heartsControllers in HeartsControllers)
					{
						if(heartsControllers.playerHearts)
							heartsControllers.changeSprite();
						
						if(!heartsControllers.playerHearts && heartsControllers.focusObject == selectedBeadToChange)
							heartsControllers.changeSprite();
						
					}
					
					playerSelectionDisplay.SetActive(false);
					canInitPlayerSelection = true;

					// initialize the display on the hero bead
					selectionPlacement = new Vector3(transform.position.x, transform.position.y + .15f, transform.position.z);
					playerSelectionDisplay.transform.position = selectionPlacement;
				}

				// Runs even when no marker exists. A release shorter than 0.1 s stops slowDownTime
				// before it can pause time.
				StopCoroutine("slowDownTime");
				Time.timeScale = 1;
				selecting = false;
			}
			
			
			if(playerSelectionDisplay)
			{
				playerSelectionDisplay.transform.position = selectionPlacement;
			}
			
			// Update keeps running while timeScale is 0, so the selector can still read the stick
			// while the game is paused.
			if(selecting)
			{
				padMove = Input.GetAxisRaw("Horizontal");
				
				//<---------------------------------------------------------------------- This is basically a gateway to slow down the switching speed
				int waitToSwitch = 8; //<--------------------------------- CHANGE AS NEEDED
				
				// The throttle counts frames, not time. With a wait of 8, a held stick steps one
				// slot every 8 frames, because each step resets the count.
				if(pSelectPushNum < waitToSwitch)
					pSelectPushNum ++;
				
				if(pSelectPushNum >= waitToSwitch)
				{
					
					// A dead zone of 0.25 on the raw axis keeps stick drift from stepping the
					// selection.
					if(padMove > .25f)
					{
						traverseSelectionRight();

					}
					else if(padMove < -.25f)
					{
						traverseSelectionLeft();
						
					}
				}
				
			}

		}
		
		renderBeadLine();
		
	}



	/// <summary>
	/// WaitForSeconds uses scaled time, so the 0.1 s wait finishes before this coroutine sets
	/// timeScale to 0. The marker is then placed on the hero, shown and tinted white.
	/// </summary>
	IEnumerator slowDownTime()
	{
		yield return new WaitForSeconds(.1f);
		
		selectionPlacement = new Vector3(transform.position.x, transform.position.y + .15f, transform.position.z);
		playerSelectionDisplay.transform.position = selectionPlacement;
		playerSelectionDisplay.SetActive(true);
		selecting = true;

		// resetting any HeartsControllers (so that they will change after a bead is added/removed/switched)
		HeartsControllers = null;
		
		Time.timeScale = 0;
		playerSelectionDisplay.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,210);
	}

	/// <summary>
	/// Steps back, and below 0 wraps to the last chained bead; with 3 beads, 0 goes to 3. With no
	/// beads, 0 goes to -1 and wraps back to 0.
	/// </summary>
	private void traverseSelectionLeft()
	{
		playerSelection --;
		
		// FIRST I WANT TO HANDLE WHERE THE BEAD IS when the BEAD is being selected
		if(playerSelection < 0)
			playerSelection = numberOfBeads;
		
		selectNewBead();
		
		pSelectPushNum = 0;

	}

	/// <summary>
	/// Does nothing without beads. Past 5 it wraps to 0, and selectNewBead sends indexes beyond the
	/// chain back to the hero; with 2 beads, the steps run 0, 1, 2, then 3, which becomes 0.
	/// </summary>
	private void traverseSelectionRight()
	{
		if(numberOfBeads > 0)
		{
			playerSelection ++;
			
			// FIRST I WANT TO HANDLE WHERE THE BEAD IS when the BEAD is being selected
			if(playerSelection > 5)
				playerSelection = 0;
			
			selectNewBead();
			
			pSelectPushNum = 0;
			
		}
		
	}

	/// <summary>
	/// Moves the marker 0.15 above the hero or the chosen bead slot. The marker is white for a
	/// living bead and dark red for a dead one, and the Switch release swaps only with a living
	/// bead. An index past the chain falls back to the hero and resets playerSelection to 0.
	/// </summary>
	private void selectNewBead()
	{
		float xPositionAdj = .15f;

		Vector3 heroPosition = new Vector3(transform.position.x, transform.position.y + xPositionAdj, transform.position.z);
		SpriteRenderer selectMarkerRenderer = playerSelectionDisplay.GetComponent<SpriteRenderer>();

		Color redColorWrong = new Color32(160,35,35,210);
		Color whiteColorCorrect = new Color32(255,255,255,210);

		// no bead is marked until a bead's branch below marks it (the marker may fall back to the hero)
		selectedBeadToChange = null;

		// The hero is always a valid target, so the marker is always white here.
		if(playerSelection == 0)
		{

			selectionPlacement = heroPosition;
			selectMarkerRenderer.color = whiteColorCorrect;

		}
		else if(playerSelection == 1)
		{
			if(numberOfBeads >= 1)
			{
				selectionPlacement = new Vector3(connectedBeads.Bead1.transform.position.x, connectedBeads.Bead1.transform.position.y + xPositionAdj, connectedBeads.Bead1.transform.position.z);

				selectedBeadToChange = connectedBeads.Bead1;
				
				if(selectedBeadToChange.GetComponent<tz_followeBeadAI>().alive)
				{
					selectMarkerRenderer.color = whiteColorCorrect;
				}
				else
				{
					selectMarkerRenderer.color = redColorWrong;
				}


			}

		}
		else if(playerSelection == 2)
		{
			if(numberOfBeads >= 2)
			{
				selectionPlacement = new Vector3(connectedBeads.Bead2.transform.position.x, connectedBeads.Bead2.transform.position.y + xPositionAdj, connectedBeads.Bead2.transform.position.z);

				selectedBeadToChange = connectedBeads.Bead2;
				
				if(selectedBeadToChange.GetComponent<tz_followeBeadAI>().alive)
				{
					selectMarkerRenderer.color = whiteColorCorrect;
				}
				else
				{
					selectMarkerRenderer.color = redColorWrong;
				}
			}

			if(numberOfBeads <= 1)
			{
				selectionPlacement = heroPosition;
				playerSelection = 0;
			}
			
		}
		else if(playerSelection == 3)
		{
			if(numberOfBeads >= 3)
			{
				selectionPlacement = new Vector3(connectedBeads.Bead3.transform.position.x, connectedBeads.Bead3.transform.position.y + xPositionAdj, connectedBeads.Bead3.transform.position.z);

				selectedBeadToChange = connectedBeads.Bead3;
				
				if(selectedBeadToChange.GetComponent<tz_followeBeadAI>().alive)
				{
					selectMarkerRenderer.color = whiteColorCorrect;
				}
				else
				{
					selectMarkerRenderer.color = redColorWrong;
				}
			}

			if(numberOfBeads <= 2)
			{
				selectionPlacement = heroPosition;
				playerSelection = 0;
			}
			
		}
		else if(playerSelection == 4)
		{
			if(numberOfBeads >= 4)
			{
				selectionPlacement = new Vector3(connectedBeads.Bead4.transform.position.x, connectedBeads.Bead4.transform.position.y + xPositionAdj, connectedBeads.Bead4.transform.position.z);

				selectedBeadToChange = connectedBeads.Bead4;
				
				if(selectedBeadToChange.GetComponent<tz_followeBeadAI>().alive)
				{
					selectMarkerRenderer.color = whiteColorCorrect;
				}
				else
				{
					selectMarkerRenderer.color = redColorWrong;
				}
			}

			if(numberOfBeads <= 3)
			{
				selectionPlacement = heroPosition;
				playerSelection = 0;
			}
			
		}
		else if(playerSelection == 5)
		{
			if(numberOfBeads >= 5)
			{
				selectionPlacement = new Vector3(connectedBeads.Bead5.transform.position.x, connectedBeads.Bead5.transform.position.y + xPositionAdj, connectedBeads.Bead5.transform.position.z);

				selectedBeadToChange = connectedBeads.Bead5;
				
				if(selectedBeadToChange.GetComponent<tz_followeBeadAI>().alive)
				{
					selectMarkerRenderer.color = whiteColorCorrect;
				}
				else
				{
					selectMarkerRenderer.color = redColorWrong;
				}
			}

			if(numberOfBeads <= 4)
			{
				selectionPlacement = heroPosition;
				playerSelection = 0;
			}
			
		}



	}






	
	/// <summary>
	/// Horizontal velocity is set directly from the axis while vertical velocity is kept; axis 1 ×
	/// 150 × 0.02 gives 3. The queued jump is applied outside the tempGameOver check, so the jump
	/// queued by the ceiling release still fires.
	/// </summary>
	void FixedUpdate () {
		if(canControlCharacter)
		{
			if(!tempGameOver)
			{
				moveDirection = Input.GetAxis("Horizontal");
				GetComponent<Rigidbody2D>().velocity = new Vector2(moveDirection * mySpeed * Time.deltaTime, GetComponent<Rigidbody2D>().velocity.y);
				if(moveDirection > 0 && !facingRight)
				{
					facingRight = true;
					// A 180° turn about Y mirrors the sprite and every child, the trail included.
					transform.rotation = Quaternion.Euler(0, 0, 0);
				}
				else if(moveDirection < 0 && facingRight)
				{
					facingRight = false;
					transform.rotation = Quaternion.Euler(0, 180f, 0);
				}
			}
			
			
			if(playerJumped)
			{
				playerJumped = false;
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jumpPower);
			}
		}
	}


	/// <summary>
	/// Pushes away from the wall and upward at twice jumpPower: with push 4 and jumpPower 4 the
	/// velocity is (-4, 8). On the ceiling, where jumpPower is -4, y becomes -8.
	/// </summary>
	void WallJump(int jumpPushForce)
	{
		GetComponent<Rigidbody2D>().velocity = new Vector2(-jumpPushForce, jumpPower * 2);
	}


	void OnCollisionEnter2D(Collision2D other)
	{

		// Only wall names of exactly ten characters reach checkWall, which keeps the Substring(7,
		// 3) there within range.
		if(other.gameObject.tag == "Walls" && other.gameObject.transform.name.Length == 10)
		{
			checkWall(other.gameObject);
		}


		// Any bulb that has a tz_bulbObjectAI gets its life timer set to 0, and the player takes a
		// hit either way.
		if(other.gameObject.tag == "Bulb"){
			if(other.gameObject.GetComponent<tz_bulbObjectAI>()){
				other.gameObject.GetComponent<tz_bulbObjectAI>().lifeTimerSet(0);
			}
			GetHurt();
		}

		if(other.gameObject.tag == "Enemy")
		{
			GetHurt();
		}
	}


	/// <summary>
	/// Explosions hurt. Pustules score and die only while the bead is invincible; otherwise
	/// touching one does nothing here.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Explosion")
		{
			GetHurt();
		}


		if(other.transform.tag == "Pustule")
		{
			if(invincible)
			{
				// Both calls are throttled to once per 0.5 s. For two pustules 0.3 s apart, only
				// the first gives text and 5 points, though both still die.
				createDriftText(Color.white, 5, "random");
				sendScore(5);

			
				if(other)
					other.GetComponent<tz_pustule>().death();
			}
		}
	}


	/// <summary>
	/// Counts a wall only while characters 7 to 9 of its name read "new". The name is then
	/// rewritten to end in "old", so each wall counts once. With easy difficulty (interval 1),
	/// every new wall adds a popper.
	/// </summary>
	void checkWall(GameObject recieved)
	{
		if(recieved)
		{
			string wallCheck = recieved.transform.name;
			
			int specialOffset = 7;
			string wallSuffix = wallCheck.Substring(specialOffset, 3);
			if(wallSuffix == "new")
			{
				recieved.transform.name = wallCheck.Substring(0, specialOffset) + "old";
				totalWallsTouched ++;
				wallTouchCounter ++;

				if(wallTouchCounter == wallCounterPingNumber)
				{
					wallTouchCounter = 0;
					poppersToCreate ++;
				}

			}
		}
	}






	/// <summary>
	/// Draws the hero plus the first numberOfBeads beads at z -0.19, in chain order. A count of 0
	/// clears the line, and a count above 5 matches no branch, so the line stays as last set.
	/// </summary>
	public void renderBeadLine()
	{
		if(canRenderBeadLine)
		{
			if(!beadLine)
				beadLine = GetComponent<LineRenderer>();
			
			if(numberOfBeads == 0)
			{
				beadLine.SetVertexCount(0);
			}
			else
			{
				float zOffset = -.19f;
				
				if(numberOfBeads == 1)
				{
					beadLine.SetVertexCount(2);
					beadLine.SetPosition(0, new Vector3(transform.position.x, transform.position.y, zOffset));
					beadLine.SetPosition(1, new Vector3(connectedBeads.Bead1.transform.position.x, connectedBeads.Bead1.transform.position.y, zOffset));
				}
				if(numberOfBeads == 2)
				{
					beadLine.SetVertexCount(3);
					beadLine.SetPosition(0, new Vector3(transform.position.x, transform.position.y, zOffset));
					beadLine.SetPosition(1, new Vector3(connectedBeads.Bead1.transform.position.x, connectedBeads.Bead1.transform.position.y, zOffset));
					beadLine.SetPosition(2, new Vector3(connectedBeads.Bead2.transform.position.x, connectedBeads.Bead2.transform.position.y, zOffset));
				}
				if(numberOfBeads == 3)
				{
					beadLine.SetVertexCount(4);
					beadLine.SetPosition(0, new Vector3(transform.position.x, transform.position.y, zOffset));
					beadLine.SetPosition(1, new Vector3(connectedBeads.Bead1.transform.position.x, connectedBeads.Bead1.transform.position.y, zOffset));
					beadLine.SetPosition(2, new Vector3(connectedBeads.Bead2.transform.position.x, connectedBeads.Bead2.transform.position.y, zOffset));
					beadLine.SetPosition(3, new Vector3(connectedBeads.Bead3.transform.position.x, connectedBeads.Bead3.transform.position.y, zOffset));
				}
				if(numberOfBeads == 4)
				{
					beadLine.SetVertexCount(5);
					beadLine.SetPosition(0, new Vector3(transform.position.x, transform.position.y, zOffset));
					beadLine.SetPosition(1, new Vector3(connectedBeads.Bead1.transform.position.x, connectedBeads.Bead1.transform.position.y, zOffset));
					beadLine.SetPosition(2, new Vector3(connectedBeads.Bead2.transform.position.x, connectedBeads.Bead2.transform.position.y, zOffset));
					beadLine.SetPosition(3, new Vector3(connectedBeads.Bead3.transform.position.x, connectedBeads.Bead3.transform.position.y, zOffset));
					beadLine.SetPosition(4, new Vector3(connectedBeads.Bead4.transform.position.x, connectedBeads.Bead4.transform.position.y, zOffset));
				}
				if(numberOfBeads == 5)
				{
					beadLine.SetVertexCount(6);
					beadLine.SetPosition(0, new Vector3(transform.position.x, transform.position.y, zOffset));
					beadLine.SetPosition(1, new Vector3(connectedBeads.Bead1.transform.position.x, connectedBeads.Bead1.transform.position.y, zOffset));
					beadLine.SetPosition(2, new Vector3(connectedBeads.Bead2.transform.position.x, connectedBeads.Bead2.transform.position.y, zOffset));
					beadLine.SetPosition(3, new Vector3(connectedBeads.Bead3.transform.position.x, connectedBeads.Bead3.transform.position.y, zOffset));
					beadLine.SetPosition(4, new Vector3(connectedBeads.Bead4.transform.position.x, connectedBeads.Bead4.transform.position.y, zOffset));
					beadLine.SetPosition(5, new Vector3(connectedBeads.Bead5.transform.position.x, connectedBeads.Bead5.transform.position.y, zOffset));
				}
			}
		}
	}


	/// <summary>
	/// A hit counts only outside the cooldown, while alive, not invincible and not won. It removes
	/// one heart, plays the pain clip, starts the 0.2 s cooldown and shakes the camera, so hits
	/// inside that window are ignored.
	/// </summary>
	private void GetHurt()
	{
		if(!onCD && alive && !invincible && !wonGame)
		{
			if(!myHeartsController)
			{
				myHeartsController = myHeartsContainer.GetComponent<tz_HeartsController>();
				myHeartsController.changeHeartCount(-1);
			}
			else
			{
				myHeartsController.changeHeartCount(-1);
			}

			playPainSoundEffect();

			StartCoroutine(CoolDownDmg());
			camShake.Shake(.02f, .1f);
		}
	}

	/// <summary>
	/// Not blocked by invincibility or a win, but it shares onCD with damage, so a heal within 0.2
	/// s of a hit is dropped. amount is passed through unchanged.
	/// </summary>
	public void Heal(int amount)
	{
		if(!onCD && alive)
		{
			if(!myHeartsController)
			{
				myHeartsController = myHeartsContainer.GetComponent<tz_HeartsController>();
				myHeartsController.changeHeartCount(amount);
			}
			else
			{
				myHeartsController.changeHeartCount(amount);
			}
			
			StartCoroutine(CoolDownHeal());
			camShake.Shake(.02f, .1f);
		}
	}

	/// <summary>
	/// The clip set is chosen by which beadSprites entry the current sprite is: 0 hero, 1 clown, 2
	/// cat, 3 monkey, 4 owl, 5 wizard. Any other sprite, for example one swapped in from a world
	/// bead, plays nothing. The Level1 check matches Start, which creates the sound controller only
	/// there.
	/// </summary>
	public void playPainSoundEffect()
	{
		if(Application.loadedLevelName == "Level1")
		{
			if(myRenderer.sprite == beadSprites[0])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.heroSounds.pain);
			}
			else if(myRenderer.sprite == beadSprites[1])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.clownSounds.pain);
			}
			else if(myRenderer.sprite == beadSprites[2])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.catSounds.pain);
			}
			else if(myRenderer.sprite == beadSprites[3])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.monkeySounds.pain);
			}
			else if(myRenderer.sprite == beadSprites[5])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.wizardSounds.pain);
			}
			else if(myRenderer.sprite == beadSprites[4])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.owlSounds.pain);
			}
			else
			{
				// DO NOTHING (WORLD BEADS)
			}
		}
	}
	
	/// <summary>
	/// Same sprite-to-clip mapping as the pain sound, using the success clips.
	/// </summary>
	public void playSuccessSoundEffect()
	{
		if(Application.loadedLevelName == "Level1")
		{
			if(myRenderer.sprite == beadSprites[0])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.heroSounds.success);
			}
			else if(myRenderer.sprite == beadSprites[1])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.clownSounds.success);
			}
			else if(myRenderer.sprite == beadSprites[2])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.catSounds.success);
			}
			else if(myRenderer.sprite == beadSprites[3])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.monkeySounds.success);
			}
			else if(myRenderer.sprite == beadSprites[5])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.wizardSounds.success);
			}
			else if(myRenderer.sprite == beadSprites[4])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.owlSounds.success);
			}
			else
			{
				// DO NOTHING (WORLD BEADS)
			}
		}
	}

	/// <summary>
	/// Same sprite-to-clip mapping as the pain sound, using the death clips.
	/// </summary>
	public void playDeathSoundEffect()
	{
		if(Application.loadedLevelName == "Level1")
		{
			if(myRenderer.sprite == beadSprites[0])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.heroSounds.death);
			}
			else if(myRenderer.sprite == beadSprites[1])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.clownSounds.death);
			}
			else if(myRenderer.sprite == beadSprites[2])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.catSounds.death);
			}
			else if(myRenderer.sprite == beadSprites[3])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.monkeySounds.death);
			}
			else if(myRenderer.sprite == beadSprites[5])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.wizardSounds.death);
			}
			else if(myRenderer.sprite == beadSprites[4])
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.owlSounds.death);
			}
			else
			{
				// DO NOTHING (WORLD BEADS)
			}
		}
	}

	/// <summary>
	/// Maps a fixed set of names to the shared non-bead clips; an unknown name plays nothing.
	/// </summary>
	public void playMiscSoundEffect(string which)
	{
		if(Application.loadedLevelName == "Level1")
		{
			if(which == "enemy_death")
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.otherSounds.enemy_death);
			}
			else if(which == "eat")
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.otherSounds.eat);
			}
			else if(which == "explosion")
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.otherSounds.explosion);
			}
			else if(which == "coins")
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.otherSounds.coins);
			}
			else if(which == "pop")
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.otherSounds.pustule_pop);
			}
			else if(which == "gameOver")
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.otherSounds.gameOver);
			}
			else if(which == "levelCompleted")
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.otherSounds.LevelCompleted);
			}
			else if(which == "glassDing")
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.otherSounds.glassDing);
			}
			else if(which == "glassBreak")
			{
				playerSoundEffect_controller.playSound(playerSoundEffect_controller.otherSounds.glassBreak);
			}
		}
	}


	/// <summary>
	/// Flashes red for 0.1 s, then a half blend for 0.1 s, then restores selectedColor, which ends
	/// any invincibility tint set just before.
	/// </summary>
	IEnumerator CoolDownDmg()
	{
		onCD = true;
		
		myRenderer.color = Color.red;
		yield return new WaitForSeconds(.1f);
		myRenderer.color = Color.Lerp(selectedColor, Color.red, .5f);
		yield return new WaitForSeconds(.1f);
		
		onCD = false;
		myRenderer.color = selectedColor;

	}

	/// <summary>
	/// Keeps the 0.2 s cooldown without a colour flash, then restores selectedColor.
	/// </summary>
	IEnumerator CoolDownHeal()
	{
		onCD = true;
		yield return new WaitForSeconds(.1f);
		yield return new WaitForSeconds(.1f);
		onCD = false;
		myRenderer.color = selectedColor;
	}



	/// <summary>
	/// "on" restarts the timer, so invincibility runs its full length from the latest call, and
	/// each call spawns a new particle. "off" stops the timer and, if invincibility was active,
	/// restores the tint and destroys one object named invincibleParticle. Any other string does
	/// nothing.
	/// </summary>
	public void toggleInvincibility(string onOff)
	{
		if(onOff == "on")
		{
			StopCoroutine("InvincibilityTimer");
			StartCoroutine("InvincibilityTimer");
			invincible = true;

		}
		else if(onOff == "off")
		{
			StopCoroutine("InvincibilityTimer");
			// undo what the stopped timer would have undone at its end
			if(invincible)
			{
				myRenderer.color = selectedColor;
				GameObject invincibleP = GameObject.Find("invincibleParticle");
				if(invincibleP)
					Destroy(invincibleP);
			}
			invincible = false;
		}
	}


	/// <summary>
	/// The integer overload of Random.Range returns 0..8. Values 0 to 1 and 4 to 6 give blue, 2 to
	/// 3 red, 7 to 8 green, so blue comes up 5 times in 9, red and green 2 in 9 each.
	/// </summary>
	public Color getRandomColor()
	{
		float randomNum = Random.Range(0, 9);

		Color myColor;
		if(randomNum <= 1)
		{
			myColor = Color.blue;
		}
		else if (randomNum > 1 && randomNum <= 3)
		{
			myColor = Color.red;
		}
		else if (randomNum > 3 && randomNum <= 6)
		{
			myColor = Color.blue;
		}
		else if (randomNum > 6)
		{
			myColor = Color.green;
		}
		else {
			myColor = Color.green;
		}

		return myColor;
	}

	/// <summary>
	/// The particle is parented so it follows the bead and is destroyed after 16 s. The tint then
	/// alternates 40 times every 0.5 s (20 s of scaled time) between 75% and 55% of the way from a
	/// random colour to selectedColor, and finally invincibility clears. The waits use scaled time,
	/// so the timer pauses while the selector has time stopped.
	/// </summary>
	IEnumerator InvincibilityTimer()
	{
		GameObject invincibleP = Instantiate(invincibleParticle, transform.position, transform.rotation) as GameObject;
		invincibleP.name = "invincibleParticle";
		invincibleP.transform.parent = transform;
		
		// DESTROY THE PARTICLE AFTER THE INVINCIBILITY TIMER
		Destroy(invincibleP, 16f);
		
		
		
		
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);

		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);

		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);

		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .75f);
		yield return new WaitForSeconds(.5f);
		myRenderer.color = Color.Lerp(getRandomColor(), selectedColor, .55f);
		yield return new WaitForSeconds(.5f);

		myRenderer.color = selectedColor;
		invincible = false;
	}

	/// <summary>
	/// Allows one drift text per 0.5 s. It creates a new object with a tz_driftText that gets the
	/// colour, this bead, the number and the direction string.
	/// </summary>
	private void createDriftText(Color myColor, int numToSend, string upDownNeither)
	{
		if(canSpawnDT)
		{
			canSpawnDT = false;
			GameObject myGameObject = new GameObject("driftText");
			tz_driftText driftText = myGameObject.AddComponent<tz_driftText>();
			driftText.initText(myColor, gameObject, numToSend, upDownNeither);

			StartCoroutine("driftTextCoolDown");
		}
	}

	IEnumerator driftTextCoolDown()
	{
		yield return new WaitForSeconds(.5f);
		canSpawnDT = true;
	}




	/// <summary>
	/// Allows one score award per 0.5 s; awards inside that window are dropped, not queued.
	/// </summary>
	private void sendScore(int received)
	{
		if(canSendScore)
		{
			canSendScore = false;
			ReceiveScore(received);
			StartCoroutine("scoreSendCoolDown");
		}
	}


	IEnumerator scoreSendCoolDown()
	{
		yield return new WaitForSeconds(.5f);
		canSendScore = true;
	}

	/// <summary>
	/// Adds to both the field and the stored Player Score (negative amounts subtract), raises High
	/// Score when it is passed, and unlocks WizardBead once High Score is above 15000.
	/// </summary>
	public void ReceiveScore(int amount)
	{
		score += amount;
		
		int currentPlayerScore = PlayerPrefs.GetInt("Player Score");
		PlayerPrefs.SetInt("Player Score",  currentPlayerScore + amount);

		PlayerPrefs.Save();


		
	    if (PlayerPrefs.GetInt("Player Score") > PlayerPrefs.GetInt("High Score"))
	    {
	       PlayerPrefs.SetInt("High Score",  PlayerPrefs.GetInt("Player Score"));
		   PlayerPrefs.Save();
		}

		if(PlayerPrefs.GetInt("High Score") > 15000)
		{
			PlayerPrefs.SetString("WizardBead", "unlocked");
		}
	
	}



	/// <summary>
	/// Only raises the public flag.
	/// </summary>
	public void openExit()
	{
		Exits_OPEN = true;
	}







	/// <summary>
	/// Zeroes the run statistics, including Beads Collected, and loads the Start scene. High Score
	/// and the unlock strings are kept.
	/// </summary>
	public void restartGame()
	{
		PlayerPrefs.SetInt("Player Score", 0);
		PlayerPrefs.SetInt("Bombs Detonated", 0);
		PlayerPrefs.SetInt("Sushi Eaten", 0);
		PlayerPrefs.SetInt("Bananas Eaten", 0);
		PlayerPrefs.SetInt("Levels Lasted", 0);
		PlayerPrefs.SetInt("Beads Collected", 0);
		PlayerPrefs.Save();
		Application.LoadLevel("Start");
	}
}
