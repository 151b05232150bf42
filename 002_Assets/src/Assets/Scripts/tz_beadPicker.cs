using UnityEngine;

/// <summary>
/// Plain data holder whose only behaviour is surviving scene loads.
/// </summary>
public class tz_beadPicker : MonoBehaviour {

	//the bead picked in the start menu (0 hero, 1 clown, 2 kitten, 3 monkey, 4 owl, 5 wizard)
	public int startingBead;
	//easy, normal or hard
	public string gameDifficulty;

	void Awake () {
		//carried from the start menu into Level1, where the player reads it and destroys it
		DontDestroyOnLoad(gameObject);
	}
}
