using System.Collections.Generic;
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
		Host.Reset(null);
		Random.InitState(1);
		Universe universe = new GameObject("Holder").AddComponent<Universe>();
		universe.objectTypes = new[] {
			new ObjectType { name = "wall", transform = wall, chance = 0.5f },
			new ObjectType { name = "pustule", transform = pustule, chance = 0.5f } };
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
		Assert.Equal(new float[] { -5, 0, 5 }, Built().Select(o => o.transform.position.x).OrderBy(x => x));
		Assert.All(Built(), o => Assert.Contains(o.name, new[] { "Tract1_new", "Pustule_new" }));

		universe.transform.position = new Vector3(5, 0, 0);
		Host.Step(1 / 60f);
		Assert.Equal(new float[] { 0, 5, 10 }, Built().Select(o => o.transform.position.x).OrderBy(x => x));
	}

	[Fact]
	public void Universe_with_a_type_missing_its_object_reports_it_and_builds_nothing()
	{
		NewUniverse(Host.Prefab(new GameObject("Tract1")).transform, null);
		Host.Step(1 / 60f);
		Assert.Contains("Be sure to assign your object types.", Host.Log);
		Assert.Empty(Built());
	}
}
