/*
 * Walks the menus with simulated input and checks which panels are active, the hover colours and
 * the PlayerPrefs each step writes. It covers the splash page, the title, bead selection,
 * difficulty, settings, reset, the pause menu and the level exit. Title loads Start with a given
 * high score and unlocked bead. OpenSelection and OpenSettings build on Title by nudging to a
 * button and pressing return, so tests that use them start on a known panel. Moves between buttons
 * go through Nudge and presses through Level.Tap, and a wait after a panel opens gives it time
 * before it is read.
 */
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Keys;

public class MenuTests
{
	/// <summary>
	/// A button's normal colour is what the menus change to mark the hovered button.
	/// </summary>
	static Color ButtonColor(string name) { return GameObject.Find(name).GetComponent<Button>().colors.normalColor; }
	/// <summary>
	/// These are the title buttons' hovered and idle colours; the difficulty buttons use hover
	/// colours of their own.
	/// </summary>
	static readonly Color Hover = new Color32(77, 115, 203, 255), Plain = new Color32(45, 67, 118, 255);

	/// <summary>
	/// unlocked names the PlayerPrefs key that is set to "unlocked". The default "none" sets a key
	/// that no test reads.
	/// </summary>
	static void Title(int highScore, string unlocked = "none")
	{
		Level.Load("Start");
		PlayerPrefs.SetInt("High Score", highScore);
		PlayerPrefs.SetString(unlocked, "unlocked");
		Host.Wait(0.6f);
	}

	/// <summary>
	/// One step down hovers Begin, and return on it opens bead selection.
	/// </summary>
	static void OpenSelection(string unlocked = "none")
	{
		Title(0, unlocked);
		Nudge("Vertical", -1);
		Level.Tap("return");
		Host.Wait(0.8f);
	}

