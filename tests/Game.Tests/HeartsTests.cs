using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeartsTests
{
	static GameObject Player()
	{
		Host.Reset(null);
		GameObject master = new GameObject("GameMaster") { tag = "GameMaster" };
		master.AddComponent<tz_CameraShake>();
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject player = new GameObject("Hero") { tag = "Player" };
		new GameObject("ButtTrail").transform.parent = player.transform;
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<LineRenderer>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<tz_playerController2D>().beadColors = new[] { Color.white };
		return player;
	}

	static tz_HeartsController Display(GameObject focus, bool playerHearts)
	{
		GameObject display = new GameObject("Hearts");
		for (int i = 0; i < 4; i++) new GameObject("Heart" + i).AddComponent<Image>().transform.parent = display.transform;
		tz_HeartsController hearts = display.AddComponent<tz_HeartsController>();
		hearts.playerHearts = playerHearts;
		hearts.focusObject = focus;
		return hearts;
	}

	[Fact]
	public void Player_at_no_hearts_is_not_alive_and_the_game_is_over()
	{
		GameObject player = Player();
		tz_HeartsController hearts = Display(player, true);
		Host.Step(1 / 60f);
		hearts.changeHeartCount(-2);
		tz_playerController2D controller = player.GetComponent<tz_playerController2D>();
		Assert.True(controller.alive);
		Assert.False(hearts.transform.GetChild(3).GetComponent<Image>().enabled);
		hearts.changeHeartCount(-1);
		Assert.False(controller.alive);
		Assert.True(controller.gameOver);
	}

	[Fact]
	public void Bead_at_no_hearts_dies()
	{
		Player();
		GameObject bead = new GameObject("Bead");
		bead.AddComponent<SpriteRenderer>();
		bead.AddComponent<Rigidbody2D>();
		bead.AddComponent<SpringJoint2D>();
		bead.AddComponent<tz_followeBeadAI>().beadSprites = new[] { new Sprite { name = "hero" } };
		tz_HeartsController hearts = Display(bead, false);
		Host.Step(1 / 60f);
		hearts.changeHeartCount(-3);
		Assert.True(bead.GetComponent<tz_followeBeadAI>().die);
	}
}
