/*
 * Checks the player's jumps and wall jumps by reading the Rigidbody2D velocity right after each
 * Jump; Rise is its vertical part.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static float Rise { get { return Level.Player.GetComponent<Rigidbody2D>().velocity.y; } }

	[Fact]
	public void Jumps_from_the_ground_once_more_in_the_air_and_turns_to_face_left()
	{
		tz_playerController2D player = Level.Empty();
		player.transform.position = new Vector3(300, 0, 0);
		Host.Wait(0.5f);
		// On the ground the player rests at y -0.13. The first jump and one air jump rise faster
		// than 3.5, and a third jump stays below 3.
		Assert.Equal(-0.13f, player.transform.position.y, 2);
		Level.Tap("Jump");
		Assert.True(Rise > 3.5f);
		Host.Wait(0.3f);
		Level.Tap("Jump");
		Assert.True(Rise > 3.5f);
		Host.Wait(0.2f);
		Level.Tap("Jump");
		Assert.True(Rise < 3f);

		Host.Axis("Horizontal", -1);
		Host.Wait(0.1f);
		Assert.False(player.facingRight);
		Assert.Equal(180f, player.transform.eulerAngles.y, 2);

		// a wall jump pushes away from the wall, on either side
		Host.Axis("Horizontal", 0);
		GameObject wall = new GameObject("Wall") { layer = LayerMask.NameToLayer("TractWall") };
		wall.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 2);
		foreach (float side in new[] { -1f, 1f })
		{
			// A wall 0.4 to one side gives a horizontal speed of 4 away from it: with side 1 the
			// wall is to the right and -4 is expected.
			wall.transform.position = player.transform.position + new Vector3(side * 0.4f, 0, 0);
			Host.Press("Jump");
			Host.Step(1 / 60f);
			Assert.Equal(-side * 4, player.GetComponent<Rigidbody2D>().velocity.x);
			Host.Step(1 / 60f);
		}
	}
}
