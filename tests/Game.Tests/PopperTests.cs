/*
 * A popper stays only while one is owed. The touched one pops, pays 150 points and gives the first
 * follower bead; one spawned once none is owed is removed within a frame.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class PopperTests
{
	[Fact]
	public void Owed_popper_touched_by_the_player_pops_and_leaves_a_bead_that_joins_the_chain()
	{
		tz_playerController2D player = Level.Empty();
		GameObject popper = Level.Prefab("type 5");
		player.poppersToCreate = 1;
		GameObject touched = Level.Spawn(popper, 0.3f, 0);
		Host.Wait(1);
		Assert.False(touched);
		Assert.Equal(0, player.poppersToCreate);
		Assert.Equal(1, player.numberOfBeads);
		Assert.Equal("FollowerBead1", player.connectedBeads.Bead1.name);
		Assert.Equal(150, player.score);
		Assert.Equal(1, PlayerPrefs.GetInt("Beads Collected"));

		GameObject unowed = Level.Spawn(popper, 2, 0);
		Host.Step(1 / 60f);
		Assert.False(unowed);
	}
}
