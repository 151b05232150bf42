/*
 * Drives the player controller through whole play scenarios: each test loads a level or an empty
 * scene through Level, feeds input and game time through Host, and checks the player, its beads,
 * hearts and score, and the values saved in PlayerPrefs. Frame order matters here. After a spawn
 * or a PlayerPrefs change, a Host.Step gives the scene one frame to react before the asserts read
 * it. PlayerPrefs, Time.timeScale and the main camera are shared, so each test first calls
 * Level.Load or Level.Empty and only then sets anything.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Parts;

public class LevelTests
{
	[Fact]
	public void Level_start_takes_bead_difficulty_volume_and_score_and_the_camera_follows_ahead()
	{
		Level.Load("Level1");
		// Turning off the holder's Universe keeps the level from adding its own objects around the
		// player while the scenario runs.
		GameObject.Find("CamHolder").GetComponent<Universe>().enabled = false;
		// These values are set before the first frame so that the player's start-up reads them:
		// the score of 400 carries over, the three collected beads are reset to 0, and the volume
		// of 0.3 is applied to AudioListener.
		PlayerPrefs.SetInt("Player Score", 400);
		PlayerPrefs.SetInt("Beads Collected", 3);
		PlayerPrefs.SetFloat("Sound Level", 0.3f);
		// A bead picker left over from the menu hands its bead and difficulty to the player:
		// startingBead 2 gives the kitten sprite, and "easy" gives a wallCounterPingNumber of 1,
		// against 7 in Level.Empty and 14 on "hard" in MenuTests.
		tz_beadPicker picker = new GameObject("BeadPicker").AddComponent<tz_beadPicker>();
		picker.startingBead = 2;
		picker.gameDifficulty = "easy";
		Host.Step(1 / 60f);
		tz_playerController2D player = Level.Player;
		Assert.Equal("kitten", player.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(1, player.wallCounterPingNumber);
		Assert.Equal(0.3f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("Beads Collected"));
		Assert.Equal(400, player.score);
		Assert.NotNull(player.playerSoundEffect_controller);
		// The picker is expected to destroy itself once the player has taken its values.
		Assert.Null(GameObject.Find("BeadPicker"));

		// The holder keeps one unit ahead of the way the player faces: +1 while facing right, and
		// -1 once a 0.1 s press to the left has turned the player and 1.5 s has passed.
		Transform holder = GameObject.Find("CamHolder").transform;
		Host.Wait(1.5f);
		Assert.Equal(player.transform.position.x + 1, holder.position.x, 1);
		Host.Axis("Horizontal", -1);
		Host.Wait(0.1f);
		Host.Axis("Horizontal", 0);
		Host.Wait(1.5f);
		Assert.Equal(player.transform.position.x - 1, holder.position.x, 1);
	}

	[Fact]
	public void Poop_trail_is_left_where_none_is_and_goes_off_the_wall_or_out_of_view()
	{
		// Standing still lays exactly one poop particle, and moving right for 0.5 s lays more than
		// four, one at each spot that has none yet.
		tz_playerController2D player = Level.Empty();
		Host.Wait(0.5f);
		Assert.Equal(1, Named("PooParticle(Clone)"));
		Host.Axis("Horizontal", 1);
		Host.Wait(0.5f);
		Host.Axis("Horizontal", 0);
		Assert.True(Named("PooParticle(Clone)") > 4);

		// A particle spawned at (0, 1) is gone after one frame. One at (-1, -0.2) survives that
		// frame and goes only once the player is moved 20 units away.
		GameObject loose = Level.Spawn(player.PooParticle.gameObject, 0, 1);
		Host.Step(1 / 60f);
		Assert.False(loose);
		GameObject left = Level.Spawn(player.PooParticle.gameObject, -1, -0.2f);
		Host.Step(1 / 60f);
		player.transform.position = player.transform.position + new Vector3(20, 0, 0);
		Host.Wait(1);
		Assert.False(left);
		// Three more seconds bring the count back down to a single particle.
		Host.Wait(3);
		Assert.Equal(1, Named("PooParticle(Clone)"));
	}

	[Fact]
	public void Touched_new_walls_are_renamed_old_and_every_seventh_owes_a_popper()
	{
		tz_playerController2D player = Level.Empty();
		// With the default count of 7, every seventh wall touched adds one to poppersToCreate.
		Assert.Equal(7, player.wallCounterPingNumber);
		for (int i = 0; i < 7; i++)
		{
			// Each wall gets the "_new" suffix that Universe gives to what it builds, so that
			// touching it can be seen renaming it to "_old". Each wall is destroyed before the
			// next one spawns, so all seven touches are on separate walls.
			GameObject wall = Level.Spawn(Level.Prefab("type 3"), 0, -0.3f);
			wall.name = "Tract1_new";
			Host.Wait(0.1f);
			Assert.Equal("Tract1_old", wall.name);
			Object.Destroy(wall);
			Host.Wait(0.3f);
		}
		Assert.Equal(7, player.totalWallsTouched);
		Assert.Equal(1, player.poppersToCreate);
	}

	[Fact]
	public void Follower_beads_chain_on_springs_take_the_player_colour_draw_the_bead_line_and_score()
	{
		tz_playerController2D player = Level.Empty();
		// The frame between spawns lets the first bead join before the second appears, so they
		// take Bead1 and Bead2 in that order.
		GameObject first = Level.Spawn(Bead, -0.3f, 0);
		Host.Step(1 / 60f);
		GameObject second = Level.Spawn(Bead, -0.6f, 0.3f);
		Host.Wait(0.6f);
		Assert.Same(first, player.connectedBeads.Bead1);
		Assert.Same(second, player.connectedBeads.Bead2);
		Assert.Equal("FollowerBead2", second.name);
		// Each follower hangs by a SpringJoint2D from the bead before it and is tinted with
		// selectedColor. The LineRenderer draws three points, the player plus two beads. Each bead
		// is worth 150, so two give 300, and the floating text reads +150P.
		Assert.Same(first.GetComponent<Rigidbody2D>(), second.GetComponent<SpringJoint2D>().connectedBody);
		Assert.Equal(player.selectedColor, second.GetComponent<SpriteRenderer>().color);
		Assert.Equal(3, player.GetComponent<LineRenderer>().points.Length);
		Assert.Equal(300, player.score);
		Assert.Equal(2, PlayerPrefs.GetInt("Beads Collected"));
		Assert.Contains(Host.Objects, o => o.name == "driftText" && o.GetComponent<Text>().text == "+150P");

		// After the player is moved two units ahead, the spring keeps the pair within 0.35 of each
		// other and the second bead stays unflipped about y.
		player.transform.position = player.transform.position + new Vector3(2, 0, 0);
		Host.Wait(1);
		Assert.True(Vector3.Distance(first.transform.position, second.transform.position) < 0.35f);
		Assert.Equal(0f, second.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void Score_counts_up_is_saved_unlocks_the_wizard_and_enough_beads_open_the_exit()
	{
		tz_playerController2D player = Level.Empty();
		// The on-screen score counts up over time. 0.1 s after ReceiveScore(100) it does not yet
		// read "Points: 100", but two seconds later it does, and High Score has been saved by
		// then.
		player.ReceiveScore(100);
		Host.Wait(0.1f);
		Text points = GameObject.Find("ScoreText").GetComponent<Text>();
		Assert.NotEqual("Points: 100", points.text);
		Host.Wait(2);
		Assert.Equal("Points: 100", points.text);
		Assert.Equal(100, PlayerPrefs.GetInt("High Score"));
		Assert.Equal("", PlayerPrefs.GetString("WizardBead"));
		// Reaching 15,100 saves Player Score at once and unlocks WizardBead, matching the
		// 15,000-point hint shown for the wizard in MenuTests.
		player.ReceiveScore(15000);
		Assert.Equal(15100, PlayerPrefs.GetInt("Player Score"));
		Assert.Equal("unlocked", PlayerPrefs.GetString("WizardBead"));

		// The exit opens at 12 collected beads and not at 11, and each change needs one frame
		// before it is read.
		PlayerPrefs.SetInt("Beads Collected", 11);
		Host.Step(1 / 60f);
		Assert.False(player.Exits_OPEN);
		PlayerPrefs.SetInt("Beads Collected", 12);
		Host.Step(1 / 60f);
		Assert.True(player.Exits_OPEN);
		// Application.Quit is expected to write PlayerPrefs to the Level.Prefs file, one
		// tab-separated key and value per line.
		Application.Quit();
		Assert.Contains("WizardBead\tunlocked", System.IO.File.ReadAllLines(Level.Prefs));
	}

	[Fact]
	public void Bulbs_and_explosions_take_a_heart_with_flash_shake_and_pain_but_not_from_the_invincible()
	{
		tz_playerController2D player = Level.Empty();
		// A bulb touching the player leaves four hearts, turns the sprite red, shakes the camera
		// off its rest position (0, 0, -10) and logs the pain sound. Within 0.5 s the colour and
		// camera are back.
		Level.Spawn(Bulb, 0.15f, 0);
		Host.Wait(0.05f);
		Assert.Equal(4, Count(PlayerHearts));
		Assert.Equal(Color.red, player.GetComponent<SpriteRenderer>().color);
		Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.localPosition);
		Assert.True(Level.Logged("sound hero_pain"));
		Host.Wait(0.5f);
		Assert.Equal(player.selectedColor, player.GetComponent<SpriteRenderer>().color);
		Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.localPosition);

		// The bomb prefab from the powerups explodes by itself within 5.5 s and takes one more
		// heart.
		Level.Spawn(Level.Player.GetComponent<tz_playerPowerups>().bombPrefab, 0.3f, 0);
		Host.Wait(5.5f);
		Assert.Equal(3, Count(PlayerHearts));

		// While invincible, a bulb on the other side leaves the hearts at three.
		player.toggleInvincibility("on");
		Level.Spawn(Bulb, -0.15f, 0);
		Host.Wait(0.5f);
		Assert.Equal(3, Count(PlayerHearts));
	}

	[Fact]
	public void After_game_over_jump_clears_the_counters_and_loads_the_start_menu()
	{
		// Losing five hearts ends the game and takes control away. A Jump press then loads Start
		// and zeroes the saved score and counters such as Sushi Eaten.
		tz_playerController2D player = Level.Empty();
		PlayerPrefs.SetInt("Sushi Eaten", 3);
		player.ReceiveScore(50);
		PlayerHearts.changeHeartCount(-5);
		Host.Step(1 / 60f);
		Assert.False(player.canControlCharacter);
		Host.Press("Jump");
		Host.Step(1 / 60f);
		Assert.Equal("Start", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Player Score"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sushi Eaten"));
	}

	// holds Switch until time stops, then moves the marker one bead along
	static void MarkFirstBead()
	{
		Host.Hold("Switch", true);
		Host.Wait(0.3f);
		Host.Axis("Horizontal", 1);
		Host.Wait(2 / 60f);
		Host.Axis("Horizontal", 0);
	}

	[Fact]
	public void Switch_stops_time_marks_a_bead_red_when_dead_and_swaps_sprite_hearts_and_power_with_a_live_one()
	{
		tz_playerController2D player = Level.Empty();
		GameObject bead = Level.Spawn(Bead, -0.3f, 0);
		Host.Wait(0.2f);
		// Taking three hearts from the bead leaves it dead, so the marker turns red and releasing
		// Switch keeps the hero sprite.
		bead.GetComponent<SpriteRenderer>().sprite = Scenes.Art("clown");
		tz_followeBeadAI ai = bead.GetComponent<tz_followeBeadAI>();
		Hearts(ai.myHeartsContainer).changeHeartCount(-3);
		Host.Wait(0.1f);

		MarkFirstBead();
		// Holding Switch stops time at timeScale 0, and letting go puts it back to 1.
		Assert.Equal(0f, Time.timeScale);
		GameObject marker = GameObject.Find("playerSelectionDisplay");
		Assert.Equal(new Color32(160, 35, 35, 210), (Color32)marker.GetComponent<SpriteRenderer>().color);
		Host.Hold("Switch", false);
		Host.Wait(0.2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("hero", player.GetComponent<SpriteRenderer>().sprite.name);

		// Once the bead is revived, the marker is white, and the release swaps the sprites and the
		// first heart images. The power follows the clown sprite to "bomb".
		ai.Revive();
		MarkFirstBead();
		Assert.Equal(new Color32(255, 255, 255, 210), (Color32)marker.GetComponent<SpriteRenderer>().color);
		Host.Hold("Switch", false);
		Host.Wait(0.3f);
		Assert.Equal("clown", player.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("hero", bead.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("clown", PlayerHearts.transform.GetChild(0).GetComponent<Image>().sprite.name);
		Assert.Equal("hero", ai.myHeartsContainer.transform.GetChild(0).GetComponent<Image>().sprite.name);
		Assert.Equal("bomb", player.GetComponent<tz_playerPowerups>().currentPowerup);

		// opened again without a move, or moved back onto the hero, the marker swaps with no bead
		Host.Hold("Switch", true);
		Host.Wait(0.3f);
		Host.Hold("Switch", false);
		Host.Wait(0.3f);
		Assert.Equal("clown", player.GetComponent<SpriteRenderer>().sprite.name);
		MarkFirstBead();
		Host.Wait(10 / 60f);
		Host.Axis("Horizontal", -1);
		Host.Wait(2 / 60f);
		Host.Axis("Horizontal", 0);
		Host.Hold("Switch", false);
		Host.Wait(0.3f);
		Assert.Equal("clown", player.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void Invincibility_flashes_for_twenty_seconds_and_kills_touched_pustules_for_five_points()
	{
		tz_playerController2D player = Level.Empty();
		// The sprite flashes off selectedColor and one invincibleParticle shows, and a touched
		// pustule dies for 5 points. The waits add up to 0.6 + 2.2 + 18 = 20.8 s, so the last
		// checks fall after the twenty seconds are over.
		player.toggleInvincibility("on");
		Host.Wait(0.6f);
		Assert.NotEqual(player.selectedColor, player.GetComponent<SpriteRenderer>().color);
		Assert.Equal(1, Named("invincibleParticle"));
		GameObject pustule = Staying(Level.Prefab("type 1"), 0.2f, 0);
		Host.Wait(2.2f);
		Assert.False(pustule);
		Assert.Equal(5, player.score);
		Host.Wait(18);
		Assert.False(player.invincible);
		Assert.Equal(player.selectedColor, player.GetComponent<SpriteRenderer>().color);
		Assert.Equal(0, Named("invincibleParticle"));
	}
}
