/*
 * Runs an in-game pause overlay driven by keyboard and axis input and by UI callbacks. Pressing
 * Pause sets paused, and Update then keeps the half-dark fade and menu shown, stops time and frees
 * the cursor each frame until Unpause reverses all of it. Selection is kept as strings:
 * selectedButton for the main list and selectedSettings for the sound/back panel. The traverse
 * methods move them, and hoverText and exithoverText draw them. While the settings panel is active
 * the main-menu block of Update is skipped, and settingsMenuFunction hands control between the two
 * menus.
 */
using UnityEngine;
using UnityEngine.UI;

public class tz_PauseMenu : MonoBehaviour {	

	public Image screenFade;
	public Image pauseImage;
	public bool paused = false;
	/// <summary>
	/// Fade color from before pausing, captured on the first paused frame and put back by Unpause.
	/// </summary>
	Color screenFadeColorSave;
	/// <summary>
	/// Holds "none", "unpause", "settings" or "quit"; the confirm keys in Update act on it, so with
	/// "none" no main-menu action fires.
	/// </summary>
	string selectedButton = "none";

	//Main Menu Variables
	Color unPauseGrey;
	Color menuBlue;

	Color NormalB_color;
	Color NormalB_colorHover;

	bool canTraverseMenu;
	/// <summary>
	/// Frame counter for the repeat delay between main-menu moves; see traverseMenuDown.
	/// </summary>
	float traversePower;
	float moveDirection;

	Text UnpauseB;
	Text SettingB;
	Text QuitB;

	//Settings Menu Variables
	string selectedSettings = string.Empty;
	public GameObject SettingsMenu;

	bool canTraverseSettingsMenu;
	float S_traversePower;
	float moveDirectionV;
	float moveDirection2;

	tz_playerController2D playerC;

	Button BackB;
	Image SoundSliderBG;
	Slider soundSlider;
	bool soundSliderTouched = false;

	void Start () {
		unPauseGrey = new Color32(58, 56, 56, 255);
		menuBlue = new Color32(74, 110, 195, 255);

		NormalB_color = new Color32(45, 67, 118, 255);
		NormalB_colorHover = new Color32(77, 115, 203, 255);

		pauseImage.gameObject.SetActive(false);

		// Each label is the first child of pauseImage's children 1 to 3, so that hierarchy order
		// must stay fixed.
		UnpauseB = pauseImage.gameObject.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>();
		SettingB = pauseImage.gameObject.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>();
		QuitB = pauseImage.gameObject.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>();

		// Needs an object tagged Player carrying tz_playerController2D; every menu move plays its
		// "pop" sound through it.
		playerC = GameObject.FindWithTag("Player").GetComponent<tz_playerController2D>();

		// The settings references are looked up only when the loaded level is named Level1;
		// elsewhere BackB, SoundSliderBG and soundSlider stay unset.
		if (Application.loadedLevelName == "Level1") {
			BackB = SettingsMenu.transform.GetChild(4).GetComponent<Button>();
			SoundSliderBG = SettingsMenu.transform.GetChild(2).GetComponent<Image>();

			soundSlider = SettingsMenu.transform.GetChild(2).transform.GetChild(0).GetComponent<Slider>();
			soundSliderTouched = false;

			SettingsMenu.SetActive(false);
		}
	}

	void Update () {
		if (paused && !SettingsMenu.activeSelf) {
			// Saved only while the fade is still hidden, that is on the first paused frame; saving
			// on later frames would capture the half-black color and Unpause could not restore the
			// original.
			if (!screenFade.gameObject.activeSelf) { screenFadeColorSave = screenFade.color; }
			// Halfway from black to clear gives black at alpha 0.5.
			screenFade.color = Color.Lerp(Color.black, Color.clear, 0.5f);
			screenFade.gameObject.SetActive(true);

			pauseImage.gameObject.SetActive(true);
			// Reapplied every paused frame; Update itself still runs at timeScale 0, which is why
			// menu input keeps working.
			Time.timeScale = 0;

			// Positive vertical input walks the up cycle, negative the down cycle; with no input
			// nothing changes and the repeat counter keeps its value.
			moveDirection = Input.GetAxisRaw("Vertical");
			if (moveDirection > 0) { traverseMenuUp();
			} else if (moveDirection < 0) { traverseMenuDown();
			} else {}

			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}

		//Main Menu Inputs
		if (Input.GetButtonDown("Pause") && !paused) {
			paused = true;
			canTraverseMenu = true;
		}
		// Pause closes the menu only while "unpause" is highlighted; otherwise a Pause press does
		// nothing while paused.
		if (Input.GetButtonDown("Pause") && paused && selectedButton == "unpause" || 
			Input.GetKeyDown(KeyCode.Space) && paused && selectedButton == "unpause" ||
			Input.GetKeyDown(KeyCode.Return) && paused && selectedButton == "unpause" || 
			Input.GetKeyDown(KeyCode.KeypadEnter) && paused && selectedButton == "unpause") 
		{
			paused = false;
			canTraverseMenu = false;
			Unpause();
		}
		// Space, Return or keypad Enter open settings, and clearing canTraverseMenu stops the main
		// list from moving meanwhile.
		if (Input.GetKeyDown(KeyCode.Space) && paused && selectedButton == "settings" || 
			Input.GetKeyDown(KeyCode.Return) && paused && selectedButton == "settings" || 
			Input.GetKeyDown(KeyCode.KeypadEnter) && paused && selectedButton == "settings") 
		{
			settingsMenuFunction("open");
			canTraverseMenu = false;
		}
		// Quit accepts only Return or keypad Enter, not Space or Pause.
		if (Input.GetKeyDown(KeyCode.Return) && paused && selectedButton == "quit" || 
			Input.GetKeyDown(KeyCode.KeypadEnter) && paused && selectedButton == "quit") 
		{
			paused = false;
			canTraverseMenu = false;
			QuitGame();
		}

		//Settings Menu Inputs
		if (SettingsMenu.activeSelf) {
			//Traverse Up and Down - Sound and Back
			moveDirectionV = Input.GetAxisRaw("Vertical");
			// Both directions call the same toggle, since the panel holds only two items.
			if (moveDirectionV > 0) { traverseSettingsMenu();
			} else if (moveDirectionV < 0) { traverseSettingsMenu();
			} else { }

			if (Input.GetButtonDown("Back")) {
				settingsMenuFunction("close");
			}

			if (selectedSettings == "back") {
				if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Space)) {
					settingsMenuFunction("close");
				}
			}

