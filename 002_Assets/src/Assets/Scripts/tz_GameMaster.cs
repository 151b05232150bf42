using UnityEngine;

public class tz_GameMaster : MonoBehaviour {

	//the prefab holding tz_soundEffects - instanced by the player and the start menu
	public GameObject soundEffectsPREFAB;
	//shared particles - [0] is the snow of a frozen pustule
	public GameObject[] particles;
}
