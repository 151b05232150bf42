/*
 * Runs a level exit that opens when the player stands in its trigger and, once the player walks
 * into the open exit, plays the level-complete sequence. The trigger callbacks feed tryExit, which
 * flips canOpenExit and runs the open or close sprite animation under a one-second cooldown.
 * Update reads that flag: while the exit is open and the player is within 1 unit, the sign fades
 * out; within 0.5 the player and beads are pulled in and the camera closes in; within 0.2 they
 * fade dark and the completion panel is built once. Timed coroutines then reveal the panel's
 * parts, and a button press loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class tz_exitObject : MonoBehaviour {
	/// <summary>
	/// Frames of the opening animation; openExitAnim and closeExitAnim index 0 to 3, so at least
	/// four sprites are needed.
	/// </summary>
	public Sprite[] exitSprites;
	private SpriteRenderer exitSpriteR, exitSignR;
	/// <summary>
	/// canOpenExit is true while the exit is closed, so false means open; canGlowSign selects
	/// between the pulsing sign and its fade-out.
	/// </summary>
	private bool canOpenExit, canGlowSign;
	/// <summary>
	/// grabColor holds the sign's colour at the moment the fade starts, so the fade begins from
	/// wherever the pulse was.
	/// </summary>
	private Color signStartColor, signEndColor, grabColor;
	private float fadeOut;
	private bool onCD;
	private GameObject Player;
	private float fadeToBlack;
	public GameObject levelCompletedDisplay;
	private bool canEndDisplay;
	public GameObject winParticle;
	/// <summary>
	/// Instance of levelCompletedDisplay; its children are used by index: 0 title, 1 points, 2
	/// score alert, 3 to 7 unlock slots, 8 next-level button.
	/// </summary>
	private GameObject LCD;
	private float levelTextFade;
	/// <summary>
	/// beadsUnlocked counts newly unlocked beads so each one fills the next free slot on the panel.
	/// </summary>
	private int levelNumber, beadsUnlocked;
	private bool canOneTimeStuff;
	private GameObject nextLVL_button;
	private float travelSpeed = 0.35f;

	void Start () {
		int beadsCollected = PlayerPrefs.GetInt("Beads Collected");
		// With fewer than 5 beads collected the exit is removed; Destroy takes effect at frame
		// end, so the rest of Start still runs.
		if (beadsCollected >= 5) {
		} else {
			Destroy(gameObject);
		}

		int numbOfLevels = PlayerPrefs.GetInt("Levels Lasted");
		// Unlocks the owl bead after 5 or more levels, before the completion checks read that key.
		if (numbOfLevels >= 5 && PlayerPrefs.GetString("OwlBead") != "unlocked") {
			PlayerPrefs.SetString("OwlBead", "unlocked");
		}

		canOneTimeStuff = true;
		canOpenExit = true;
		canGlowSign = true;
		exitSpriteR = transform.GetChild(0).GetComponent<SpriteRenderer>();
		exitSignR = transform.GetChild(1).GetComponent<SpriteRenderer>();
		signStartColor = new Color32(255, 185, 0, 240);
		signEndColor = new Color32(255, 0, 0, 255);
		grabColor = signStartColor;
		fadeOut = 0f;
		onCD = false;
		Player = GameObject.FindWithTag("Player");
		canEndDisplay = true;
		beadsUnlocked = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Input is only read once showNextLevelButton has assigned the button, so presses during
		// the fade-in are ignored.
		if (nextLVL_button) {
			if (Input.GetButtonDown("Pause") || Input.GetButtonDown("Jump") ||
				Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetMouseButtonDown(0)) {
				nextLevelButton();
			}
		}

		if (canGlowSign) {
			// PingPong at 0.75 times game time moves from orange to red and back in about 2.67
			// seconds.
			exitSignR.color = Color.Lerp(signStartColor, signEndColor, Mathf.PingPong(Time.time * 0.75f, 1f));
		} else {
			exitSignR.color = Color.Lerp(grabColor, Color.clear, fadeOut);
			// At 0.1 per frame the sign is fully clear after about 10 frames.
			if (fadeOut < 1f) {
				fadeOut += 0.1f;
			}
		}

		// Only runs while the exit is open, that is after tryExit("open") has cleared canOpenExit.
		if (!canOpenExit) {
			float distFromExit = Vector2.Distance(Player.transform.position, transform.position);
			if (distFromExit < 1f) {
				// Runs once per fade, capturing the current pulse colour before the glow stops.
				if (canGlowSign) {
					canGlowSign = false;
					grabColor = exitSignR.color;
				}
				if (distFromExit < 0.5f) {
					// Halving timeScale also halves Time.deltaTime and stretches every
					// WaitForSeconds below to twice its real length.
					Time.timeScale = 0.5f;
					Player.GetComponent<tz_playerController2D>().wonGame = true;
					Player.GetComponent<tz_playerController2D>().canRenderBeadLine = false;
					Player.GetComponent<tz_playerController2D>().playMiscSoundEffect("levelCompleted");
					Player.GetComponent<tz_playerController2D>().canControlCharacter = false;
					Player.GetComponent<tz_playerController2D>().toggleInvincibility("off");
					Player.GetComponent<tz_playerPowerups>().canUsePowerups = false;
					// Kinematic bodies ignore physics, so the MoveTowards steps below set the
					// position directly each frame.
					Player.GetComponent<Rigidbody2D>().isKinematic = true;
					Vector2 exitPos = transform.position;
					// The player moves at 0.35 units per game second, which is 0.175 per real
					// second at half time scale.
					Player.transform.position = Vector2.MoveTowards(new Vector2(Player.transform.position.x, Player.transform.position.y), exitPos, travelSpeed * Time.deltaTime);
					tz_playerController2D playerScript = Player.GetComponent<tz_playerController2D>();
					Player.transform.GetComponent<LineRenderer>().enabled = false;
					if (playerScript.connectedBeads.Bead1) {
						playerScript.connectedBeads.Bead1.GetComponent<Rigidbody2D>().isKinematic = true;
						// Beads use 2x to 6x the player's speed, with later beads faster, so they
						// catch up with the exit.
						playerScript.connectedBeads.Bead1.transform.position = Vector2.MoveTowards(new Vector2(playerScript.connectedBeads.Bead1.transform.position.x, playerScript.connectedBeads.Bead1.transform.position.y), exitPos, (travelSpeed * 2f) * Time.deltaTime);
						playerScript.connectedBeads.Bead1.GetComponent<tz_followeBeadAI>().bonusDriftText();
					}

					if (playerScript.connectedBeads.Bead2) {
						playerScript.connectedBeads.Bead2.GetComponent<Rigidbody2D>().isKinematic = true;
						playerScript.connectedBeads.Bead2.transform.position = Vector2.MoveTowards(new Vector2(playerScript.connectedBeads.Bead2.transform.position.x, playerScript.connectedBeads.Bead2.transform.position.y), exitPos, (travelSpeed * 3f) * Time.deltaTime);
						playerScript.connectedBeads.Bead2.GetComponent<tz_followeBeadAI>().bonusDriftText();
					}

					if (playerScript.connectedBeads.Bead3) {
						playerScript.connectedBeads.Bead3.GetComponent<Rigidbody2D>().isKinematic = true;
						playerScript.connectedBeads.Bead3.transform.position = Vector2.MoveTowards(new Vector2(playerScript.connectedBeads.Bead3.transform.position.x, playerScript.connectedBeads.Bead3.transform.position.y), exitPos, (travelSpeed * 4f) * Time.deltaTime);
						playerScript.connectedBeads.Bead3.GetComponent<tz_followeBeadAI>().bonusDriftText();
					}

					if (playerScript.connectedBeads.Bead4) {
						playerScript.connectedBeads.Bead4.GetComponent<Rigidbody2D>().isKinematic = true;
						playerScript.connectedBeads.Bead4.transform.position = Vector2.MoveTowards(new Vector2(playerScript.connectedBeads.Bead4.transform.position.x, playerScript.connectedBeads.Bead4.transform.position.y), exitPos, (travelSpeed * 5f) * Time.deltaTime);
						playerScript.connectedBeads.Bead4.GetComponent<tz_followeBeadAI>().bonusDriftText();
					}

					if (playerScript.connectedBeads.Bead5) {
						playerScript.connectedBeads.Bead5.GetComponent<Rigidbody2D>().isKinematic = true;
						playerScript.connectedBeads.Bead5.transform.position = Vector2.MoveTowards(new Vector2(playerScript.connectedBeads.Bead5.transform.position.x, playerScript.connectedBeads.Bead5.transform.position.y), exitPos, (travelSpeed * 6f) * Time.deltaTime);
						playerScript.connectedBeads.Bead5.GetComponent<tz_followeBeadAI>().bonusDriftText();
					}
					
					// Guard so the confetti spawns only once, not on every frame of the sequence.
					if (canOneTimeStuff) {
						canOneTimeStuff = false;
						confetti();
					}

					// Runs every frame of the sequence, keeping the score text hidden.
					GameObject.Find("ScoreText").GetComponent<Text>().color = Color.clear;

					if (distFromExit < 0.2f) {
						SpriteRenderer playerSpriteR = Player.GetComponent<SpriteRenderer>();
						Color playerColor = playerSpriteR.color;
						// Color32 alpha 20 is about 0.08, so sprites fade toward a nearly
						// transparent black.
						Color blackColor = new Color32(0,0,0,20);
						// Each frame lerps from the already-faded colour, so the darkening
						// compounds on top of the growing fadeToBlack.
						playerSpriteR.color = Color.Lerp(playerColor, blackColor, fadeToBlack);
						// fadeToBlack starts at the field default 0; at 0.008 per frame it first
						// exceeds 0.5 on about the 63rd frame within 0.2 units, which builds the
						// panel below.
						if (fadeToBlack < 1f) {
							fadeToBlack += 0.008f;
						}

						if (playerScript.connectedBeads.Bead1) {
							SpriteRenderer bead1SpriteR = playerScript.connectedBeads.Bead1.GetComponent<SpriteRenderer>();
							Color bead1Color = bead1SpriteR.color;
							bead1SpriteR.color = Color.Lerp(bead1Color, blackColor, fadeToBlack);
						}

						if (playerScript.connectedBeads.Bead2) {
							SpriteRenderer bead2SpriteR = playerScript.connectedBeads.Bead2.GetComponent<SpriteRenderer>();
							Color bead2Color = bead2SpriteR.color;
							bead2SpriteR.color = Color.Lerp(bead2Color, blackColor, fadeToBlack);
						}

						if (playerScript.connectedBeads.Bead3) {
							SpriteRenderer bead3SpriteR = playerScript.connectedBeads.Bead3.GetComponent<SpriteRenderer>();
							Color bead3Color = bead3SpriteR.color;
							bead3SpriteR.color = Color.Lerp(bead3Color, blackColor, fadeToBlack);
						}
						
						if (playerScript.connectedBeads.Bead4) {
							SpriteRenderer bead4SpriteR = playerScript.connectedBeads.Bead4.GetComponent<SpriteRenderer>();
							Color bead4Color = bead4SpriteR.color;
							bead4SpriteR.color = Color.Lerp(bead4Color, blackColor, fadeToBlack);
						}

						if (playerScript.connectedBeads.Bead5) {
							SpriteRenderer bead5SpriteR = playerScript.connectedBeads.Bead5.GetComponent<SpriteRenderer>();
							Color bead5Color = bead5SpriteR.color;
							bead5SpriteR.color = Color.Lerp(bead5Color, blackColor, fadeToBlack);
						}

						// canEndDisplay makes the panel, the level count increment and all alerts
						// happen exactly once.
						if (fadeToBlack > 0.5f && canEndDisplay) {
							canEndDisplay = false;
							// Started by name, like the other coroutines in this class, so
							// StopCoroutine with the same string can stop it.
							StartCoroutine("showNextLevelButton");

							LCD = Instantiate(levelCompletedDisplay, transform.position, transform.rotation) as GameObject;
							LCD.transform.SetParent(GameObject.FindWithTag("HeartsCanvas").transform);
							RectTransform LCDtransform = LCD.GetComponent<RectTransform>();
							LCDtransform.anchoredPosition = new Vector3(0,0);

							// The incremented count is what the title line reads back a few lines
							// below.
							int levelsLasted = PlayerPrefs.GetInt("Levels Lasted") + 1;
							PlayerPrefs.SetInt("Levels Lasted", levelsLasted);

							Text LCDLT = LCD.transform.GetChild(1).transform.gameObject.GetComponent<Text>();
							int playerOldScore = PlayerPrefs.GetInt("Player Score");
							LCDLT.text = "" + playerOldScore + " points";
							StartCoroutine("waitAndShowPoints");
							// Compares against the high score stored on the player at level start,
							// so the alert shows only when this run beats it.
							if (playerOldScore > Player.GetComponent<tz_playerController2D>().highScore_AtStart) {
								StartCoroutine("waitAndShow_ScoreAlert");
							}
							tz_playerController2D playerScript2 = Player.GetComponent<tz_playerController2D>();
							// A bead counts as new only if its key is now "unlocked" but it was
							// not unlocked when the level began; the clown needs no text change
							// because it can only ever be first.
							if (PlayerPrefs.GetString("ClownBead") == "unlocked" && !playerScript2.beadUnlocked_atStart[0]) {
								beadsUnlocked += 1;
								StartCoroutine(unlockedBead_Alert("clown"));
							}

							if (PlayerPrefs.GetString("KittenBead") == "unlocked" && !playerScript2.beadUnlocked_atStart[1]) {
								beadsUnlocked += 1;
								// The alert name chooses a panel slot, not the bead: the nth new
								// bead writes its name into child 2+n and reveals it through the
								// name for that slot. For example, with only kitten new,
								// beadsUnlocked is 1, so child 3 reads Kitten and the "clown"
								// alert shows it.
								if (beadsUnlocked == 1) {
									LCD.transform.GetChild(3).transform.gameObject.GetComponent<Text>().text = "Kitten is now unlocked!";
									StartCoroutine(unlockedBead_Alert("clown"));
								} else if (beadsUnlocked == 2) {
									StartCoroutine(unlockedBead_Alert("cat"));
								}
							}

							if (PlayerPrefs.GetString("MonkeyBead") == "unlocked" && !playerScript2.beadUnlocked_atStart[2]) {
								beadsUnlocked += 1;
								if (beadsUnlocked == 1) {
									LCD.transform.GetChild(3).transform.gameObject.GetComponent<Text>().text = "Monkey is now unlocked!";
									StartCoroutine(unlockedBead_Alert("clown"));
								} else if (beadsUnlocked == 2) {
									LCD.transform.GetChild(4).transform.gameObject.GetComponent<Text>().text = "Monkey is now unlocked!";
									StartCoroutine(unlockedBead_Alert("cat"));
								} else if (beadsUnlocked == 3) {
									StartCoroutine(unlockedBead_Alert("monkey"));
								}
							}

							if (PlayerPrefs.GetString("OwlBead") == "unlocked" && !playerScript2.beadUnlocked_atStart[3]) {
								beadsUnlocked += 1;
								if (beadsUnlocked == 1) {
									LCD.transform.GetChild(3).transform.gameObject.GetComponent<Text>().text = "Owl is now unlocked!";
									StartCoroutine(unlockedBead_Alert("clown"));
								} else if (beadsUnlocked == 2) {
									LCD.transform.GetChild(4).transform.gameObject.GetComponent<Text>().text = "Owl is now unlocked!";
									StartCoroutine(unlockedBead_Alert("cat"));
								} else if (beadsUnlocked == 3) {
									LCD.transform.GetChild(5).transform.gameObject.GetComponent<Text>().text = "Owl is now unlocked!";
									StartCoroutine(unlockedBead_Alert("monkey"));
								} else if (beadsUnlocked == 4) {
									StartCoroutine(unlockedBead_Alert("owl"));
								}
							}

							if (PlayerPrefs.GetString("WizardBead") == "unlocked" && !playerScript2.beadUnlocked_atStart[4]) {
								beadsUnlocked += 1;
								if (beadsUnlocked == 1) {
									LCD.transform.GetChild(3).transform.gameObject.GetComponent<Text>().text = "Wizard is now unlocked!";
									StartCoroutine(unlockedBead_Alert("clown"));
								} else if (beadsUnlocked == 2) {
									LCD.transform.GetChild(4).transform.gameObject.GetComponent<Text>().text = "Wizard is now unlocked!";
									StartCoroutine(unlockedBead_Alert("cat"));
								} else if (beadsUnlocked == 3) {
									LCD.transform.GetChild(5).transform.gameObject.GetComponent<Text>().text = "Wizard is now unlocked!";
									StartCoroutine(unlockedBead_Alert("monkey"));
								} else if (beadsUnlocked == 4) {
									LCD.transform.GetChild(6).transform.gameObject.GetComponent<Text>().text = "Wizard is now unlocked!";
									StartCoroutine(unlockedBead_Alert("owl"));
								} else if (beadsUnlocked == 5) {
									StartCoroutine(unlockedBead_Alert("wizard"));
								}
							}
						}
						
						// Runs every frame after the panel exists, fading the title in over about
						// 20 frames at 0.05 each.
						if (LCD) {
							Text LCDT = LCD.transform.GetChild(0).GetComponent<Text>();
							LCDT.color = Color.Lerp(Color.clear, Color.black, levelTextFade);
							if (levelTextFade < 1f) {
								levelTextFade += 0.05f;
							}

							int numbOfLevels = PlayerPrefs.GetInt("Levels Lasted");
							LCDT.text = "Level " + numbOfLevels + "\nCompleted";
						}
					}

					Camera mainCam = Camera.main.gameObject.GetComponent<Camera>();
					// Zooms in by 0.004 per frame until the size is no longer above 1.1.
					if (mainCam.orthographicSize > 1.1f) {
						mainCam.orthographicSize -= 0.004f;
					}

					VignetteAndChromaticAberration vigSet = Camera.main.gameObject.GetComponent<VignetteAndChromaticAberration>();
					// Enabled every frame; intensity then rises by 0.0002 per frame until it
					// reaches 0.4.
					Camera.main.gameObject.GetComponent<VignetteAndChromaticAberration>().enabled = true;
					if (vigSet.intensity < 0.4f) {
						vigSet.intensity += 0.0002f;
					}
				}
			}
		}
	}

	/// <summary>
	/// Each step waits 0.15 game seconds before swapping to the next frame, for 0.6 seconds in all.
	/// </summary>
	IEnumerator openExitAnim() {
		yield return new WaitForSeconds(0.15f);
		exitSpriteR.sprite = exitSprites[0];
		yield return new WaitForSeconds(0.15f);
		exitSpriteR.sprite = exitSprites[1];
		yield return new WaitForSeconds(0.15f);
		exitSpriteR.sprite = exitSprites[2];
		yield return new WaitForSeconds(0.15f);
		exitSpriteR.sprite = exitSprites[3];
	}

	IEnumerator closeExitAnim() {
		yield return new WaitForSeconds(0.15f);
		exitSpriteR.sprite = exitSprites[3];
		yield return new WaitForSeconds(0.15f);
		exitSpriteR.sprite = exitSprites[2];
		yield return new WaitForSeconds(0.15f);
		exitSpriteR.sprite = exitSprites[1];
		yield return new WaitForSeconds(0.15f);
		exitSpriteR.sprite = exitSprites[0];
		// Restarts the sign pulse only if it had faded, resetting fadeOut so the next fade begins
		// from zero.
		if (!canGlowSign) {
			fadeOut = 0f;
			canGlowSign = true;
		}
	}

	/// <summary>
	/// While onCD is set, tryExit ignores both open and close requests for one second.
	/// </summary>
	IEnumerator cooldown() {
		onCD = true;
		yield return new WaitForSeconds(1f);
		onCD = false;
	}

	IEnumerator waitAndShowPoints() {
		yield return new WaitForSeconds(0.5f);
		GameObject LCDp = LCD.transform.GetChild(1).transform.gameObject;
		LCDp.SetActive(true);
	}

	IEnumerator waitAndShow_ScoreAlert() {
		yield return new WaitForSeconds(0.75f);
		GameObject LCDs = LCD.transform.GetChild(2).transform.gameObject;
		LCDs.SetActive(true);
	}

	/// <summary>
	/// Each name reveals a fixed panel child from 3 to 7 after 0.85 game seconds, later than the
	/// points (0.5) and the score alert (0.75).
	/// </summary>
	IEnumerator unlockedBead_Alert(string type) {
		yield return new WaitForSeconds(0.85f);
		if (type == "clown") {
			LCD.transform.GetChild(3).transform.gameObject.SetActive(true);
		}
		if (type == "cat") {
			LCD.transform.GetChild(4).transform.gameObject.SetActive(true);
		}
		if (type == "monkey") {
			LCD.transform.GetChild(5).transform.gameObject.SetActive(true);
		}
		if (type == "owl") {
			LCD.transform.GetChild(6).transform.gameObject.SetActive(true);
		}
		if (type == "wizard") {
			LCD.transform.GetChild(7).transform.gameObject.SetActive(true);
		}
	}

	IEnumerator showNextLevelButton() {
		yield return new WaitForSeconds(1.55f);
		// Activates child 8 after 1.55 game seconds, then stores it so Update begins listening for
		// input.
		LCD.transform.GetChild(8).transform.gameObject.SetActive(true);
		nextLVL_button = LCD.transform.GetChild(8).transform.gameObject;
		nextLVL_button.SetActive(true);
	}

	void confetti() {
		GameObject temp = Instantiate(winParticle, transform.position, transform.rotation) as GameObject;
		// The particle object is destroyed after 16 seconds.
		Destroy(temp, 16f);
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Objects with these tags are destroyed on contact, both on entry and while they stay
		// inside.
		if (other.transform.tag == "Pustule" || other.transform.tag == "Items") {
			Destroy(other.gameObject);
		}
		if (other.transform.tag == "Player") {
			tryExit("open");
		}
	}


	void OnTriggerStay2D(Collider2D other) {
		if (other.transform.tag == "Pustule" || other.transform.tag == "Items") {
			Destroy(other.gameObject);
		}
		if (other.transform.tag == "Player") {
			// Repeating the open request each physics step reopens the exit once the cooldown ends
			// if the player is still inside.
			tryExit("open");
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.transform.tag == "Player") {
			// A close request that arrives during the cooldown is dropped like any other.
			tryExit("close");
		}
	}

	void tryExit(string openClose) {
		if (openClose == "open") {
			// Opens only from the closed state; closeExitAnim is stopped first so the two
			// animations never run together.
			if (canOpenExit && !onCD) {
				canOpenExit = false;
				StopCoroutine("closeExitAnim");
				StartCoroutine("openExitAnim");
				StartCoroutine("cooldown");
			}
		} else if (openClose == "close") {
			// Mirrors the open branch: only closes an open exit, stopping the opening animation
			// first.
			if (!canOpenExit && !onCD) {
				canOpenExit = true;
				StopCoroutine("openExitAnim");
				StartCoroutine("closeExitAnim");
				StartCoroutine("cooldown");
			}
		}
	}

	void nextLevelButton() {
		if (nextLVL_button) {
			// Loads the scene named "Level1" through the older Application.LoadLevel call.
			Application.LoadLevel("Level1");
		}
	}
}
