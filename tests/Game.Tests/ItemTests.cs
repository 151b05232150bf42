/*
 * Checks the pickups in Level1 with the Universe off: food, jars and their items, the unlock
 * counts kept in PlayerPrefs, and the sound effects written to the host's log. Each item is placed
 * near the player, and the player is moved onto it before frames are stepped.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Parts;

public class ItemTests
{
	/// <summary>
	/// True when some object named driftText shows exactly this text.
	/// </summary>
	static bool Drift(string text) { return Host.Objects.Any(o => o.name == "driftText" && o.GetComponent<Text>().text == text); }

	[Fact]
	public void Food_heals_player_and_beads_scores_by_its_sprite_and_goes_and_unseen_food_goes_after_three_seconds()
	{
		tz_playerController2D player = Level.Empty();
		GameObject bead = Level.Spawn(Bead, -0.3f, 0);
		Host.Wait(0.5f);
		tz_HeartsController beadHearts = Hearts(bead.GetComponent<tz_followeBeadAI>().myHeartsContainer);
		// The bead drops to one of its three hearts and the player to one of five, so the burger's
		// four hearts fill both displays up to their caps.
		beadHearts.changeHeartCount(-2);
		PlayerHearts.changeHeartCount(-4);
		GameObject food;
		// The start spawner can give something other than food, so this respawns until the sprite
		// is one of its food sprites.
		do food = Staying(Level.Prefab("type 4 start"), 1.5f, 1);
		while (Array.IndexOf(food.GetComponent<tz_itemSpawner>().foodSprites, food.GetComponent<SpriteRenderer>().sprite) < 0);
		food.GetComponent<SpriteRenderer>().sprite = Scenes.Art("burger");
		food.transform.position = player.transform.position;
		Host.Wait(0.03f);
		Assert.Equal(5, Count(PlayerHearts));
		Assert.Equal(3, Count(beadHearts));
		Assert.Equal(190, player.score);
		Assert.True(Level.Logged("sound eat"));
		Assert.True(Drift("+40P") && Drift("+4H"));
		Assert.Equal(Color.black, food.GetComponent<SpriteRenderer>().color);
		Host.Wait(0.1f);
		Assert.False(food);

		// Food 12 units away is out of view; it must outlast 2.5 s and be gone by 3.1 s.
		GameObject unseen = Staying(Level.Prefab("type 4 start"), 12, 1);
		Host.Wait(2.5f);
		Assert.True(unseen);
		Host.Wait(0.6f);
		Assert.False(unseen);
	}

	[Fact]
	public void Jar_changes_its_item_and_bumps_crack_then_break_it_open()
	{
		tz_playerController2D player = Level.Empty();
		GameObject jar = Staying(Level.Prefab("type 6"), 2, 0.2f);
		SpriteRenderer item = jar.transform.GetChild(0).GetComponent<SpriteRenderer>();
		Sprite first = item.sprite;
		Host.Wait(8);
		Assert.NotSame(first, item.sprite);
		// Stops early once the collider is gone; each bump puts the player 0.26 left of the jar,
		// then moves it 1.5 away before the next.
		for (int bump = 0; bump < 3 && jar.GetComponent<BoxCollider2D>() != null; bump++)
		{
			player.transform.position = jar.transform.position - new Vector3(0.26f, 0, 0);
			Host.Wait(0.35f);
			player.transform.position = jar.transform.position - new Vector3(1.5f, 0, 0);
			Host.Wait(0.1f);
		}
		Assert.True(Level.Logged("sound glass_break"));
		Assert.Equal(1, Named("CloudParticle(Clone)"));
		Assert.Null(jar.GetComponent<BoxCollider2D>());
		Assert.Null(jar.GetComponent<SpriteRenderer>().sprite);
	}

	/// <summary>
	/// Calls tryOpenJar every 0.3 s until the jar's collider is removed, then sets the shown item
	/// and moves the player 0.3 left of the jar to take it.
	/// </summary>
	static GameObject OpenJar(string item)
	{
		GameObject jar = Staying(Level.Prefab("type 6"), 1.5f, 0.2f);
		tz_itemJar ai = jar.GetComponent<tz_itemJar>();
		while (jar.GetComponent<BoxCollider2D>() != null)
		{
			ai.tryOpenJar();
			Host.Wait(0.3f);
		}
		jar.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Scenes.Art(item);
		Level.Player.transform.position = jar.transform.position - new Vector3(0.3f, 0, 0);
		Host.Wait(0.1f);
		return jar;
	}

	[Fact]
	public void Open_jar_items_count_towards_unlocking_the_clown_kitten_and_monkey()
	{
		tz_playerController2D player = Level.Empty();
		// Opening one more sushi, banana or bomb item from these counts is expected to unlock the
		// kitten, monkey and clown beads.
		PlayerPrefs.SetInt("Sushi Eaten", 10);
		PlayerPrefs.SetInt("Bananas Eaten", 15);
		PlayerPrefs.SetInt("Bombs Detonated", 5);
		OpenJar("sushi");
		Assert.Equal("unlocked", PlayerPrefs.GetString("KittenBead"));
		Assert.Equal(30, player.score);
		OpenJar("banana");
		Assert.Equal("unlocked", PlayerPrefs.GetString("MonkeyBead"));
		OpenJar("bomb_3");
		Assert.Equal("unlocked", PlayerPrefs.GetString("ClownBead"));
		Assert.Equal(1, Named("Bomb(Clone)"));
	}

	[Fact]
	public void Open_jar_items_make_invincible_revive_dead_beads_and_clear_everything_nearby()
	{
		tz_playerController2D player = Level.Empty();
		GameObject bead = Level.Spawn(Bead, -0.3f, 0);
		Host.Wait(0.2f);
		tz_followeBeadAI ai = bead.GetComponent<tz_followeBeadAI>();
		Hearts(ai.myHeartsContainer).changeHeartCount(-3);
		OpenJar("heart_cat");
		Assert.True(ai.alive);
		Assert.False(ai.die);

		GameObject pustule = Staying(Level.Prefab("type 1"), 2, 1);
		GameObject bulb = Level.Spawn(Bulb, -2, 1);
		OpenJar("fist");
		Assert.False(pustule);
		Assert.False(bulb);

		OpenJar("idol");
		Assert.True(player.invincible);
	}

	[Fact]
	public void Sound_effects_play_each_clip_once_at_its_pitch_and_volume_and_drop_the_source_after_it()
	{
		tz_soundEffects sounds = Level.Empty().playerSoundEffect_controller;
		sounds.playSound(sounds.otherSounds.explosion);
		// The volume logged is the clip's volume times AudioListener.volume, which is 1 after
		// Host.Reset; the pitch may be 0.97 to 1.00.
		Assert.Matches(@"^sound explosion volume 0\.11 pitch 0\.9[7-9]|^sound explosion volume 0\.11 pitch 1\.00", Host.Log[Host.Log.Count - 1]);
		sounds.playSound(sounds.heroSounds.pain);
		// The first 27 characters leave out the pitch.
		Assert.Equal("sound hero_pain volume 0.88", Host.Log[Host.Log.Count - 1].Substring(0, 27));
		sounds.playSound(null);
		Assert.StartsWith("sound test", Host.Log[Host.Log.Count - 1]);
		Assert.NotNull(sounds.GetComponent<AudioSource>());
		Host.Wait(0.6f);
		Assert.Null(sounds.GetComponent<AudioSource>());
	}
}
