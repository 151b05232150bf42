/*
 * Plays one-off sound effects with pitch and volume set per clip. Clips are grouped by character
 * in serializable classes filled in the Inspector, and playSound identifies a clip by comparing it
 * against those slots. Each call adds its own AudioSource, so sounds overlap freely, and removes
 * that source once the clip has finished at the chosen pitch.
 */
using UnityEngine;

public class tz_soundEffects : MonoBehaviour {

	[System.Serializable] public class HEROSOUNDS {
		public AudioClip attack;
		public AudioClip success;
		public AudioClip pain;
		public AudioClip death;
	}
	public HEROSOUNDS heroSounds;
	
	[System.Serializable] public class CLOWNSOUNDS {
		public AudioClip attack;
		public AudioClip success;
		public AudioClip pain;
		public AudioClip death;
	}
	public CLOWNSOUNDS clownSounds;

	[System.Serializable] public class CATSOUNDS {
		public AudioClip attack;
		public AudioClip success;
		public AudioClip pain;
		public AudioClip death;
	}
	public CATSOUNDS catSounds;
	
	[System.Serializable] public class MONKEYSOUNDS {
		public AudioClip attack;
		public AudioClip success;
		public AudioClip pain;
		public AudioClip death;
	}
	public MONKEYSOUNDS monkeySounds;

	[System.Serializable] public class WIZARDSOUNDS {
		public AudioClip attack;
		public AudioClip success;
		public AudioClip pain;
		public AudioClip death;
	}
	public WIZARDSOUNDS wizardSounds;

	[System.Serializable] public class OWLSOUNDS {
		public AudioClip attack;
		public AudioClip success;
		public AudioClip pain;
		public AudioClip death;
	}
	public OWLSOUNDS owlSounds;

	[System.Serializable] public class OTHERSOUNDS {
		public AudioClip enemy_death;
		public AudioClip pustule_pop;
		public AudioClip gameOver;
		public AudioClip LevelCompleted;
		public AudioClip explosion;
		public AudioClip coins;
		public AudioClip eat;

		public AudioClip glassDing;
		public AudioClip glassBreak;

		public AudioClip test;
	} 
	public OTHERSOUNDS otherSounds;

	public AudioClip selectedSound;
	private float clipLength;

	public void playSound(AudioClip theSound) {
		float volume = 0.7f;

		// A new source per call lets each playback keep its own pitch.
		AudioSource thisAudSource = gameObject.AddComponent<AudioSource>();
		// A pitch of 0.93 to 1 and a volume of 0.7 apply to any clip that no branch matches.
		thisAudSource.pitch = Random.Range(0.93f, 1f);

		// Clips are matched by reference in chain order, so a clip assigned to two slots takes the
		// settings of the earlier branch.
		if(theSound == otherSounds.pustule_pop) {
			thisAudSource.pitch = Random.Range(0.5f, 2f);
			volume = Random.Range(0.5f, 0.75f);
		} else if(theSound == otherSounds.enemy_death) {
			thisAudSource.pitch = Random.Range(0.7f, 1f);
		} else if(theSound == otherSounds.coins) {
			thisAudSource.pitch = Random.Range(0.8f, 1f);
		} else if(theSound == otherSounds.explosion) {
			thisAudSource.pitch = Random.Range(0.97f, 1f);
			volume = 0.15f;
		} else if(theSound == otherSounds.eat) {
			thisAudSource.pitch = Random.Range(0.97f, 1.1f);
			volume = 0.95f;
		} else if(theSound == otherSounds.gameOver) {
			volume = 0.02f;
		} else if(theSound == otherSounds.LevelCompleted) {
			volume = 0.02f;
		} else if(theSound == otherSounds.glassDing) {
			thisAudSource.pitch = Random.Range(0.97f, 1.2f);
			volume = 0.2f;
		} else if(theSound == otherSounds.glassBreak) {
			thisAudSource.pitch = Random.Range(0.97f, 1.1f);
			volume = 0.3f;
		} else if(theSound == heroSounds.attack) {
			volume = 0.25f;
		} else if(theSound == heroSounds.success) {
			volume = 0.3f;
		} else if(theSound == heroSounds.pain) {
			volume = 0.4f;

		} else if(theSound == monkeySounds.success) {
			volume = 0.3f;
		} else if(theSound == catSounds.attack) {
			thisAudSource.pitch = Random.Range(1.2f, 1.3f);
		} else if(theSound == catSounds.success) {
			thisAudSource.pitch = Random.Range(1.2f, 1.31f);
			volume = 0.35f;
		} else if(theSound == catSounds.death) {
			thisAudSource.pitch = Random.Range(1.0f, 1.1f);
			volume = 0.55f;
		} else if(theSound == owlSounds.attack) {
			thisAudSource.pitch = Random.Range(0.93f, 1f);
			volume = 0.45f;
		} else if(theSound == owlSounds.success) {
			thisAudSource.pitch = Random.Range(1.8f, 2f);
			volume = 0.35f;
		} else if(theSound == owlSounds.pain) {
			thisAudSource.pitch = Random.Range(0.93f, 1f);
			volume = 0.45f;
		} else if(theSound == wizardSounds.attack) {
			thisAudSource.pitch = Random.Range(1.0f, 1.3f);
			volume = 0.45f;
		} else if(theSound == wizardSounds.success) {
			thisAudSource.pitch = Random.Range(1.2f, 1.5f);
			volume = 0.5f;
		} else if(theSound == wizardSounds.pain) {
			thisAudSource.pitch = Random.Range(0.89f, 1.1f);
			volume = 0.65f;
		} 

		// Every clip except these five gets 0.85 added; e.g. the default 0.7 becomes 1.55 and
		// pustule_pop's 0.5 to 0.75 becomes 1.35 to 1.6, while explosion stays at 0.15.
		if(theSound != otherSounds.explosion && theSound != otherSounds.gameOver && theSound != otherSounds.LevelCompleted && theSound != otherSounds.glassBreak && theSound != otherSounds.glassDing) {
			volume = volume + 0.85f;
		}

		// A null argument plays the test clip instead.
		if(theSound == null) {
			selectedSound = otherSounds.test;
		} else {
			selectedSound = theSound;
		}

		thisAudSource.PlayOneShot(selectedSound, volume);
		// Pitch scales playback speed, so the duration is length divided by pitch; a 2-second clip
		// at pitch 0.5 lasts 4 seconds.
		clipLength = selectedSound.length / thisAudSource.pitch;
		// Cleared so that selectedSound only holds a clip during the call.
		selectedSound = null;

		Destroy(thisAudSource, clipLength);
	}
}
