/*
 * Exercises each bead's power. Bead sets the player's sprite, which decides the power, and each
 * test then holds Action and checks what appears, what it does to nearby pustules, bulbs or
 * skulls, and that it goes away again. Alive counts only active objects with a given name, so
 * inactive ones do not count.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Parts;

public class PowerTests
{
	static tz_playerController2D Bead(string sprite)
	{
		tz_playerController2D player = Level.Empty();
		player.GetComponent<SpriteRenderer>().sprite = Scenes.Art(sprite);
		Host.Wait(0.2f);
		return player;
	}

	/// <summary>
	/// The skull is taken from the popper prefab's skullPrefab field.
	/// </summary>
	static GameObject Skull { get { return Level.Prefab("type 5").GetComponent<tz_popperAI>().skullPrefab; } }
	static int Alive(string name) { return Host.Objects.Count(o => o.name == name && o.activeInHierarchy); }

	[Fact]
	public void Hero_grabs_freezes_and_throws_a_skull_that_freezes_a_pustule_and_thaws_after_six_seconds()
	{
		tz_playerController2D player = Bead("hero");
		// With Action held before the skull appears, the hero catches it: it is parented to the
		// player, frozen, tinted (0, 200, 255, 218) and given a snow particle as its second child.
		// Releasing Action throws it and freezes a pustule in its path, and within 6.5 s it has
		// thawed or is gone.
		Host.Axis("Action", 1);
		Host.Step(1 / 60f);
		tz_skullAI skull = Level.Spawn(Skull, 0.25f, 0.05f).GetComponent<tz_skullAI>();
		Host.Wait(0.1f);
		Assert.Same(player.transform, skull.transform.parent);
		Assert.True(skull.frozen);
		Assert.Equal(new Color32(0, 200, 255, 218), (Color32)skull.transform.GetChild(0).GetComponent<SpriteRenderer>().color);
		Assert.Equal("SnowParticle(Clone)", skull.transform.GetChild(1).name);
		tz_pustule pustule = Staying(Level.Prefab("type 1"), 0.7f, 0.05f).GetComponent<tz_pustule>();
		Host.Axis("Action", 0);
		Host.Wait(0.2f);
		Assert.Null(skull.transform.parent);
		Assert.True(pustule.frozen);
		Assert.True(Level.Logged("sound hero_attack"));
		Host.Wait(6.5f);
		Assert.True(!skull || !skull.frozen);
	}

	[Fact]
	public void Hero_throws_a_grabbed_pustule_which_dies_for_five_points()
	{
		tz_playerController2D player = Bead("hero");
		// A grabbed pustule is renamed DeadP and held without moving the player. Once thrown it
		// pays 5 points and is destroyed within six seconds.
		GameObject pustule = Staying(Level.Prefab("type 1"), 0.25f, 0.05f);
		float x = player.transform.position.x;
		Host.Axis("Action", 1);
		Host.Wait(0.1f);
		Assert.Equal("DeadP", pustule.name);
		Assert.Equal(x, player.transform.position.x, 2);
		Assert.Same(player.transform, pustule.transform.parent);
		Host.Axis("Action", 0);
		Host.Wait(0.2f);
		Assert.Equal(5, player.score);
		Host.Wait(6);
		Assert.False(pustule);
	}

	[Fact]
	public void Clown_drops_ticking_bombs_two_at_most_that_explode_with_sound_particle_and_shake()
	{
		Bead("clown");
		// Holding Action for 2 s still leaves just two bombs alive. The loop steps frames until
		// the first bomb is tagged Explosion, and one more frame brings the sound, the particles
		// and the camera shake.
		Host.Axis("Action", 1);
		Host.Wait(0.1f);
		GameObject bomb = GameObject.Find("Bomb(Clone)");
		Assert.True(Level.Logged("sound clown_attack"));
		Host.Wait(2);
		Assert.Equal(2, Alive("Bomb(Clone)"));
		Host.Axis("Action", 0);
		while (bomb.tag != "Explosion") Host.Step(1 / 60f);
		Host.Step(1 / 60f);
		Assert.True(Level.Logged("sound explosion"));
		Assert.True(Alive("ExplosionParticle(Clone)") > 0);
		Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.localPosition);
		Host.Wait(0.4f);
		Assert.False(bomb);
	}

	[Fact]
	public void Clown_bomb_explodes_at_once_on_a_spike()
	{
		Bead("clown");
		// The tract spawner's third wall prefab is spawned frame by frame until a Spike1 exists. A
		// bomb dropped just left of and above that spike must explode before Time.time reaches 2.
		GameObject wall = Level.Prefab("type 3").GetComponent<tz_TractSpawner>().tractPrefabs[2];
		GameObject spike = null;
		while (spike == null)
		{
			Level.Spawn(wall, 2, 0.5f);
			Host.Step(1 / 60f);
			spike = GameObject.Find("Spike1");
		}
		Level.Player.transform.position = spike.transform.position + new Vector3(-0.18f, 0.35f, 0);
		Host.Axis("Action", 1);
		Host.Step(1 / 60f);
		Host.Axis("Action", 0);
		GameObject bomb = GameObject.Find("Bomb(Clone)");
		while (bomb.tag != "Explosion" && Time.time < 2) Host.Step(1 / 60f);
		Assert.Equal("Explosion", bomb.tag);
	}

	[Fact]
	public void Kitten_slash_cuts_pustules_kills_bulbs_and_hurts_enemies()
	{
		tz_playerController2D player = Bead("kitten");
		tz_pustule pustule = Staying(Level.Prefab("type 1"), 0.3f, 0.05f).GetComponent<tz_pustule>();
		GameObject bulb = Level.Spawn(Parts.Bulb, 0.25f, -0.05f);
		Host.Wait(0.2f);
		Host.Axis("Action", 1);
		// 0.06 s into the slash its sprite is slash_2, the pustule is cut and the bulb is
		// untagged, and by 0.3 s the slash is hidden again.
		Host.Wait(0.06f);
		GameObject slash = GameObject.Find("CatSlash");
		Assert.Equal("slash_2", slash.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(pustule.cut);
		Assert.Equal("Untagged", bulb.tag);
		Host.Wait(0.3f);
		Assert.False(slash.activeSelf);
		Assert.True(Level.Logged("sound kitten_attack"));
	}

	[Fact]
	public void Monkey_throws_three_poops_that_infect_pustules_then_shrink_and_vanish()
	{
		Bead("monkey");
		tz_pustule pustule = Staying(Level.Prefab("type 1"), 0.45f, 0.05f).GetComponent<tz_pustule>();
		// The monkey throws three poopy objects that infect the pustule within 0.3 s and are gone
		// 3 s later.
		Host.Axis("Action", 1);
		Host.Wait(0.1f);
		Assert.Equal(3, Alive("poopy"));
		Host.Wait(0.2f);
		Assert.True(pustule.infected);
		Host.Wait(3);
		Assert.Equal(0, Alive("poopy"));
	}

	[Fact]
	public void Owl_spreads_flapping_wings_that_squawk_lift_it_in_the_air_and_blow_skulls_away()
	{
		tz_playerController2D player = Bead("owl");
		// The owl jumps first so that its two wings open in the air. After release the body rises
		// at 3, and the skull is pushed more than 0.2 away.
		Level.Tap("Jump");
		Host.Wait(0.2f);
		Host.Axis("Action", 1);
		Host.Wait(0.1f);
		Assert.Equal(2, Alive("Wing"));
		Assert.True(Level.Logged("sound owl_attack"));
		GameObject skull = Level.Spawn(Skull, 0.3f, 0.1f);
		float before = skull.transform.position.x;
		Host.Axis("Action", 0);
		Host.Wait(0.05f);
		Assert.Equal(3f, player.GetComponent<Rigidbody2D>().velocity.y, 1);
		Host.Wait(0.3f);
		Assert.Equal(0, Alive("Wing"));
		Assert.True(skull.transform.position.x > before + 0.2f);
	}

	[Fact]
	public void Wizard_casts_eight_magic_bolts_with_a_blast_that_shock_pustules_and_kill_bulbs()
	{
		Bead("wizard");
		tz_pustule pustule = Staying(Level.Prefab("type 1"), 0.35f, 0.05f).GetComponent<tz_pustule>();
		GameObject bulb = Level.Spawn(Parts.Bulb, -0.3f, 0.05f);
		Host.Wait(0.2f);
		// The wizard casts eight magicBoom bolts and one MagicExplosion at once. They shock the
		// pustule and kill the bulb, and all are gone within 2 s.
		Host.Axis("Action", 1);
		Host.Wait(0.05f);
		Assert.Equal(8, Alive("magicBoom"));
		Assert.Equal(1, Alive("MagicExplosion(Clone)"));
		Assert.True(Level.Logged("sound wizard_attack"));
		Host.Wait(0.2f);
		Assert.True(pustule.shocked);
		Assert.Equal("Untagged", bulb.tag);
		Host.Wait(2);
		Assert.Equal(0, Alive("magicBoom"));
	}
}
