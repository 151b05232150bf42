using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;


/// <summary>
/// Drives the start scene as one state machine: title, then bead selection, then difficulty, then
/// loading Level1, with settings and a reset confirmation popup beside the title. Bool flags gate
/// each screen's input, and short coroutines turn them back on. This makes keyboard, controller and
/// UI button events share one set of rules.
/// </summary>
public class tz_startMenuSystem : MonoBehaviour {

	//the object that has the title text (this is to turn it off later)
	public GameObject TitleTextGO;
	//actual text component for the title element above
	private Text TitleText;
	//keeps track if the player is allowed to start the game
	private bool canStartGame;
	//main camera in the scene
	private GameObject mainCam;
	//the image effects component on the main camera - black and white post processing
	private VignetteAndChromaticAberration startEffects;
	//bead selection menu
	public GameObject SelectionMenu;
	//text element for the bead info
	private Text selectTitle;
	//keeps track of which bead is selected
	private int selectedBead;
	//determine if bead selection is allowed
	private bool canSelectBead;
	//the actual image of the bead, referenced by putting a sprite (beads[]) in this property
	private Image selectionBeadImage;
	//player input for Horizontal axis
	private float moveDirection;
	//player input for Vertical axis
	private float moveDirectionV;
	//the bead sprites are referenced into this array upon startup (in the inspector, the beads are privately stored as variables)
	//the order must be as follows: hero, clown, kitten, monkey, owl, wizard
	public Sprite[] beads;
	//forward button for bead selection - grabbed from the selection menu at start
	private Button ForwardButton;
	//back button for bead selection - grabbed from the selection menu at start
	private Button BackButton;
	//select bead button - grabbed from the selection menu at start
	private Button SelectButton;
	//darker color
	private Color darkerMenuBlue;
	//lighter color
	private Color regularMenuBlue;
	//lock image that appears if bead choice is still locked.
	private Image lockImage;
	//difficulty menu that shows up after picking a bead - referenced in the inspector
	public GameObject DifficultyMenu;
	//checks to see if the player can select anything on the difficulty menu
	private bool canTraverseMenu;
	//easy button - grabbed from the difficulty menu at start
	private Button EasyB;
	//normal button - grabbed from the difficulty menu at start
	private Button NormalB;
	//hard button - grabbed from the difficulty menu at start
	private Button HardB;
	//green lergic color for difficulty menu
	private Color EasyB_colorHover;
	//regular green color for difficulty menu
	private Color EasyB_color;
	//blue hover color
	private Color NormalB_colorHover;
	//regular blue color
	private Color NormalB_color;
	//red hover color
	private Color HardB_colorHover;
	//regular red color
	private Color HardB_color;
	//unlocked clown bead via player prefs
	private bool unlockedClownBead;
	//unlocked kitten bead via player prefs
	private bool unlockedKittenBead;
	//unlocked monkey bead via player prefs
	private bool unlockedMonkeyBead;
	//unlocked owl bead via player prefs
	private bool unlockedOwlBead;
	//unlocked wizard bead via player prefs
	private bool unlockedWizardBead;
	//determines if the player can pick a bead -- grants access to manipulate the bead menu
	private bool canPick;
	//image that is slowly faded to black so the begin game screen starts black (and so the level starts black)
	public Image screenFade;
	//the main game master object -- needed for the camera shake component
	private GameObject GameMaster;
	//camera shake component for activating effects
	private tz_CameraShake camShake;
	//settings menu object
	public GameObject SettingsMenu;
	//checks if the player can traverse the start menu
	private bool canTraverseStartMenu;
	//start menu begin button
	private Button StartB;
	//start menu settings button
	private Button SettingsB;
	//checks to see if you can traverse the settings menu
	private bool canTraverseSettingsMenu;
	//back button to original title screen - in the settings menu
	private Button BackB;
	//the base image that surrounds the slider element
	private Image SoundSliderBG;
	//the special slider object
	private Slider soundSlider;
	//bool that determines if the sound slider has been touched so it is only saved once needed
	private bool soundSliderTouched;
    //high score text element obtained from player prefs
    private Text highScoreText;
    //ARE YOU SURE? popup menu
    private GameObject AYS_menu;
    //the popup that informs the user that the game has been reset
    private GameObject gameResetPopup;
    //main reset button in the settings menu
    private Button ResetB;
    //reset YES button in the popup
    private Button ResetB_yes;
    //reset NO button in the popup
    private Button ResetB_no;
	//checks to make sure the player can traverse the reset menu
	private bool canTraverseResetMenu;
	//private string storing the name of the level that is selected
	private string selectedDifficulty = string.Empty;
	//private string storing which menu item is selected for the start menu (begin or settings)
	private string selectedStartMenu = string.Empty;
	//private string storing which menu item is selected for the settings menu
	private string selectedSettings = string.Empty;
	//private string storing the selected menu item in the reset popup
	private string selectedResetAction = string.Empty;
	//the sound effects controller prefab -- store it in a local var so it can be deleted when the menu is closed
	public GameObject soundEffects;
	//the controller that will call the methods
	public tz_soundEffects SoundEffect_controller;
	
	
	
