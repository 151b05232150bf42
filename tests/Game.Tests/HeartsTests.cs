/*
 * Empties a hearts display for the player and for a bead. The player's display of five keeps the
 * player alive at one heart and ends the game at none, and a bead emptied by three hearts is
 * marked to die.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeartsTests
{
	[Fact]
	public void Player_at_no_hearts_is_not_alive_and_the_game_is_over()
	{
		tz_playerController2D player = Level.Empty();
		tz_HeartsController hearts = GameObject.Find("PlayerHearts").GetComponent<tz_HeartsController>();
		// Five minus four leaves only child 1 shown.
		hearts.changeHeartCount(-4);
		Assert.True(player.alive);
		Assert.False(hearts.transform.GetChild(2).GetComponent<Image>().enabled);
		Assert.True(hearts.transform.GetChild(1).GetComponent<Image>().enabled);
		hearts.changeHeartCount(-1);
		Assert.False(player.alive);
		Assert.True(player.gameOver);
		Assert.True(Level.Logged("sound game_over"));
	}

	[Fact]
	public void Bead_at_no_hearts_dies()
	{
		Level.Empty();
		tz_followeBeadAI bead = Level.Spawn(Level.Prefab("type 5").GetComponent<tz_popperAI>().beadPrefab, -0.3f, 0).GetComponent<tz_followeBeadAI>();
		Host.Step(1 / 60f);
		bead.myHeartsContainer.GetComponent<tz_HeartsController>().changeHeartCount(-3);
		Host.Wait(0.1f);
		Assert.True(bead.die);
		Assert.False(bead.alive);
	}
}
