/*
 * Drives the creature scripts in Level1 with its Universe switched off, placing each creature by
 * hand relative to the player and stepping frames at 1/60 s. The tests check spawning odds,
 * growth, sprites, colours, logged sounds, deaths and clean-up. Every load deletes the PlayerPrefs
 * file and reseeds Random with 7, so the odds behind the counts give the same numbers on each run.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

public class CreatureTests
{
	/// <summary>
	/// Spawns the copies 10 or more units right of the player, one unit apart. It steps one frame
	/// so each copy runs its Start, then counts the clones left by the prefab's name plus (Clone).
	/// Declaring this method hides Parts.Staying inside the class, so the tests call that one by
	/// its full name.
	/// </summary>
	static int Staying(string type, int tries)
	{
		GameObject prefab = Level.Prefab(type);
		for (int i = 0; i < tries; i++) Level.Spawn(prefab, 10 + i, 3);
		Host.Step(1 / 60f);
		return Host.Objects.Count(o => o.name == prefab.name + "(Clone)");
	}

	[Fact]
	public void Three_in_ten_pustules_skull_pustules_and_spike_walls_vanish_at_start()
	{
		Level.Empty();
		// The range 60 to 80 out of 100 allows three in ten to vanish without needing exactly 70.
		Assert.InRange(Staying("type 1", 100), 60, 80);
		Assert.InRange(Staying("type 2", 100), 60, 80);
		// Named counts objects named exactly SpikeWall, not the spawned clones, whose names end in
		// (Clone).
		GameObject wall = Level.Prefab("type 3").GetComponent<tz_TractSpawner>().tractPrefabs[2];
		for (int i = 0; i < 100; i++) Level.Spawn(wall, 10 + i, 3);
		Host.Step(1 / 60f);
		Assert.InRange(Named("SpikeWall"), 60, 80);
	}

	[Fact]
	public void Pustule_in_view_swells_and_squishes_out_a_bulb_and_bursts_after_three_hurts()
	{
		Level.Empty();
		tz_pustule pustule = Parts.Staying(Level.Prefab("type 1"), 1.5f, 1).GetComponent<tz_pustule>();
		SpriteRenderer look = pustule.transform.GetChild(0).GetComponent<SpriteRenderer>();
		string[] seen = new string[600];
		// Stops on the first frame a bulb clone exists, within ten seconds; unfilled slots stay
		// null.
		for (int i = 0; i < 600 && Named("Bulb(Clone)") == 0; i++) { Host.Step(1 / 60f); seen[i] = look.sprite.name; }
		Assert.Contains("pustule_4", seen);
		Assert.Equal(1, Named("Bulb(Clone)"));
		Assert.True(Level.Logged("sound pop"));

		pustule.freezePustule();
		Assert.Equal(new Color32(0, 118, 255, 218), (Color32)look.color);
		Assert.Equal(3, pustule.transform.childCount);
		pustule.burnPustule();
		// Burning a frozen pustule must not leave a second snow particle as an extra last child.
		Assert.False(pustule.transform.GetChild(pustule.transform.childCount - 1).name == "SnowParticle(Clone)" && pustule.transform.childCount > 3);
		Host.Wait(8);
		Assert.False(pustule.frozen || pustule.burned);
		Assert.Equal(Color.white, look.color);
		pustule.shockPustule();
		Assert.True(pustule.shocked);
		Host.Wait(0.1f);
		Assert.True(pustule);
		Host.Wait(2);
		Assert.False(pustule);
	}

	[Fact]
	public void Bulbs_grow_in_die_after_their_time_or_out_of_view_and_digest_skulls()
	{
		Level.Empty();
		GameObject bulb = Level.Spawn(Bulb, 1, 1.5f);
		Host.Step(1 / 60f);
		// The bulb is expected to reach twice its first-frame scale within 0.15 s, to three
		// decimals.
		float grown = bulb.transform.localScale.x * 2;
		Host.Wait(0.15f);
		Assert.Equal(grown, bulb.transform.localScale.x, 3);
		bulb.GetComponent<tz_bulbObjectAI>().lifeTimerSet(0);
		Host.Wait(2);
		Assert.Equal("Untagged", bulb.tag);
		Host.Wait(2.6f);
		Assert.False(bulb);

		GameObject leaving = Level.Spawn(Bulb, 1, 1.5f);
		Host.Wait(0.2f);
		// Moving 30 units right takes the bulb out of the camera's view, and it is expected to
		// lose its tag as when its time runs out.
		leaving.transform.position = leaving.transform.position + new Vector3(30, 0, 0);
		Host.Wait(0.1f);
		Assert.Equal("Untagged", leaving.tag);

		tz_skullAI skull = Level.Spawn(Level.Prefab("type 5").GetComponent<tz_popperAI>().skullPrefab, 1, 0.2f).GetComponent<tz_skullAI>();
		Host.Wait(0.3f);
		Color before = skull.transform.GetChild(0).GetComponent<SpriteRenderer>().color;
		Level.Spawn(Bulb, 0, 0).transform.position = skull.transform.position + new Vector3(0, 0.3f, 0);
		Host.Wait(0.5f);
		Assert.NotEqual(before, skull.transform.GetChild(0).GetComponent<SpriteRenderer>().color);
		Assert.True(skull.Digested);
		Host.Wait(4);
		Assert.False(skull);
	}

	[Fact]
	public void Skull_pustule_throws_up_skulls_that_go_unseen_after_three_seconds_and_free_their_place()
	{
		Level.Empty();
		GameObject pustule = Parts.Staying(Level.Prefab("type 2"), 1.5f, 1);
		tz_skullAI skull = Host.Objects.First(o => o.name == "Skull(Clone)" || o.name == "Food(Clone)").GetComponent<tz_skullAI>();
		Host.Wait(20);
		Assert.InRange(Named("Food(Clone)"), 0, 3);
		Assert.True(Named("Skull(Clone)") > 0);

		// This skull is tied to the pustule and out of view, so it must survive 2.9 s and be gone
		// by 3.1 s.
		tz_skullAI unseen = Level.Spawn(Level.Prefab("type 5").GetComponent<tz_popperAI>().skullPrefab, 20, 1).GetComponent<tz_skullAI>();
		unseen.setParentPustule(pustule);
		Host.Wait(2.9f);
		Assert.True(unseen);
		Host.Wait(0.2f);
		Assert.False(unseen);

		tz_skullAI burning = Level.Spawn(Level.Prefab("type 5").GetComponent<tz_popperAI>().skullPrefab, 1, 1).GetComponent<tz_skullAI>();
		Host.Step(1 / 60f);
		burning.tryBurnSkull();
		Host.Wait(0.35f);
		Assert.False(burning);
	}

	[Fact]
	public void Enemy_cell_waits_in_the_ground_rises_and_chases_the_player_is_hurt_by_slashes_and_dies()
	{
		tz_playerController2D player = Level.Empty();
		player.GetComponent<SpriteRenderer>().sprite = Scenes.Art("kitten");
		// With Levels Lasted at 25 the cell removes itself on its first frame; at 0 it stays.
		PlayerPrefs.SetInt("Levels Lasted", 25);
		GameObject late = Level.Spawn(Level.Prefab("type 7"), 3, 0);
		Host.Step(1 / 60f);
		Assert.False(late);
		PlayerPrefs.SetInt("Levels Lasted", 0);
		GameObject enemy = Parts.Staying(Level.Prefab("type 7"), 2.5f, 0.2f);
		// A cell waiting in the ground is hidden with a trigger collider; once the player is 1.2
		// units to its left, it rises within 0.1 s and gives off one skull particle.
		Assert.False(enemy.GetComponent<SpriteRenderer>().enabled);
		Assert.True(enemy.GetComponent<CircleCollider2D>().isTrigger);
		player.transform.position = enemy.transform.position - new Vector3(1.2f, 0, 0);
		Host.Wait(0.1f);
		Assert.True(enemy.GetComponent<SpriteRenderer>().enabled);
		Assert.False(enemy.GetComponent<CircleCollider2D>().isTrigger);
		Assert.Equal(1, Named("SkullParticle(Clone)"));
		float far = Vector3.Distance(enemy.transform.position, player.transform.position);
		Host.Wait(1);
		Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < far);

		// Each slash holds Action for 0.1 s from 0.4 units away and tints the cell red; two
		// slashes kill it.
		for (int slash = 0; slash < 2; slash++)
		{
			enemy.transform.position = player.transform.position + new Vector3(0.4f, 0, 0);
			Host.Axis("Action", 1);
			Host.Wait(0.1f);
			Assert.Equal(Color.red, enemy.transform.GetChild(0).GetComponent<SpriteRenderer>().color);
			Host.Axis("Action", 0);
			Host.Wait(0.6f);
		}
		Assert.True(Level.Logged("sound enemy_death"));
		Assert.Equal("Untagged", enemy.tag);
		Host.Wait(8);
		Assert.False(enemy);

		GameObject left = Parts.Staying(Level.Prefab("type 7"), 1, 0.2f);
		Host.Wait(0.1f);
		player.transform.position = player.transform.position + new Vector3(9, 0, 0);
		Host.Wait(0.1f);
		Assert.False(left);
	}

	[Fact]
	public void Spike_walls_grow_green_spikes_that_hurt_and_some_move_down_and_up_and_go_with_their_wall()
	{
		tz_playerController2D player = Level.Empty();
		GameObject piece = Level.Prefab("type 3").GetComponent<tz_TractSpawner>().tractPrefabs[2];
		GameObject wall = null;
		tz_SpikeWall spikes = null;
		// Respawns the piece, destroying the last one first, until a spike wall right of the
		// player has three or more children and can move.
		while (spikes == null || spikes.transform.childCount < 3 || !spikes.canMaybeMove)
		{
			if (wall) Object.Destroy(wall);
			wall = Level.Spawn(piece, 1.5f, 0.5f);
			Host.Step(1 / 60f);
			spikes = Object.FindObjectsOfType(typeof(tz_SpikeWall)).Cast<tz_SpikeWall>().FirstOrDefault(s => s.transform.position.x > player.transform.position.x);
		}
		Transform spike = spikes.transform.GetChild(1);
		Assert.Equal("Bulb", spike.tag);
		Assert.Equal(Color.green, spike.GetComponent<SpriteRenderer>().color);
		float top = spikes.transform.position.y;
		float[] heights = new float[240];
		// Over four seconds the wall must sink more than 0.4 and, after its lowest point, come
		// back within 0.05 of its start.
		for (int i = 0; i < 240; i++) { Host.Step(1 / 60f); heights[i] = spikes.transform.position.y; }
		Assert.True(heights.Min() < top - 0.4f);
		Assert.True(heights.Skip(System.Array.IndexOf(heights, heights.Min())).Max() > top - 0.05f);

		player.transform.position = spike.position + new Vector3(0, 0.25f, 0);
		Host.Wait(0.1f);
		// Touching the spike costs one of the player's five hearts.
		Assert.Equal(4, Count(PlayerHearts));
		Object.Destroy(wall);
		Host.Wait(0.1f);
		Assert.False(spikes);
	}
}
