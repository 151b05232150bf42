/*
 * Holds a hero clip group and a current track as Inspector fields; Start and Update do nothing.
 */
using UnityEngine;

public class tz_soundtrackMaster : MonoBehaviour {

	[System.Serializable] public class HEROSOUNDS {
		public AudioClip attack;
		public AudioClip success;
		public AudioClip pain;
		public AudioClip death;
	}
	public HEROSOUNDS heroSounds;

	public AudioClip currentTrack;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
