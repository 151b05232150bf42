using UnityEngine;
using UnityEngine.UI;

public class tz_HeartsController : MonoBehaviour {

	//true on the player's display, false on a bead's
	public bool playerHearts;
	//the player, or the bead this display belongs to
	public GameObject focusObject;

	private int heartCount;
	private int maxHearts;

	void Start () {
		//child 0 shows the bead, every other child is one heart
		maxHearts = transform.childCount - 1;
		heartCount = maxHearts;
		changeSprite();
		showHearts();
	}

	public void changeHeartCount(int amount)
	{
		bool hadHearts = heartCount > 0;

		heartCount += amount;
		if(heartCount > maxHearts)
			heartCount = maxHearts;
		if(heartCount < 0)
			heartCount = 0;

		showHearts();

		if(hadHearts && heartCount == 0)
		{
			if(playerHearts)
			{
				tz_playerController2D player = focusObject.GetComponent<tz_playerController2D>();
				player.alive = false;
				player.gameOver = true;
				player.playDeathSoundEffect();
				player.playMiscSoundEffect("gameOver");
			}
			else
			{
				focusObject.GetComponent<tz_followeBeadAI>().die = true;
			}
		}
	}

	public void changeSprite()
	{
		transform.GetChild(0).GetComponent<Image>().sprite = focusObject.GetComponent<SpriteRenderer>().sprite;
	}

	private void showHearts()
	{
		for(int i = 1; i <= maxHearts; i++)
		{
			transform.GetChild(i).GetComponent<Image>().enabled = i <= heartCount;
		}
	}
}
