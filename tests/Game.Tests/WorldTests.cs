/*
 * Tests the Universe grid builder and its helpers by moving the holder and comparing the x
 * positions of what has been built. NewUniverse sets up a seeded row of three cells with two
 * object types, and Built finds the objects Universe made by their "_new" suffix. Other tests
 * cover the Level1 chance changes over time, chances that follow an axis, the Controls drift and
 * the tract spawner.
 */
using System.Collections.Generic;
using static Parts;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WorldTests
{
	static List<GameObject> Built() { return Host.Objects.Where(o => o.name.EndsWith("_new")).ToList(); }

	static Universe NewUniverse(Transform wall, Transform pustule)
	{
		// Clearing the host and seeding Random with 1 makes every run pick the same types. The two
		// chances of 0.5 add up to 1, the most that is allowed.
		Host.Reset(null);
		Random.InitState(1);
		Universe universe = new GameObject("Holder").AddComponent<Universe>();
		universe.objectTypes = new[] {
			new ObjectType { name = "wall", transform = wall, chance = 0.5f },
			new ObjectType { name = "pustule", transform = pustule, chance = 0.5f } };
		// The grid has three cells along x and one along y and z, so each move of the holder adds
		// or drops a column.
		universe.gridSize = new Vector3(3, 1, 1);
		universe.endlessAlongY = universe.endlessAlongZ = false;
		return universe;
	}

	[Fact]
	public void Universe_builds_its_grid_then_the_new_column_as_its_holder_moves()
	{
		Universe universe = NewUniverse(null, null);
		universe.objectTypes[0].transform = Host.Prefab(new GameObject("Tract1")).transform;
		universe.objectTypes[1].transform = Host.Prefab(new GameObject("Pustule")).transform;
		Host.Step(1 / 60f);
		// Cells are 5 apart and centred on the holder: at x 0 the row is -5, 0, 5, and after a
		// move to 5 what is built is 0, 5, 10.
		Assert.Equal(new float[] { -5, 0, 5 }, Built().Select(o => o.transform.position.x).OrderBy(x => x));
		Assert.All(Built(), o => Assert.Contains(o.name, new[] { "Tract1_new", "Pustule_new" }));

		universe.transform.position = new Vector3(5, 0, 0);
		Host.Step(1 / 60f);
		Assert.Equal(new float[] { 0, 5, 10 }, Built().Select(o => o.transform.position.x).OrderBy(x => x));

		// a new column out of bounds stays empty, so moving back keeps what is still in the grid
		universe.useMaxX = true;
		universe.maxX = 10;
		universe.transform.position = new Vector3(10, 0, 0);
		Host.Step(1 / 60f);
		universe.transform.position = new Vector3(5, 0, 0);
		Host.Step(1 / 60f);
		Assert.Equal(new float[] { 0, 5, 10 }, Built().Select(o => o.transform.position.x).OrderBy(x => x));
	}

	[Fact]
	public void Universe_with_a_type_missing_its_object_or_chances_over_one_reports_it_and_builds_nothing()
	{
		// A type with no transform, or chances that add up to 2.5, logs its message and builds
		// nothing.
		NewUniverse(Host.Prefab(new GameObject("Tract1")).transform, null);
		Host.Step(1 / 60f);
		Assert.Contains("Be sure to assign your object types.", Host.Log);
		Assert.Empty(Built());

		Transform wall = Host.Prefab(new GameObject("Tract1")).transform;
		NewUniverse(wall, wall).objectTypes[0].chance = 2;
		Host.Step(1 / 60f);
		Assert.Contains("Sum of the spawn chances should be <= 1 to work properly", Host.Log);
		Assert.Empty(Built());
	}

	[Fact]
	public void Level1_sets_the_chances_of_type_3_and_type_4_start_after_two_seconds_and_chances_can_follow_an_axis()
	{
		Level.Load("Level1");
		Universe level = GameObject.Find("CamHolder").GetComponent<Universe>();
		Host.Wait(1.9f);
		// Before two seconds "type 4 start" has a chance of 0.1. After that it drops to 0 and
		// "type 3" rises to 0.3.
		Assert.Equal(0.1f, level.GetObjectType("type 4 start").chance);
		Host.Wait(0.2f);
		Assert.Equal(0.3f, level.GetObjectType("type 3").chance);
		Assert.Equal(0f, level.GetObjectType("type 4 start").chance);

		Universe universe = NewUniverse(level.objectTypes[0].transform, level.objectTypes[1].transform);
		// Chances follow the holder's x between lower 0 and upper 10. At 2.5 the upper type gets
		// 0.25, a quarter of the way, and the lower type the remaining 0.75; at 12, past upper,
		// the upper type is held at 1.
		ChangeChanceAlongAxis change = universe.gameObject.AddComponent<ChangeChanceAlongAxis>();
		change.lower = 0;
		change.upper = 10;
		change.lowerType = "wall";
		change.upperType = "pustule";
		universe.transform.position = new Vector3(2.5f, 0, 0);
		Host.Step(1 / 60f);
		Assert.Equal(0.25f, universe.GetObjectType("pustule").chance, 3);
		Assert.Equal(0.75f, universe.GetObjectType("wall").chance, 3);
		universe.transform.position = new Vector3(12, 0, 0);
		Host.Step(1 / 60f);
		Assert.Equal(1f, universe.GetObjectType("pustule").chance);
	}

	[Fact]
	public void Camera_holder_drifts_at_random_and_moves_forward_and_without_random_only_follows_the_axes_then_drifts_again()
	{
		Level.Load("Start");
		Transform holder = GameObject.Find("CamHolder").transform;
		Host.Wait(1);
		// On Start the holder drifts by itself at z 3.
		Assert.True(holder.GetComponent<Controls>().randomOnly);
		Assert.Equal(3f, holder.position.z, 1);
		Assert.NotEqual(0f, holder.position.x + holder.position.y);

		// A new Controls moves with the horizontal axis, 0.36 over 0.5 s. It then stays still for
		// 1.9 s after input stops and has drifted again by 2.4 s.
		Controls pad = new GameObject("Pad").AddComponent<Controls>();
		Host.Wait(0.1f);
		Host.Axis("Horizontal", 1);
		Vector3 before = pad.transform.position;
		Host.Wait(0.5f);
		Host.Axis("Horizontal", 0);
		Assert.Equal(0.36f, pad.transform.position.x - before.x, 2);
		before = pad.transform.position;
		Host.Wait(1.9f);
		Assert.Equal(before, pad.transform.position);
		Host.Wait(0.5f);
		Assert.NotEqual(before, pad.transform.position);
	}

	[Fact]
	public void Tract_spawner_builds_one_random_wall_as_its_child_and_wiggles()
	{
		Level.Empty();
		// The spawner builds one wall clone tagged Walls as its child, and over 30 frames its x
		// scale wiggles between 1 and 1.05.
		GameObject spawner = Level.Spawn(Level.Prefab("type 3"), 1, 1);
		Host.Step(1 / 60f);
		Assert.Equal(1, spawner.transform.childCount);
		Assert.Equal("Walls", spawner.transform.GetChild(0).tag);
		Assert.EndsWith("(Clone)", spawner.transform.GetChild(0).name);
		float[] scales = new float[30];
		for (int i = 0; i < 30; i++) { Host.Step(1 / 60f); scales[i] = spawner.transform.localScale.x; }
		Assert.True(scales.Max() > scales.Min() && scales.Max() <= 1.05f && scales.Min() >= 1f);
	}
}