	[Fact]
	public void Splash_page_loads_the_start_menu_on_a_key_after_its_fade_or_by_itself()
	{
		Level.Load("Splash");
		// A key pressed in the first 0.3 s does nothing. After 3 s ContinueText shows, and any
		// input, here the horizontal axis, loads Start. Left alone, Splash loads Start by itself
		// within 9.5 s.
		Host.Wait(0.3f);
		Level.Tap("space");
		Assert.Equal("Splash", Application.loadedLevelName);
		Host.Wait(3);
		Assert.True(Active("ContinueText"));
		Host.Axis("Horizontal", 1);
		Host.Wait(0.05f);
		Assert.Equal("Start", Application.loadedLevelName);

		Level.Load("Splash");
		Host.Wait(9.5f);
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void Title_shows_the_top_score_moves_between_begin_and_settings_and_begins()
	{
		Title(0);
		// With a high score of 0 the TopScore text stays empty.
		Assert.Equal("", Text("TopScore"));
		Title(1200);
		Assert.Equal("Top Score: 1200", Text("TopScore"));
		// With two buttons, either direction swaps the hover: -1 from none lands on Begin, +1
		// moves to Settings, and +1 again returns to Begin, where return opens bead selection with
		// the camera vignette blur at 1.
		Nudge("Vertical", -1);
		Assert.Equal(Hover, ButtonColor("Begin"));
		Nudge("Vertical", 1);
		Assert.Equal(Hover, ButtonColor("Settings"));
		Assert.Equal(Plain, ButtonColor("Begin"));
		Nudge("Vertical", 1);
		Level.Tap("return");
		Host.Wait(0.8f);
		Assert.False(Active("Title"));
		Assert.True(Active("BeadSelection"));
		Assert.Equal(1f, Camera.main.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur);
	}

	[Fact]
	public void Locked_bead_shows_black_with_its_lock_and_hint_cannot_be_picked_and_back_returns_to_the_title()
	{
		OpenSelection();
		// OwlBead is not unlocked here. One step right shows the clown, black, locked and with its
		// hint, and return neither creates a BeadPicker nor opens Difficulty.
		Nudge("Horizontal", 1);
		Assert.Equal("Unlock by finding and using \n 5 Bombs during one game", Text("BeadInfo"));
		Image bead = GameObject.Find("BeadImage").GetComponent<Image>();
		Assert.Equal("clown", bead.sprite.name);
		Assert.Equal(Color.black, bead.color);
		Assert.True(Active("LockImage"));
		Level.Tap("return");
		Assert.Null(GameObject.Find("BeadPicker"));
		Assert.False(Active("Difficulty"));
		Level.Tap("Back");
		Assert.True(Active("Title"));
		Assert.False(Active("BeadSelection"));
	}

	[Fact]
	public void Unlocked_bead_is_picked_and_the_chosen_difficulty_starts_level1_with_it()
	{
		OpenSelection("OwlBead");
		// Two steps left pass the wizard's lock hint and reach the owl, which OwlBead unlocks.
		// Picking it creates a BeadPicker with startingBead 4 and opens Difficulty.
		Nudge("Horizontal", -1);
		Assert.Equal("Unlock by collecting 15,000 \n Points in one game", Text("BeadInfo"));
		Nudge("Horizontal", -1);
		Assert.Equal("Name: Owl \n Power: Beak Chomp", Text("BeadInfo"));
		Assert.False(Active("LockImage"));
		Level.Tap("return");
		Assert.Equal(4, GameObject.Find("BeadPicker").GetComponent<tz_beadPicker>().startingBead);
		Assert.True(Active("Difficulty"));

		// Back from Difficulty destroys the picker and returns to bead selection. Return opens
		// Difficulty again, and moving alone loads no level.
		Nudge("Vertical", -1);
		Level.Tap("Back");
		Assert.Null(GameObject.Find("BeadPicker"));
		Assert.True(Active("BeadSelection"));
		Level.Tap("return");
		Nudge("Vertical", -1);
		Assert.Equal("Start", Application.loadedLevelName);
		// The difficulty buttons hover in their own colours, red for Hard and green for Easy. One
		// step up returns to Hard, and return sets "hard" and loads Level1 within 0.5 s, where the
		// player has the owl sprite and a wallCounterPingNumber of 14 and the picker is gone.
		Nudge("Vertical", -1);
		Nudge("Vertical", -1);
		Assert.Equal(new Color32(203, 77, 77, 255), (Color32)ButtonColor("Hard"));
		Nudge("Vertical", -1);
		Assert.Equal(new Color32(77, 203, 125, 255), (Color32)ButtonColor("Easy"));
		Nudge("Vertical", 1);
		Level.Tap("return");
		Assert.Equal("hard", GameObject.Find("BeadPicker").GetComponent<tz_beadPicker>().gameDifficulty);
		Host.Wait(0.5f);
		Assert.Equal("Level1", Application.loadedLevelName);
		Host.Step(1 / 60f);
		Assert.Equal("owl", Level.Player.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(14, Level.Player.wallCounterPingNumber);
		Assert.Null(GameObject.Find("BeadPicker"));
	}

	/// <summary>
	/// Goes past Begin to Settings, opens it and steps onto the volume slider, with a high score of
	/// 900 and WizardBead unlocked for the tests to check.
	/// </summary>
	static void OpenSettings()
	{
		Title(900, "WizardBead");
		Nudge("Vertical", -1);
		Nudge("Vertical", -1);
		Level.Tap("return");
		Nudge("Vertical", -1);
	}

	[Fact]
	public void Settings_slider_sets_and_saves_the_volume_and_back_shows_the_title_again()
	{
		OpenSettings();
		Assert.True(Active("SettingsMenu"));
		Assert.False(Active("Title"));
		// Ten frames of right input raise the volume to 0.79, which is applied to AudioListener
		// and saved as Sound Level at once.
		Host.Axis("Horizontal", 1);
		Host.Wait(10 / 60f);
		Host.Axis("Horizontal", 0);
		Assert.Equal(0.79f, AudioListener.volume, 3);
		Assert.Equal(0.79f, PlayerPrefs.GetFloat("Sound Level"), 3);
		Level.Tap("Back");
		Assert.False(Active("SettingsMenu"));
		Assert.Equal("Top Score: 900", Text("TopScore"));
		// A move on the title plays a pop whose fourth logged field must lie between 1.06 and
		// 1.27.
		Nudge("Vertical", -1);
		Assert.InRange(float.Parse(Host.Log.Last(l => l.StartsWith("sound pop")).Split(' ')[3], CultureInfo.InvariantCulture), 1.06f, 1.27f);
	}

	[Fact]
	public void Reset_asks_first_then_clears_scores_beads_and_counters_and_shows_its_popup()
	{
		OpenSettings();
		// The reset button asks AreYouSure first. Two steps right and return close it without
		// resetting, so WizardBead stays unlocked.
		Nudge("Vertical", -1);
		Level.Tap("return");
		Assert.True(Active("AreYouSure"));
		Nudge("Horizontal", 1);
		Nudge("Horizontal", 1);
		Level.Tap("return");
		Assert.False(Active("AreYouSure"));
		Assert.Equal("unlocked", PlayerPrefs.GetString("WizardBead"));

		// Opened again, one step right and return confirm: High Score, counters such as Sushi
		// Eaten and the unlocked beads are cleared, and ResetPopup hides itself within 1.3 s.
		Nudge("Vertical", -1);
		Nudge("Vertical", -1);
		Level.Tap("return");
		PlayerPrefs.SetInt("Sushi Eaten", 4);
		Nudge("Horizontal", 1);
		Level.Tap("return");
		Assert.True(Active("ResetPopup"));
		Assert.Equal(0, PlayerPrefs.GetInt("High Score"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sushi Eaten"));
		Assert.Equal("", PlayerPrefs.GetString("WizardBead"));
		Host.Wait(1.3f);
		Assert.False(Active("ResetPopup"));
		// Back on bead selection, the wizard shows its lock hint again.
		Level.Tap("Back");
		Nudge("Vertical", -1);
		Level.Tap("return");
		Host.Wait(0.8f);
		Nudge("Horizontal", -1);
		Assert.Equal("Unlock by collecting 15,000 \n Points in one game", Text("BeadInfo"));
	}

	[Fact]
	public void Pause_stops_time_and_its_menu_unpauses_sets_the_sound_and_quits()
	{
		Level.Empty();
		PlayerPrefs.SetInt("Bananas Eaten", 3);
		// Pause stops time and shows PauseImage, and the first item below resumes.
		Level.Tap("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("PauseImage"));
		Nudge("Vertical", -1);
		Level.Tap("return");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("PauseImage"));

		Level.Tap("Pause");
		// Five steps down reach the settings item, shown by the SettingsText colour. Ten frames of
		// left input then lower the slider to 0.61.
		Nudge("Vertical", -1, 5);
		Assert.Equal(new Color32(74, 110, 195, 255), (Color32)GameObject.Find("SettingsText").GetComponent<Text>().color);
		Level.Tap("return");
		Assert.True(Active("PauseSettings"));
		Nudge("Vertical", -1);
		Host.Axis("Horizontal", -1);
		Host.Wait(10 / 60f);
		Host.Axis("Horizontal", 0);
		Assert.Equal(0.61f, PlayerPrefs.GetFloat("Sound Level"), 3);
		Level.Tap("Back");
		Assert.False(Active("PauseSettings"));

		// One step up from settings and return quit the game and zero the Bananas Eaten counter.
		Nudge("Vertical", 1);
		Level.Tap("return");
		Assert.True(Host.Quit);
		Assert.Equal(0, PlayerPrefs.GetInt("Bananas Eaten"));
	}

	[Fact]
	public void Exit_stays_after_five_beads_pulls_the_player_in_shows_the_results_and_starts_the_next_level()
	{
		tz_playerController2D player = Level.Empty();
		GameObject exit = Level.Prefab("type 8");
		// An exit spawned before five beads are collected is removed within a frame. With five
		// beads it stays and pulls the player in, and the win raises Levels Lasted from 5 to 6
		// ("Level 6"), shows 300 points with the high score alert, unlocks OwlBead and shows the
		// clown unlock. Jump then loads Level1 with wonGame cleared.
		GameObject early = Level.Spawn(exit, 3, 0);
		Host.Step(1 / 60f);
		Assert.False(early);

		PlayerPrefs.SetInt("Beads Collected", 5);
		PlayerPrefs.SetInt("Levels Lasted", 5);
		player.ReceiveScore(300);
		PlayerPrefs.SetString("ClownBead", "unlocked");
		Level.Spawn(exit, 0.4f, 0);
		Host.Wait(6);
		Assert.True(player.wonGame);
		Assert.Equal("unlocked", PlayerPrefs.GetString("OwlBead"));
		Assert.Equal(6, PlayerPrefs.GetInt("Levels Lasted"));
		Assert.Equal("Level 6\nCompleted", Text("LevelText"));
		Assert.Equal("300 points", Text("PointsText"));
		Assert.True(Active("HighScoreAlert"));
		Assert.True(Active("ClownUnlocked"));
		Assert.True(Active("NextLevel"));
		Level.Tap("Jump");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(Level.Player.wonGame);
	}
}