			// While sound is selected, holding left or right moves the slider by 0.009 each frame
			// and writes its normalized value to the listener volume and to PlayerPrefs "Sound
			// Level". Clearing canTraverseSettingsMenu means a vertical press just after adjusting
			// only advances the repeat counter.
			if (selectedSettings == "sound") {
				moveDirection2 = Input.GetAxisRaw("Horizontal");
				if (moveDirection2 > 0) { //right
					canTraverseSettingsMenu = false;
					soundSlider.value += 0.009f;
					AudioListener.volume = soundSlider.normalizedValue;
					PlayerPrefs.SetFloat("Sound Level", soundSlider.normalizedValue);
					PlayerPrefs.Save();

					if (!soundSliderTouched) { soundSliderTouched = true; }
				} else if (moveDirection2 < 0) { //left
					canTraverseSettingsMenu = false;
					soundSlider.value -= 0.009f;
					AudioListener.volume = soundSlider.normalizedValue;
					PlayerPrefs.SetFloat("Sound Level", soundSlider.normalizedValue);
					PlayerPrefs.Save();

					if (!soundSliderTouched) { soundSliderTouched = true; }
				} else {}
			}
		}
	}

	//Settings Menu Functions
	public void settingsMenuFunction(string openClose) {
		// Both selections are reset first, so the key that opened the panel does not also hit the
		// back check further down the same Update, and main-menu confirms find "none".
		selectedButton = "none";
		selectedSettings = string.Empty;

		//Stops UI selection outline
		GameObject EventSystem = GameObject.Find("EventSystem");
		EventSystem.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(null);

		if (openClose == "open") {
			playerC.playMiscSoundEffect("pop");

			SettingsMenu.SetActive(true);
			canTraverseSettingsMenu = true;

			//Turns off all hoverText on Serttings Menu open
			exithoverText("unpause");
			exithoverText("settings");
			exithoverText("quit");
		} else if (openClose == "close") {
			SettingsMenu.SetActive(false);
			playerC.playMiscSoundEffect("pop");

			// The main list can move again; selectedButton stays "none" until the player moves.
			canTraverseMenu = true;
			//Turns off all hoverText on Serttings Menu close
			exithoverText("back");
			exithoverText("sound");
		}
	}
	//Settings Menu Traversal up and down on button press
	void traverseSettingsMenu() {
		// From empty the first press picks sound, then each press toggles between sound and back.
		if (canTraverseSettingsMenu) {
			canTraverseSettingsMenu = false;
			playerC.playMiscSoundEffect("pop");

			if (selectedSettings == string.Empty) { 
				hoverText("sound");
				selectedSettings = "sound"; //sound to back
			} else if (selectedSettings == "sound") { 
				hoverText("back");
				selectedSettings = "back";
			} else if (selectedSettings == "back") { 
				hoverText("sound");
				selectedSettings = "sound";
			}
		}
		//Makes sure only one press of button happens, and there is a wait inbetween button press
		if (!canTraverseSettingsMenu) {
			// After a move the counter rises 0.25 per call and re-enables movement at exactly 1
			// (quarter steps are exact in floating point), so holding a direction moves once every
			// four frames.
			S_traversePower += 0.25f;
			if (S_traversePower == 1) {
				canTraverseSettingsMenu = true;
				S_traversePower = 0;
			}
		}
	}

	//Main Menu functions
	void traverseMenuDown() {
		// Down cycle: none→unpause→settings→quit→unpause.
		if (canTraverseMenu) {
			canTraverseMenu = false;
			playerC.playMiscSoundEffect("pop");

			if (selectedButton == "none") { 
				hoverText("unpause");
				// hoverText ends by calling exithoverText on the other buttons, which resets
				// selectedButton to "none"; this assignment after it is what leaves the selection
				// set, so it must come second.
				selectedButton = "unpause"; //unpause to settings
			} else if (selectedButton == "unpause") { 
				hoverText("settings");
				selectedButton = "settings";
			} else if (selectedButton == "settings") { 
				hoverText("quit");
				selectedButton = "quit";
			} else if (selectedButton == "quit") { 
				hoverText("unpause");
				selectedButton = "unpause";
			}
		}

		if (!canTraverseMenu) {
			traversePower += 0.25f;
			if (traversePower == 1) {
				canTraverseMenu = true;
				traversePower = 0;
			}
		}
	}
	/// <summary>
	/// Up cycle: none and unpause both go to quit, then quit→settings→unpause.
	/// </summary>
	void traverseMenuUp() {
		if (canTraverseMenu) {
			canTraverseMenu = false;
			playerC.playMiscSoundEffect("pop");

			if (selectedButton == "none") { 
				hoverText("quit");
				selectedButton = "quit";
			} else if (selectedButton == "unpause") { 
				hoverText("quit");
				selectedButton = "quit";
			} else if (selectedButton == "settings") { 
				hoverText("unpause");
				selectedButton = "unpause";
			} else if (selectedButton == "quit") { 
				hoverText("settings");
				selectedButton = "settings";
			}
		}

		if (!canTraverseMenu) {
			traversePower += 0.25f;
			if (traversePower == 1) {
				canTraverseMenu = true;
				traversePower = 0;
			}
		}
	}

	//Main Menu Regular Button Functions
	public void hoverText(string buttonName) {
		// Main-menu names turn one label blue and grey the other two; settings names highlight one
		// item and reset the other without touching selectedButton.
		if (buttonName == "unpause") {
			UnpauseB.color = menuBlue;
			selectedButton = "unpause";

			exithoverText("settings");
			exithoverText("quit");
		}if (buttonName == "settings") {
			SettingB.color = menuBlue;
			selectedButton = "settings";

			exithoverText("unpause");
			exithoverText("quit");
		} if (buttonName == "quit") {
			QuitB.color = menuBlue;
			selectedButton = "quit";

			exithoverText("unpause");
			exithoverText("settings");
		}

		if (buttonName == "sound") { 
			SoundSliderBG.color = NormalB_colorHover; 
			exithoverText("back"); 
		} else if (buttonName == "back") {
			ColorBlock colorBlock = BackB.colors;
			colorBlock.normalColor = NormalB_colorHover;
			BackB.colors = colorBlock;

			exithoverText("sound"); 
		}
	}
	/// <summary>
	/// Restores the idle color; for main items it also sets selectedButton to "none", which
	/// hoverText's callers overwrite afterwards.
	/// </summary>
	public void exithoverText(string buttonName) {
		if (buttonName == "unpause") {
			UnpauseB.color = unPauseGrey;
			selectedButton = "none";

		} if (buttonName == "settings") {
			SettingB.color = unPauseGrey;
			selectedButton = "none";

		} if (buttonName == "quit") {
			QuitB.color = unPauseGrey;
			selectedButton = "none";
		} 

		if (buttonName == "sound") { 
			SoundSliderBG.color = NormalB_color; 
		} else if (buttonName == "back") {
			ColorBlock colorBlock = BackB.colors;
			colorBlock.normalColor = NormalB_color;
			BackB.colors = colorBlock;
		}
	}
	/// <summary>
	/// Confirms a named item directly, recording it in selectedButton before acting.
	/// </summary>
	public void enterButton(string buttonName) {
		selectedButton = buttonName;
		if (selectedButton == "unpause") { paused = false; Unpause(); }
		if (selectedButton == "settings") { }
		if (selectedButton == "quit") { QuitGame(); }
	}

	/// <summary>
	/// Clears highlights, hides the overlay, restores the saved fade color, resumes time, then
	/// hides and locks the cursor. Callers clear paused first so Update does not reapply the pause
	/// next frame.
	/// </summary>
	void Unpause() {
		exithoverText("unpause");
		exithoverText("settings");
		exithoverText("quit");

		screenFade.gameObject.SetActive(false);
		pauseImage.gameObject.SetActive(false);

		screenFade.color = screenFadeColorSave;
		Time.timeScale = 1;
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
		playerC.playMiscSoundEffect("pop");
	}
	public void QuitGame() { 
		// Resets six saved counters to 0 and saves them before Application.Quit.
		PlayerPrefs.SetInt("Player Score", 0);
		PlayerPrefs.SetInt("Bombs Detonated", 0);
		PlayerPrefs.SetInt("Sushi Eaten", 0);
		PlayerPrefs.SetInt("Bananas Eaten", 0);
		PlayerPrefs.SetInt("Levels Lasted", 0);
		PlayerPrefs.SetInt("Beads Collected", 0);
		PlayerPrefs.Save();
		Application.Quit(); 
	}
}