	// Use this for initialization
	void Start ()
	{
		//instance the sound effects controller
		if(Application.loadedLevelName != "Level1")
		{
			// The controller is only created outside Level1. In Level1, SoundEffect_controller
			// keeps whatever was assigned in the inspector. This line needs an object tagged
			// GameMaster that has a tz_GameMaster component.
			soundEffects = Instantiate(GameObject.FindWithTag("GameMaster").GetComponent<tz_GameMaster>().soundEffectsPREFAB, transform.position, transform.rotation) as GameObject;
			soundEffects.transform.name = "SoundEffects_start";
			// This puts the controller under the main camera's parent, so the main camera has to
			// have a parent.
			soundEffects.transform.parent = Camera.main.transform.parent.transform;
			SoundEffect_controller = soundEffects.GetComponent<tz_soundEffects>();
			
			//make mouse visible
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}

		//get the RGB values of all of the buttons to apply os they can be hovered over by the user
		EasyB_color = new Color32(42, 107, 71, 255);
		EasyB_colorHover = new Color32(77, 203, 125, 255);
		NormalB_color = new Color32(45, 67, 118, 255);
		NormalB_colorHover = new Color32(77, 115, 203, 255);
		HardB_color = new Color32(107, 42, 42, 255);
		HardB_colorHover = new Color32(203, 77, 77, 255);
		
		//grab all of the necessary buttons for hover effects
		//difficulty buttons
		EasyB = DifficultyMenu.transform.GetChild(2).GetComponent<Button>();
		NormalB = DifficultyMenu.transform.GetChild(3).GetComponent<Button>();
		HardB = DifficultyMenu.transform.GetChild(4).GetComponent<Button>();
		//start and settings from title menu
		StartB = TitleTextGO.transform.GetChild(0).GetComponent<Button>();
		SettingsB = TitleTextGO.transform.GetChild(1).GetComponent<Button>();
		//settings menu buttons
		BackB = SettingsMenu.transform.GetChild(0).GetComponent<Button>();
		SoundSliderBG = SettingsMenu.transform.GetChild(3).GetComponent<Image>();
		soundSlider = SettingsMenu.transform.GetChild(3).transform.GetChild(0).GetComponent<Slider>();
		soundSliderTouched = false;
        // Both popups are children of the settings menu. They are hidden here so that opening
        // settings shows only the main settings entries.
        AYS_menu = SettingsMenu.transform.GetChild(6).gameObject;
        AYS_menu.SetActive(false);
        gameResetPopup = SettingsMenu.transform.GetChild(7).gameObject;
        gameResetPopup.SetActive(false);
        ResetB = SettingsMenu.transform.GetChild(5).GetComponent<Button>();
        ResetB_yes = AYS_menu.transform.GetChild(3).GetComponent<Button>();
        ResetB_no = AYS_menu.transform.GetChild(4).GetComponent<Button>();
		canTraverseResetMenu = false;
		//bead choice cannot happen yet
		canPick = false;
		//get screen fade image and make it black
		screenFade.color = Color.black;
		//get the main camera
		mainCam = Camera.main.gameObject;
		//grab the title text
		TitleText = TitleTextGO.GetComponent<Text>();
		//attach the component when the method starts so you can adjust the image effect upon selecting a bead
		startEffects = mainCam.GetComponent<VignetteAndChromaticAberration>();
		//make sure the menu is closed
		SelectionMenu.SetActive(false);
		//make sure the difficulty menu is closed
		DifficultyMenu.SetActive(false);
		//make sure the settings menu is closed
		SettingsMenu.SetActive(false);
		canTraverseStartMenu = false;
		//grab the buttons from the menu
		BackButton = SelectionMenu.transform.GetChild(2).GetComponent<Button>();
		ForwardButton = SelectionMenu.transform.GetChild(3).GetComponent<Button>();
		SelectButton = SelectionMenu.transform.GetChild(0).GetComponent<Button>();
		//define both colors used
		darkerMenuBlue = new Color32(61, 89, 154, 255);
		regularMenuBlue = new Color32(74, 110, 195, 255);
		//turn the title menu back on
		TitleTextGO.SetActive(true);
		//allow the player to select the start game button
		canTraverseStartMenu = true;
		//text that appears when a bead is selected
		selectTitle = SelectionMenu.transform.GetChild(5).GetComponent<Text>();
		//set the bool to true so the beads can be selected
		canSelectBead = true;
		//grab the image of the bead in the menu
		selectionBeadImage = SelectionMenu.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Image>();
		lockImage = SelectionMenu.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<Image>();
		//high score text
		highScoreText = TitleTextGO.transform.GetChild(2).GetComponent<Text>();
		// GetInt returns 0 for a missing key, so a first run and a stored score of 0 both hide the
		// score text.
		if(PlayerPrefs.GetInt("High Score") != 0)
		{
			highScoreText.text = "Top Score: " + PlayerPrefs.GetInt("High Score");
		}
		else
		{
			highScoreText.text = string.Empty;
		}
		//grab game master from the scene so camshake works
		GameMaster = GameObject.FindWithTag("GameMaster");
		//attach the camshak component (remember to shake first, then lerp the camera so it can lerp into the new rotations)
		camShake = GameMaster.GetComponent<tz_CameraShake>();
		//make sure lock image is off
		lockImage.gameObject.SetActive(false);
		//check if beads are locked or not
		checkBeadLocks();
		// This starts last, after every reference has been gathered. canStartGame only becomes
		// true when the fade ends, so start and settings input is ignored while the screen is
		// still dark.
		StartCoroutine(fadeIn());
	}//end start


