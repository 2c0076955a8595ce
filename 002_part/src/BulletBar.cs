/*
 * Shows the bar only while the linked Survivor's player slot, 1 to 4, has a PlayerResources
 * max-bullet count above zero, and hides it otherwise; any other slot number leaves the bar as it
 * is.
 */
using UnityEngine;

public class BulletBar : MonoBehaviour 
{
	public GameObject bar;
	public Survivor player;
	
	// Update is called once per frame
	void Update () 
	{
		if (player.player == 1)
		{
			if (PlayerResources.player1maxbullet > 0)
			{
				// activeSelf is checked first, so SetActive is called only when the state actually
				// changes.
				if (!bar.activeSelf)
				{
					bar.SetActive(true);
				}
			}
			else
			{
				if (bar.activeSelf)
				{
					bar.SetActive(false);
				}
			}
		}
		
		if (player.player == 2)
		{
			if (PlayerResources.player2maxbullet > 0)
			{
				if (!bar.activeSelf)
				{
					bar.SetActive(true);
				}
			}
			else
			{
				if (bar.activeSelf)
				{
					bar.SetActive(false);
				}
			}
		}
		
		if (player.player == 3)
		{
			if (PlayerResources.player3maxbullet > 0)
			{
				if (!bar.activeSelf)
				{
					bar.SetActive(true);
				}
			}
			else
			{
				if (bar.activeSelf)
				{
					bar.SetActive(false);
				}
			}
		}
		
		if (player.player == 4)
		{
			if (PlayerResources.player4maxbullet > 0)
			{
				if (!bar.activeSelf)
				{
					bar.SetActive(true);
				}
			}
			else
			{
				if (bar.activeSelf)
				{
					bar.SetActive(false);
				}
			}
		}
	}
}
