/*
 * Runs the splash screen. An opaque overlay fades out, then after a pause any key loads the Start
 * scene; without input the screen fades to black and loads it anyway. canStartGame gates both the
 * key check in Update and the automatic start in fadeIn.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class tz_splashPage : MonoBehaviour {

	public Image screenFade;
	Color unityBlue;
	Color unityBlueClear;

	bool canStartGame;

	public Text continueText;
	Color continueTextColor;
	float colorTime;

	void Start () {
		// The overlay colour and its transparent twin share RGB, so lerping between them changes
		// only alpha.
		unityBlue = new Color32(31, 40, 50, 255);
		unityBlueClear = new Color32(31, 40, 50, 0);
		continueTextColor = new Color32(223, 238, 255, 255);
		screenFade.color = unityBlue;
		// The prompt starts transparent and inactive until canStartGame is set.
		continueText.color = unityBlueClear;
		continueText.gameObject.SetActive(false);
		
		canStartGame = false;
		StartCoroutine(fadeIn());
	}

	void Update () {
		// The flag is cleared before loading so neither Update nor fadeIn starts the load a second
		// time.
		if(Input.anyKey && canStartGame) {
			canStartGame = false;
			startGame();
		}

		if(canStartGame) {
			continueText.gameObject.SetActive(true);
			if(colorTime < 1) {
				// At 0.05 per frame, the prompt reaches full opacity after 20 frames.
				colorTime += 0.05f;
			}
			continueText.color = Color.Lerp(unityBlueClear, continueTextColor, colorTime);
		}
	}
	
	IEnumerator fadeIn() {
		// Four steps about 0.035 seconds apart clear the overlay.
		yield return new WaitForSeconds(0.5f);
		screenFade.color = Color.Lerp(unityBlue, unityBlueClear, 0.1f);
		
		yield return new WaitForSeconds(0.035f);
		screenFade.color = Color.Lerp(unityBlue, unityBlueClear, 0.25f);
		
		yield return new WaitForSeconds(0.035f);
		screenFade.color = Color.Lerp(unityBlue, unityBlueClear, 0.6f);
		
		yield return new WaitForSeconds(0.035f);
		screenFade.color = Color.Lerp(unityBlue, unityBlueClear, 1f);
		
		//wait for button input
		yield return new WaitForSeconds(2);
		canStartGame = true;
		colorTime = 0f;

		// Once input is enabled, the player has six seconds before the overlay goes from
		// transparent to opaque black in seven 0.05-second steps.
		yield return new WaitForSeconds(6);
		
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(unityBlueClear, Color.black, 0f);
		
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(unityBlueClear, Color.black, 0.1f);
		
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(unityBlueClear, Color.black, 0.2f);
		
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(unityBlueClear, Color.black, 0.4f);
		
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(unityBlueClear, Color.black, 0.6f);
		
		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(unityBlueClear, Color.black, 0.8f);

		yield return new WaitForSeconds(0.05f);
		screenFade.color = Color.Lerp(unityBlueClear, Color.black, 1f);
		
		// If no key was pressed during the fade, the game starts on its own.
		if(canStartGame) {
			canStartGame = false;
			startGame();
		}
	}

	void startGame() {
		// Application.LoadLevel loads by scene name, so a scene named "Start" must be in the build
		// settings.
		Application.LoadLevel("Start");
	}
}