	//open from black screen slowly
	private IEnumerator fadeIn()
	{
		//fade out the black screen so the beads can be selected
		yield return new WaitForSeconds(0.05f);
		// The overlay stays pure black while alpha goes 1, 0.9, 0.8, 0.6, 0.4, 0.2 and then 0,
		// because Color.clear is black with zero alpha. This takes seven 0.05 s waits, about 0.35
		// s.
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.1f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.2f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.4f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.6f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.8f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 1f);
		//turn off the screen fade
		screenFade.gameObject.SetActive(false);
		//let the player start the game
		canStartGame = true;
	}//end fadeIn


	//if the player wants to start the game, this is the method
	public void startGame()
	{
		//if the player is able to start the game
		if(canStartGame == true)
		{
			//stop the bool from returning to true until the coroutine is complete
			canStartGame = false;

            //if the sound slider hasn't been touuched, rest the save slider to full volume start
            if (soundSliderTouched == false)
            {
                // soundSliderTouched starts false each time this script starts. If the slider was
                // not moved during this visit to the menu, starting a game writes 0.7 over any
                // stored level.
                PlayerPrefs.SetFloat("Sound Level", 0.7f);
                PlayerPrefs.Save();
            }

            //pop sound
			playMiscSoundEffect("pop");
			//start the start game coroutine
			StartCoroutine(startCounter());
			//camera shake for effect
			camShake.Shake(0.01f, 0.1f);
		}
	}//end startGame


	//blur out the screen & darken the screen on playgame button press
	private IEnumerator startCounter()
	{
		// This takes three 0.05 s steps. Title alpha goes 0.5, then 0.2, then 0, while the
		// vignette blur rises 0.3, 0.8, 1.
		TitleText = TitleTextGO.GetComponent<Text>();
		yield return new WaitForSeconds(0.05f);
		TitleText.color = Color.Lerp(Color.white, Color.clear, 0.5f);
		startEffects.blur = 0.3f;
		yield return new WaitForSeconds(0.05f);
		TitleText.color = Color.Lerp(Color.white, Color.clear, 0.8f);
		startEffects.blur = 0.8f;
		yield return new WaitForSeconds(0.05f);
		TitleText.color = Color.Lerp(Color.white, Color.clear, 1f);
		startEffects.blur = 1f;
		//turn the title menu off advance fully so no bugs
		TitleTextGO.SetActive(false);
		//turn title text color back to white so it can apear white on menu traversal
		TitleText.color = Color.white;
		// The selection menu appears 0.1 s after the title hides, and picking opens 0.3 s after
		// that, about 0.55 s after the press in all. canStartGame stays false until Back returns
		// to the title.
		yield return new WaitForSeconds(0.1f);
		//show the selection menu
		SelectionMenu.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		//allow the user to pick a bead
		canPick = true;
	}//end startCounter


	//select your bead
	public void selectYourBead(string upDown)
	{
		//if the bead can be selected
		if(canSelectBead == true)
		{
			//turn off lockimage
			lockImage.gameObject.SetActive(false);
			//shake the cam for effect
			camShake.Shake(0.005f, 0.1f);
			//create a small delay so the timer can be set if needed
			canSelectBead = false;
			//pop sound
			playMiscSoundEffect("pop");
			
			//increment up the bead int if player is going up in menu items
			if(upDown == "up")
			{
				selectedBead++;
			}//end addOne
			//increment down the bead menu item int if player is going down in menu items
			if(upDown == "down")
			{
				selectedBead--;
			}//end subtract one
			//if the bead int is higher than the number of beads max, return it to the beginning of the bead list
			if(selectedBead > 5)
			{
				selectedBead = 0;
			}//end back to index 0
			//if the menu item is lower than 0, then set the selectedBead ret to max so the loop starts at the top (prevents negative index)
			if(selectedBead < 0)
			{
				selectedBead = 5;
			}//end back to max beads
			//if the bead selected is 0 - the original hero bead
			if(selectedBead == 0)
			{
				//set the image 
				selectionBeadImage.sprite = beads[0];
				selectionBeadImage.color = Color.white;
				selectTitle.text = "Name: Hero \n Power: Pick Up & Throw Things";
			}//end displayOne
			//if the selected bead is 1 - the clown
			else if(selectedBead == 1)
			{
				//check to see if the clown bead was unlocked
				if(unlockedClownBead == true)
				{
					//set the image 
					selectionBeadImage.sprite = beads[1];
					selectionBeadImage.color = Color.white;
					selectTitle.text = "Name: Clown \n Power: Clown Car Bomb";
				}//end unlockedClownBead
				else
				{
					//set the image - black equals locked
					selectionBeadImage.sprite = beads[1];
					selectionBeadImage.color = Color.black;
					selectTitle.text = "Unlock by finding and using \n 5 Bombs during one game";
				}//end lockedClownBead
			}//end displayTwo
			//if the selected bead is 2 - the kitten
			else if(selectedBead == 2)
			{
				//check to see if the kitty bead was unlocked
				if(unlockedKittenBead == true)
				{
					//set the image 
					selectionBeadImage.sprite = beads[2];
					selectionBeadImage.color = Color.white;
					selectTitle.text = "Name: Kitten \n Power: Cat Scratch";
				}//end unlockedKitty
				else
				{
					//set the image - black equals locked
					selectionBeadImage.sprite = beads[2];
					selectionBeadImage.color = Color.black;
					selectTitle.text = "Unlock by eating 10 \n Sushi pieces in one game";
				}//end lockedKitty
			}//end displayThree
			//if the selected bead is 3 - the monkey
			else if(selectedBead == 3)
			{
				//check to see if the monkey bead was unlocked
				if(unlockedMonkeyBead == true)
				{
					//set the image 
					selectionBeadImage.sprite = beads[3];
					selectionBeadImage.color = Color.white;
					selectTitle.text = "Name: Monkey \n Power: Fling Poop";
				}//end unlockedMonkey
				else
				{
					//set the image - black equals locked
					selectionBeadImage.sprite = beads[3];
					selectionBeadImage.color = Color.black;
					selectTitle.text = "Unlock by eating 15 \n Bananas in one game";
				}//end lockedMonkey
			}//end displayFour
			//if the selected bead is 4 - the owl
			else if(selectedBead == 4)
			{
				//check to see if the owl bead was unlocked
				if(unlockedOwlBead == true)
				{
					//set the image 
					selectionBeadImage.sprite = beads[4];
					selectionBeadImage.color = Color.white;
					selectTitle.text = "Name: Owl \n Power: Beak Chomp";
				}//end unlockedOwl
				else
				{
					//set the image - black equals locked
					selectionBeadImage.sprite = beads[4];
					selectionBeadImage.color = Color.black;
					selectTitle.text = "Unlock by lasting through \n 5 Levels in a row";
				}//end lockedOwl
			}//end displayFive
			//if the selected bead is 5 - the wizard
			else if(selectedBead == 5)
			{
				//check to see if the wizard bead was unlocked
				if(unlockedWizardBead == true)
				{
					//set the image 
					selectionBeadImage.sprite = beads[5];
					selectionBeadImage.color = Color.white;
					selectTitle.text = "Name: Wizard \n Power: Magic";
				}//end unlockedWizard
				else
				{
					//set the image - black equals locked
					selectionBeadImage.sprite = beads[5];
					selectionBeadImage.color = Color.black;
					selectTitle.text = "Unlock by collecting 15,000 \n Points in one game";
				}//end lockedWizard
			}//end displaySix

			//if the bead is not unlocked - BLACK, active the lock image - RED
			//else, disable it
			if(selectionBeadImage.color == Color.black)
			{
				lockImage.gameObject.SetActive(true);
				//rotate for effect
				lockImage.transform.Rotate(Vector3.forward * Random.Range(0, 360));
				//set the select button back to the darker color
				ColorBlock selColors = SelectButton.colors;
				selColors.normalColor = NormalB_color;
				SelectButton.colors = selColors;
			}
			else
			{
				lockImage.gameObject.SetActive(false);
				//reset the select button back to normal
				ColorBlock selColors = SelectButton.colors;
				selColors.normalColor = NormalB_colorHover;
				SelectButton.colors = selColors;
			}
			
			//start coroutine to pause so the user cannot slide through beads too fast (click spam)
			StartCoroutine(selectCoolDown());
		}//end canSelect = true
	}//end selectYourBead
	
	
	
	//short cooldown between bead selection so menu cannot be spammed too much (remmeber to set canSelect to true after sucesful cooldown)
	private IEnumerator selectCoolDown()
	{
		yield return new WaitForSeconds(0.25f);
		canSelectBead = true;
	}//end selectCoolDown
	
	
	//reset bead locks based of player prefs - initialized @ start
	private void checkBeadLocks()
	{
		//reset the per-game counters
		PlayerPrefs.SetInt("Player Score", 0);
		PlayerPrefs.SetInt("Bombs Detonated", 0);
		PlayerPrefs.SetInt("Sushi Eaten", 0);
		PlayerPrefs.SetInt("Bananas Eaten", 0);
		PlayerPrefs.SetInt("Levels Lasted", 0);
		PlayerPrefs.SetInt("Beads Collected", 0);
		PlayerPrefs.Save ();
		// Only the exact string "unlocked" counts. A missing key reads back as an empty string, so
		// beads with deleted or never-written keys show as locked.
		if(PlayerPrefs.GetString("ClownBead") != "unlocked")
		{
			unlockedClownBead = false;
		}
		else
		{
			unlockedClownBead = true;
		}
		
		if(PlayerPrefs.GetString("KittenBead") != "unlocked")
		{
			unlockedKittenBead = false;
		}
		else
		{
			unlockedKittenBead = true;
		}
		
		if(PlayerPrefs.GetString("MonkeyBead") != "unlocked")
		{
			unlockedMonkeyBead = false;
		}
		else
		{
			unlockedMonkeyBead = true;
		}
		
		if(PlayerPrefs.GetString("OwlBead") != "unlocked")
		{
			unlockedOwlBead = false;
		}
		else
		{
			unlockedOwlBead = true;
		}
		
		if(PlayerPrefs.GetString("WizardBead") != "unlocked")
		{
			unlockedWizardBead = false;
		}
		else
		{
			unlockedWizardBead = true;
		}
	}//end checkDaBeads

	
	//press begin button once you have chosen your bead
	public void beginButtonExecute()
	{
		// canPick stays false after a successful pick. It comes back only on a locked bead here,
		// or on Back from the difficulty menu.
		if(canPick == true)
		{
			//stop spam
			canPick = false;

			//pop sound
			playMiscSoundEffect("pop");
			//create a gameobject that will pass the bead to the level for identification
			GameObject pickMyBeadVarObj = new GameObject("BeadPicker");
			//attach the properties
			tz_beadPicker beadID = pickMyBeadVarObj.AddComponent<tz_beadPicker>();

			//if the selected bead is the basic one, proceed (hero bead is NEVER locked)
			if(selectedBead == 0)
			{
				// Bead 0 is not checked against any unlock flag.
				beadID.startingBead = selectedBead;

				//menu settings
				SelectionMenu.SetActive(false);
				DifficultyMenu.SetActive(true);
				canTraverseMenu = true;
				camShake.Shake(0.01f, 0.1f);
			}//end fnishruning
			//if the bead is clown, only proceed if the bead is unlocked
			else if(selectedBead == 1)
			{
				//if the bead is unlocked
				if(unlockedClownBead == true)
				{
					//add the bead number to the pick my bead variable (also has the name of the "BeadPicker"
					beadID.startingBead = selectedBead;
					
					//menu settings
					SelectionMenu.SetActive(false);
					DifficultyMenu.SetActive(true);
					canTraverseMenu = true;
					camShake.Shake(0.01f, 0.1f);
				}//end finishruninng
				else
				{
					Destroy(pickMyBeadVarObj);
					//re allow poick
					canPick = true;
				}//end canstillpick
			}//end selectedBeadTWo
			//if the bead is kitten, only proceed if the bead is unlocked
			else if(selectedBead == 2)
			{
				//if the bead is unlocked
				if(unlockedKittenBead == true)
				{
					//add the bead number to the pick my bead variable (also has the name of the "BeadPicker"
					beadID.startingBead = selectedBead;
					
					//menu settings
					SelectionMenu.SetActive(false);
					DifficultyMenu.SetActive(true);
					canTraverseMenu = true;
					camShake.Shake(0.01f, 0.1f);
				}//end finishruninng
				else
				{
					Destroy(pickMyBeadVarObj);
					//re allow poick
					canPick = true;
				}//end canstillpick
			}//end selectedBeadThree
			//if the bead is monkey, only proceed if the bead is unlocked
			else if(selectedBead == 3)
			{
				//if the bead is unlocked
				if(unlockedMonkeyBead == true)
				{
					//add the bead number to the pick my bead variable (also has the name of the "BeadPicker"
					beadID.startingBead = selectedBead;
					
					//menu settings
					SelectionMenu.SetActive(false);
					DifficultyMenu.SetActive(true);
					canTraverseMenu = true;
					camShake.Shake(0.01f, 0.1f);
				}//end finishruninng
				else
				{
					Destroy(pickMyBeadVarObj);
					//re allow poick
					canPick = true;
				}//end canstillpick
			}//end selectedBeadFour
			//if the bead is owl, only proceed if the bead is unlocked
			else if(selectedBead == 4)
			{
				//if the bead is unlocked
				if(unlockedOwlBead == true)
				{
					//add the bead number to the pick my bead variable (also has the name of the "BeadPicker"
					beadID.startingBead = selectedBead;
					
					//menu settings
					SelectionMenu.SetActive(false);
					DifficultyMenu.SetActive(true);
					canTraverseMenu = true;
					camShake.Shake(0.01f, 0.1f);
				}//end finishruninng
				else
				{
					Destroy(pickMyBeadVarObj);
					//re allow poick
					canPick = true;
				}//end canstillpick
			}//end selectedBeadFive
			//if the bead is wizard, only proceed if the bead is unlocked
			else if(selectedBead == 5)
			{
				//if the bead is unlocked
				if(unlockedWizardBead == true)
				{
					//add the bead number to the pick my bead variable (also has the name of the "BeadPicker"
					beadID.startingBead = selectedBead;
					
					//menu settings
					SelectionMenu.SetActive(false);
					DifficultyMenu.SetActive(true);
					canTraverseMenu = true;
					camShake.Shake(0.01f, 0.1f);
				}//end finishruninng
				else
				{
					Destroy(pickMyBeadVarObj);
					//re allow poick
					canPick = true;
				}//end canstillpick
			}//end selectSix
		}//end canPick == true
	}//end beginButtonExecute
	
	
	//player chooses a difficulty from the start menu
	public void pickDifficulty(string difficulty)
	{
		//find the BeadPicker object, attach component to it
		tz_beadPicker beadPicker = GameObject.Find("BeadPicker").GetComponent<tz_beadPicker>();
		//apply the difficulty string based on the button that was pressed
		beadPicker.gameDifficulty = difficulty;
		
		//menu settings
		DifficultyMenu.SetActive(false);
		camShake.Shake(0.01f, 0.1f);
		//start the fade coroutine to start the game
		StartCoroutine(beginGameFade());
	}//end attackPoints
	
	
	
	
	//begin game fade method
	private IEnumerator beginGameFade()
	{
		//have to reenable the screenfader so the fade works again
		screenFade.gameObject.SetActive(true);
		//fade voer including blocking text
		yield return new WaitForSeconds(0.05f);
		// This reverses fadeIn: alpha goes 0, 0.2, 0.4, 0.6, 0.8 and 0.9, then fully black after
		// about 0.35 s, just before the level loads.
		screenFade.color = Color.Lerp(Color.black, Color.clear, 1);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.8f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.6f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.4f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.2f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(Color.black, Color.clear, 0.1f);
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.black;
		// This is the same scene name that Start compares against to decide whether to create the
		// sound effects controller.
		Application.LoadLevel("Level1");
	}//end resetScene
	
	
	
	//player input methods
	void Update ()
	{
		//momentary start input for start menu
		if((Input.GetKeyDown("space") && canStartGame == true && selectedStartMenu == "start") || (Input.GetKeyDown("return") && canStartGame == true && selectedStartMenu == "start") || (Input.GetKeyDown("enter") && canStartGame == true && selectedStartMenu == "start"))
		{
			startGame();
		}
		
		//momentary start input for settings menu in title
		if((Input.GetKeyDown("space") && canStartGame == true && selectedStartMenu == "settings") || (Input.GetKeyDown("return") && canStartGame == true && selectedStartMenu == "settings") || (Input.GetKeyDown("enter") && canStartGame == true && selectedStartMenu == "settings"))
		{
			settingsMenuFunction("open");
		}
		
		//if the player can pick...
		if(canPick == true)
		{
			//left/right movement through title screen beads
			moveDirection = Input.GetAxis("Horizontal");
			// ColorBlock is a struct, so the copy is changed and then assigned back. Changing a
			// field on Button.colors directly would be lost.
			ColorBlock forOB = ForwardButton.colors;
			ColorBlock backOB = BackButton.colors;
			
			if(moveDirection > 0)
			{
				//traverse
				selectYourBead("up");
				//set button colors for generic menu variables
				forOB.normalColor = darkerMenuBlue;
				backOB.normalColor = regularMenuBlue;
			}
			else if (moveDirection < 0)
			{
				//traverse
				selectYourBead("down");
				forOB.normalColor = regularMenuBlue;
				backOB.normalColor = darkerMenuBlue;
			}
			else
			{
				forOB.normalColor = regularMenuBlue;
				backOB.normalColor = regularMenuBlue;
			}//end color battle
			
			ForwardButton.colors = forOB;
			BackButton.colors = backOB;
			
			//momentary start input
			if(Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetKeyDown("space"))
			{
				//exectue the begin button -- startin the game with that bead
				beginButtonExecute();
			}//end momentaryStartInput
			
			//momentary back input
			if(Input.GetButtonDown("Back"))
			{
				//pop sound
				playMiscSoundEffect("pop");
				SelectionMenu.SetActive(false);
				TitleTextGO.SetActive(true);
				canPick = false;
				// startCounter left canStartGame false, so it is set again here for the title to
				// accept start or settings.
				canStartGame = true;
			}//end backInput
		}//end canPickInput
		
		
		//if the player is inside the difficulty menu and it is activated
		if(DifficultyMenu.activeSelf == true)
		{
			//get the input for vertical axis
			moveDirectionV = Input.GetAxisRaw("Vertical");
			
			//up axis pressed
			if(moveDirectionV > 0)
			{
				//traverse up diff menu
				traverseDiffMenuUp();
			}
			//down axis pressed
			else if(moveDirectionV < 0)
			{
				//traverse down diff menu
				traverseDiffMenuDown();
			}
			//player did not press down/up
			else
			{
			}
			
			
			//if the player has selected a difficulty
			if(selectedDifficulty != string.Empty)
			{
				//execute a momentary return
				if(Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetKeyDown("space"))
				{
					//start the game
					pickDifficulty(selectedDifficulty);
				}//end return
			}//end easyGamedifficulty not empty
			
			//if the player backs out of the difficulty menu
			if(Input.GetButtonDown("Back"))
			{
				//remove the bead picker so a new pick does not leave a stale one behind
				GameObject oldPicker = GameObject.Find("BeadPicker");
				if(oldPicker != null)
				{
					Destroy(oldPicker);
				}
				DifficultyMenu.SetActive(false);
				SelectionMenu.SetActive(true);
				canPick = true;
				//forget the highlighted difficulty so the next bead pick does not start the game with it
				selectedDifficulty = string.Empty;
			}//end back button eqaul to return
			
		}//end difficultyMenu active
		
		
		//if the player is on the start menu and it is activated
		if(TitleTextGO.activeSelf == true)
		{
			//get the input for vertical axis
			moveDirectionV = Input.GetAxisRaw("Vertical");
			
			//up or down axis pressed
			if(moveDirectionV > 0 || moveDirectionV < 0)
			{
				//traverse up or down start menu
				traverseStartMenu();
			}
			//player did not press down/up
			else
			{
			}
		}//end start menu
		
		
		//settings menu traversal method
		if(SettingsMenu.activeSelf == true)
		{
			//get the input for vertical axis
			moveDirectionV = Input.GetAxisRaw("Vertical");
			
			//up or down axis pressed
			if(moveDirectionV > 0 || moveDirectionV < 0)
			{
				//traverse up or down settings
				traverseSettingsMenu();
			}
			//player did not press down/up
			else
			{
			}
			
			//if the player presses back, close the settings menu
			if(Input.GetButtonDown("Back"))
			{
				settingsMenuFunction("close");
			}//end back button eqaul to return
			
			//if the player confirms on the reset button, open the reset popup
			if(selectedSettings == "reset")
			{
				if(Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetKeyDown("space"))
				{
					resetEverythingButton("open");
				}//end canTraverse
			}//end back
			
			//if the player presses the back button and he is allowed to access the settings menu
			if(selectedSettings == "back")
			{
				if(Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetKeyDown("space"))
				{
					settingsMenuFunction("close");
				}//end canTraverse
			}//end back
			
			//if the player can traverse the sound sliders via keypress and the settings menu is open
			if(selectedSettings == "sound")
			{
				//punched bag input in left and right axis for sound slider change
				moveDirection = Input.GetAxis("Horizontal");
				
				//if the player presses right
				if(moveDirection > 0)
				{
					//increment the slider value
					soundSlider.value += 0.009f;
					//change the volume based on slider value in realtime
					AudioListener.volume = soundSlider.normalizedValue;
					//save the volume setting based on slider value
					PlayerPrefs.SetFloat("Sound Level", soundSlider.normalizedValue);
					// The level is written and saved on every frame the axis is held, not only on
					// release.
					PlayerPrefs.Save();
					//if the slider has not been touched..
					if(soundSliderTouched == false)
					{
						// Setting this flag stops startGame from overwriting the chosen level with
						// the 0.7 default.
						soundSliderTouched = true;
					}//end notTouched
				}//end sliderUp
				//if the player presses left
				else if(moveDirection < 0)
				{
					//decrement the slider value
					soundSlider.value -= 0.009f;
					//change the volume based on slider value in realtime
					AudioListener.volume = soundSlider.normalizedValue;
					//save the volume setting based on slider value
					PlayerPrefs.SetFloat("Sound Level", soundSlider.normalizedValue);
					PlayerPrefs.Save();
					//if the slider has not been touched..
					if(soundSliderTouched == false)
					{
						soundSliderTouched = true;
					}//end notTouched
				}//end sliderDOWN
				//player didnt press left/right on slider
				else
				{
				}
			}//end canSlide
			
		}//end startMenu
		
		//if the ARE YOU SURE? menu is active...
		if(AYS_menu.activeSelf == true)
		{
			//punched bag input in left and right axis for YES/NO select in reset option
			moveDirection = Input.GetAxisRaw("Horizontal");
			
			//if the player presses left or right
			if(moveDirection > 0 || moveDirection < 0)
			{
				//traverse the menu
				traverseResetMenu();
			}
			else
			{
				
			}//end axisNotPressed
			
			//if you press enter on YES/NO
			if(Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetKeyDown("space"))
			{
				//if its YEs..
				if(selectedResetAction == "yes")
				{
					// resetEverything hides the popup synchronously, because a coroutine runs up
					// to its first yield inside StartCoroutine.
					resetEverything();
				}//end yes
				
				//if its NO...
				if(selectedResetAction == "no")
				{
					resetEverythingButton("close");
				}
			}//end press enter
			
			//if you press back
			if(Input.GetButtonDown("Back"))
			{
				resetEverythingButton("close");
			}
			
		}//end resetMenuPopup
		
		//resusable var that make lockimage pulse/blink
		Color redCol = new Color32(116, 116, 116, 255);
		Color redColPointZeroSeven = new Color32(116, 116, 116, 125);
		float lerp = Mathf.PingPong(Time.time, 2) / 2;
		
		if(lockImage.enabled == true)
		{
			//this changes the opacity and makes the red tint pulse in and out
			lockImage.color = Color.Lerp(redCol, redColPointZeroSeven, lerp);
		}
		
	}//end update


	//traverse the reset popup menu
	private void traverseResetMenu()
	{
		//if can traverse..
		if(canTraverseResetMenu == true)
		{
			//stop spam
			canTraverseResetMenu = false;
			
			//pop sound
			playMiscSoundEffect("pop");
			
			//first entry into popup menu - yes
			if(selectedResetAction == string.Empty)
			{
				//enable glow and traverse menu
				hoverText("yes");
				//set settings string
				selectedResetAction = "yes";
			}//end emptyFirst
			//if the selected string is "yes" then move to "no"
			else if (selectedResetAction == "yes")
			{
				//diable glow and traverse menu in one statement
				hoverText("no");
				//traverse menu
				selectedResetAction = "no";
			}//end sound
			//if the selected string is "no" then move to "yes"
			else if(selectedResetAction == "no")
			{
				//enable glow and traverse menu in one statement
				hoverText("yes");
				//traverse menu
				selectedResetAction = "yes";
			}//end yes
			//start the cool down coroutine
			StartCoroutine(resetCoolDown());
		}//end canTraverseReset
	}//end traverseResetMenu
	
	//reset cool down before resetting select action
	private IEnumerator resetCoolDown()
	{
		yield return new WaitForSeconds(0.25f);
		canTraverseResetMenu = true;
	}//end traverseReset

	//traverse DOWN diff menu
	private void traverseDiffMenuDown()
	{
		//if can traverse..
		if(canTraverseMenu == true)
		{
			//restrict spam
			canTraverseMenu = false;
			
			//pop sound
			playMiscSoundEffect("pop");
			
			//first entry into diff menu - easy
			if(selectedDifficulty == string.Empty)
			{
				//enable glow and traverse menu
				hoverText("easy");
				//set level string
				selectedDifficulty = "easy";
			}//end emptyFirst
			//if the selected string is "easy" then move down to "normal"
			else if (selectedDifficulty == "easy")
			{
				//diable glow and traverse menu in one statement
				hoverText("normal");
				//traverse menu
				selectedDifficulty = "normal";
			}//end hard
			//if the selected string is "normal" then move down to "hard"
			else if(selectedDifficulty == "normal")
			{
				//enable glow and traverse menu in one statement
				hoverText("hard");
				//traverse menu
				selectedDifficulty = "hard";
			}//end normal
			//if the selected string is "hard" then move to "easy"
			else if(selectedDifficulty == "hard")
			{
				hoverText("easy");
				//traverse menu
				selectedDifficulty = "easy";
			}//end bad
			//start the cool down coroutine
			StartCoroutine(diffCoolDown());
		}//end diff menu traverse
	}//end traverseDiff

	//traverse up diff menu
	private void traverseDiffMenuUp()
	{
		//if can traverse..
		if(canTraverseMenu == true)
		{
			//restrict spam
			canTraverseMenu = false;
			
			//pop sound
			playMiscSoundEffect("pop");
			
			//first entry into diff menu - hard
			if(selectedDifficulty == string.Empty)
			{
				//enable glow and traverse menu
				hoverText("hard");
				//set level string
				selectedDifficulty = "hard";
			}//end emptyFirst
			//if the selected string is "hard" then move up to "normal"
			else if (selectedDifficulty == "hard")
			{
				//diable glow and traverse menu in one statement
				hoverText("normal");
				//traverse menu
				selectedDifficulty = "normal";
			}//end hard
			//if the selected string is "normal" then move up to "easy"
			else if(selectedDifficulty == "normal")
			{
				//enable glow and traverse menu in one statement
				hoverText("easy");
				//traverse menu
				selectedDifficulty = "easy";
			}//end normal
			//if the selected string is "easy" then move to "hard"
			else if(selectedDifficulty == "easy")
			{
				hoverText("hard");
				//traverse menu
				selectedDifficulty = "hard";
			}//end bad
			//start the cool down coroutine
			StartCoroutine(diffCoolDown());
		}//end diff menu traverse
	}//end traverseDiff
	
	//diff menu cool down - no button access
	private IEnumerator diffCoolDown()
	{
		yield return new WaitForSeconds(0.25f);
		canTraverseMenu = true;
	}//end diffCool
	
	
	
	//keyboard traverse start menu up or down
	private void traverseStartMenu()
	{
		//check to see if the player can traverse the start/settings menu
		if(canTraverseStartMenu == true)
		{
			//pop sound
			playMiscSoundEffect("pop");
			
			//traverse menu
			canTraverseStartMenu = false;

			//first entry into start menu - begin
			if(selectedStartMenu == string.Empty)
			{
				//enable glow and traverse menu
				hoverText("start");
				//set name for input now
				selectedStartMenu = "start";
			}//end emptyFirst
			//if the selected string is "start" it has to be settings next
			else if (selectedStartMenu == "start")
			{
				//diable glow and traverse menu in one statement
				hoverText("settings");
				//traverse menu
				selectedStartMenu = "settings";
			}//end isStarT
			//if the selected string is "settings" it has to be start next
			else if(selectedStartMenu == "settings")
			{
				//enable glow and traverse menu in one statement
				hoverText("start");
				//traverse menu
				selectedStartMenu = "start";
			}//end Bad
			//start the cool down coroutine
			StartCoroutine(startCoolDown());
		}//end canTraverse true
	}//end traverseStart
	
	//start cool down - no button access
	private IEnumerator startCoolDown()
	{
		yield return new WaitForSeconds(0.25f);
		canTraverseStartMenu = true;
	}//end startCoolDown
	
	
	
	//traverse settings menu - it is based off the E/Z/H method uinduced by the Y axis
	private void traverseSettingsMenu()
	{
		//if the player can traverse the menu
		if(canTraverseSettingsMenu == true && AYS_menu.activeSelf == false)
		{
			//traverse menu
			canTraverseSettingsMenu = false;
			
			//pop sound
			playMiscSoundEffect("pop");
			
			//first entry into settings menu - sound
			if(selectedSettings == string.Empty)
			{
				//enable glow and traverse menu
				hoverText("sound");
				//set settings string
				selectedSettings = "sound";
			}//end emptyFirst
			//if the selected string is "sound" then move down to "reset"
			else if (selectedSettings == "sound")
			{
				//diable glow and traverse menu in one statement
				hoverText("reset");
				//traverse menu
				selectedSettings = "reset";
			}//end sound
			//if the selected string is "reset" then move to "back"
			else if(selectedSettings == "reset")
			{
				//enable glow and traverse menu in one statement
				hoverText("back");
				//traverse menu
				selectedSettings = "back";
			}//end reset
			//if the selected string is "back" then move to "sound"
			else if(selectedSettings == "back")
			{
				hoverText("sound");
				//traverse menu
				selectedSettings = "sound";
			}//end bad
			//start the cool down coroutine
			StartCoroutine("settingsCoolDown");
		}//end canTraverseTRUE
	}//end traverseSettings
	//cool down to prevent thruput
	private IEnumerator settingsCoolDown()
	{
		yield return new WaitForSeconds(0.5f);
		canTraverseSettingsMenu = true;
	}//end startCoolDown
	
	
	
	//text hovers when buttons are hovered over - argument refers to each button
	public void hoverText(string buttonName)
	{
		//difficulty menu buttons
		if(buttonName == "easy")
		{
			//change color
			ColorBlock forOB = EasyB.colors;
			forOB.normalColor = EasyB_colorHover;
			EasyB.colors = forOB;
			
			//exit hover on other buttons
			exithoverText("normal");
			exithoverText("hard");
		}//end easy
		
		if(buttonName == "normal")
		{
			//change color
			ColorBlock forOB = NormalB.colors;
			forOB.normalColor = NormalB_colorHover;
			NormalB.colors = forOB;
			
			//exit hover on other buttons
			exithoverText("easy");
			exithoverText("hard");
		}//end normal
		
		if(buttonName == "hard")
		{
			//change color
			ColorBlock forOB = HardB.colors;
			forOB.normalColor = HardB_colorHover;
			HardB.colors = forOB;
			
			//exit hover on other buttons
			exithoverText("easy");
			exithoverText("normal");
		}//end hard
		
		//Title Menu buttons
		if(buttonName == "start")
		{
			//change color
			ColorBlock forOB = StartB.colors;
			forOB.normalColor = NormalB_colorHover;
			StartB.colors = forOB;

			//exit hover on other buttons
			exithoverText("settings");
		}//end start
		
		if(buttonName == "settings")
		{
			//change color
			ColorBlock forOB = SettingsB.colors;
			forOB.normalColor = NormalB_colorHover;
			SettingsB.colors = forOB;

			//exit hover on other buttons
			exithoverText("start");
		}//end settings
		
		//Title Settings menu buttons
		if(buttonName == "sound")
		{
			//change color for slider
			SoundSliderBG.color = NormalB_colorHover;
			
			//exit hover on other buttons
			exithoverText("back");
			exithoverText("reset");
		}//end soundslider
		
		if(buttonName == "reset")
		{
			//change color
			ColorBlock forOB = ResetB.colors;
			forOB.normalColor = HardB_colorHover;
			ResetB.colors = forOB;
			
			//exit hover on other buttons
			exithoverText("back");
			exithoverText("sound");
		}//end reset
		
		if(buttonName == "back")
		{
			//change color
			ColorBlock forOB = BackB.colors;
			forOB.normalColor = NormalB_colorHover;
			BackB.colors = forOB;
			
			//exit hover on other buttons
			exithoverText("sound");
			exithoverText("reset");
		}//end back
		
		//reset popup buttons
		if(buttonName == "yes")
		{
			//change color
			ColorBlock forOB = ResetB_yes.colors;
			forOB.normalColor = NormalB_colorHover;
			ResetB_yes.colors = forOB;
			
			//exit hover on other buttons
			exithoverText("no");
		}//end yes
		
		if(buttonName == "no")
		{
			//change color
			ColorBlock forOB = ResetB_no.colors;
			forOB.normalColor = NormalB_colorHover;
			ResetB_no.colors = forOB;
			
			//exit hover on other buttons
			exithoverText("yes");
		}//end no
		
	}//end traverseHoverColors
	
	//text exits hover when buttons are hovered over - argument refers to each button
	public void exithoverText(string buttonName)
	{
		//difficulty menu buttons
		if(buttonName == "easy")
		{
			//change color
			ColorBlock forOB = EasyB.colors;
			forOB.normalColor = EasyB_color;
			EasyB.colors = forOB;
		}//end easy
		
		if(buttonName == "normal")
		{
			//change color
			ColorBlock forOB = NormalB.colors;
			forOB.normalColor = NormalB_color;
			NormalB.colors = forOB;
		}//end normal
		
		if(buttonName == "hard")
		{
			//change color
			ColorBlock forOB = HardB.colors;
			forOB.normalColor = HardB_color;
			HardB.colors = forOB;
		}//end hard
		
		//Title Menu buttons
		if(buttonName == "start")
		{
			//change color
			ColorBlock forOB = StartB.colors;
			forOB.normalColor = NormalB_color;
			StartB.colors = forOB;
		}//end start
		
		if(buttonName == "settings")
		{
			//change color
			ColorBlock forOB = SettingsB.colors;
			forOB.normalColor = NormalB_color;
			SettingsB.colors = forOB;
		}//end settings
		
		//Title Settings menu buttons
		if(buttonName == "sound")
		{
			//change color for slider
			SoundSliderBG.color = NormalB_color;
		}//end soundslider
		
		if(buttonName == "reset")
		{
			//change color
			ColorBlock forOB = ResetB.colors;
			forOB.normalColor = HardB_color;
			ResetB.colors = forOB;
		}//end reset
		
		if(buttonName == "back")
		{
			//change color
			ColorBlock forOB = BackB.colors;
			forOB.normalColor = NormalB_color;
			BackB.colors = forOB;
		}//end back
		
		//reset popup buttons
		if(buttonName == "yes")
		{
			//change color
			ColorBlock forOB = ResetB_yes.colors;
			forOB.normalColor = NormalB_color;
			ResetB_yes.colors = forOB;
		}//end yes
		
		if(buttonName == "no")
		{
			//change color
			ColorBlock forOB = ResetB_no.colors;
			forOB.normalColor = NormalB_color;
			ResetB_no.colors = forOB;
		}//end no
		
	}//end exitHoverText
	
	
	//open the settings menu from the title screen - bring switching TWICE into public method pool
	public void settingsMenuFunction(string openClose)
	{
		//shake the cam for effect
		camShake.Shake(0.01f, 0.1f);
		
		//exit selected whichever one it was
		selectedSettings = string.Empty;
		if(openClose == "open")
		{
			//pop sound
			playMiscSoundEffect("pop");
			
			SettingsMenu.SetActive(true);
			TitleTextGO.SetActive(false);
			canTraverseStartMenu = true;
			canTraverseSettingsMenu = true;
			//change color and make user able to traverse settings menu
			ColorBlock SettingsB_ColB = SettingsB.colors;
			// The settings entry was highlighted when it was chosen, so it would still look
			// highlighted on the title later without this.
			SettingsB_ColB.normalColor = NormalB_color;
			SettingsB.colors = SettingsB_ColB;
		}//end openSettings
		else if(openClose == "close")
		{
			SettingsMenu.SetActive(false);
			TitleTextGO.SetActive(true);
			canTraverseStartMenu = true;
			
			//pop sound
			playMiscSoundEffect("pop");
			//reset hihg score text
			if(PlayerPrefs.GetInt("High Score") != 0)
			{
				highScoreText.text = "Top Score: " + PlayerPrefs.GetInt("High Score");
			}
			else
			{
				highScoreText.text = string.Empty;
			}
			
			//change color back so it is not stuck on hover redish
			ColorBlock BackB_ColB = BackB.colors;
			BackB_ColB.normalColor = NormalB_color;
			BackB.colors = BackB_ColB;
		}//end closeSettings
		
		//needed to engage selector leftright again after it was closed from settings
		selectedStartMenu = string.Empty;
		
	}//end settingsmenuFunction
	
	
	//enable resetEverything confirm menu options
	public void resetEverythingButton(string openClose)
	{
		//shake the cam for effect
		camShake.Shake(0.01f, 0.1f);
		//unclick any buttons
		GameObject evs = GameObject.Find("EventSystem");
		evs.GetComponent<EventSystem>().SetSelectedGameObject(null);
		
		
		//open the <are you sure> menu popup
		if(openClose == "open")
		{
			AYS_menu.SetActive(true);
			// Settings traversal stays off for as long as the popup is open. Clearing
			// selectedResetAction makes the first axis press land on "yes".
			canTraverseSettingsMenu = false;
			//change for hover
			ColorBlock ResetB_ColB = ResetB.colors;
			ResetB_ColB.normalColor = HardB_color;
			ResetB.colors = ResetB_ColB;
			//exit bullshit
			selectedSettings = string.Empty;
			//empty string when opening
			selectedResetAction = string.Empty;
			//allow reset travel after open
			canTraverseResetMenu = true;
		}//end open
		//close the <are you sure> menu popup
		else if(openClose == "close")
		{
			AYS_menu.SetActive(false);
			// Closing turns settings traversal back on at once, without waiting for a cooldown.
			canTraverseSettingsMenu = true;
			//exit bullshit
			selectedSettings = string.Empty;
			//if the popop is still open from selecting yes, this will close it
			selectedResetAction = string.Empty;
			//disable resetmenu travel since popup is gone
			canTraverseResetMenu = false;
			//default to "NO" icon after the popup is closed
			ColorBlock ResetB_ColB = ResetB_no.colors;
			ResetB_ColB.normalColor = NormalB_color;
			ResetB_no.colors = ResetB_ColB;
		}//end close
		else
		{
		}
	}//end resetButton
	
	
	//reset everything for real
	public void resetEverything()
	{
		//shake the cam for effect
		camShake.Shake(0.01f, 0.1f);
		//reset all of the things
		PlayerPrefs.SetInt("Player Score", 0);
		// The deleted bead keys read back as empty strings, so checkBeadLocks below sees them as
		// locked. The zeroed high score hides the score text when settings closes.
		PlayerPrefs.SetInt("High Score", 0);
		PlayerPrefs.SetInt("Levels Lasted", 0);
		PlayerPrefs.DeleteKey("ClownBead");
		PlayerPrefs.DeleteKey("KittenBead");
		PlayerPrefs.DeleteKey("MonkeyBead");
		PlayerPrefs.DeleteKey("OwlBead");
		PlayerPrefs.DeleteKey("WizardBead");
		//beadnamecheck
		PlayerPrefs.SetInt("Bombs Detonated", 0);
		PlayerPrefs.SetInt("Sushi Eaten", 0);
		PlayerPrefs.SetInt("Bananas Eaten", 0);
		PlayerPrefs.SetInt("Levels Lasted", 0);
		PlayerPrefs.SetInt("Beads Collected", 0);
		PlayerPrefs.Save();
		//re-read the bead locks so the cleared beads are locked again
		checkBeadLocks();
		//start timer then show settingsmenu again
		StartCoroutine("resetEverythingTimer");
	}//end resetEverythingRIGHT
	
	
	//timer for resettingEverything
	private IEnumerator resetEverythingTimer()
	{
		//shake for effect
		camShake.Shake(0.01f, 0.1f);
		//turn on popup that info that everything was reset
		gameResetPopup.SetActive(true);
		//switch off menus
		AYS_menu.SetActive(false);
		//reset color back to normal
		ColorBlock rbcY = ResetB_yes.colors;
		rbcY.normalColor = NormalB_color;
		ResetB_yes.colors = rbcY;
		//stop any tyraversal
		canTraverseResetMenu = false;
		
		//timer
		yield return new WaitForSeconds(1.25f);
		//exit string
		selectedSettings = string.Empty;
		//turn off popup
		gameResetPopup.SetActive(false);
		//return to reg settings menu
		canTraverseSettingsMenu = true;
	}//end CR
	
	
	//play misc sound effects
	public void playMiscSoundEffect(string which)
	{
		//grab var from game master instead of creating it twice
		if(which == "pop")
		{
			// Only "pop" plays a sound, and other names are ignored. SoundEffect_controller must
			// be set by the time this is called.
			SoundEffect_controller.playSound(SoundEffect_controller.otherSounds.pustule_pop);
		}
		else
		{
		}
	}//end playmiscSFX
	
	
}//end tz_startMenuSystem
