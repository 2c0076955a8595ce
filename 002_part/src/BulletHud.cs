/*
 * Turns this renderer on while the player's loaded-bullet count in PlayerResources is at least
 * this icon's bullet value. For example, with bullet 3 and player1loadedbullet 2 the icon is
 * hidden, and at 3 or more it shows.
 */
using UnityEngine;

public class BulletHud : MonoBehaviour 
{
	public PlayerHUD hud;
	public int player;
	
	private Renderer rend;
	
	public int bullet;
	
	void Start () 
	{
		// When a PlayerHUD is assigned, its player number replaces the inspector value once at
		// Start; later changes to the HUD's player are not picked up.
		if (hud)
		{
			player = hud.player;
		}
		
		rend = GetComponent<Renderer>();
	}

	void Update () 
	{
		if (player == 1)
		{
			if (PlayerResources.player1loadedbullet >= bullet)
			{
				if (!rend.enabled)
				{
					rend.enabled = true;
				}
			}
			else
			{
				if (rend.enabled)
				{
					rend.enabled = false;
				}
			}
		}
		
		if (player == 2)
		{
			if (PlayerResources.player2loadedbullet >= bullet)
			{
				if (!rend.enabled)
				{
					rend.enabled = true;
				}
			}
			else
			{
				if (rend.enabled)
				{
					rend.enabled = false;
				}
			}
		}
		
		if (player == 3)
		{
			if (PlayerResources.player3loadedbullet >= bullet)
			{
				if (!rend.enabled)
				{
					rend.enabled = true;
				}
			}
			else
			{
				if (rend.enabled)
				{
					rend.enabled = false;
				}
			}
		}
		
		if (player == 4)
		{
			if (PlayerResources.player4loadedbullet >= bullet)
			{
				if (!rend.enabled)
				{
					rend.enabled = true;
				}
			}
			else
			{
				if (rend.enabled)
				{
					rend.enabled = false;
				}
			}
		}
	}
}
