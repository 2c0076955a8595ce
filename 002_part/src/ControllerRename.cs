/*
 * Renames this object each frame to "PC", "PS4" or "XBOX" from the Players control code 0, 1 or 2
 * for its player slot. Any other code or slot keeps the current name.
 */
using UnityEngine;

public class ControllerRename : MonoBehaviour 
{
	public int player;
	
	void Update () 
	{
		// Only the slot matching player is read. The name is rewritten every frame, so a name set
		// elsewhere is replaced whenever the code is 0 to 2.
		if (player == 1)
		{
			if (Players.p1Control == 0)
			{
				transform.name = "PC";
			}
			
			if (Players.p1Control == 1)
			{
				transform.name = "PS4";
			}
			
			if (Players.p1Control == 2)
			{
				transform.name = "XBOX";
			}
		}
		
		if (player == 2)
		{
			if (Players.p2Control == 0)
			{
				transform.name = "PC";
			}
			
			if (Players.p2Control == 1)
			{
				transform.name = "PS4";
			}
			
			if (Players.p2Control == 2)
			{
				transform.name = "XBOX";
			}
		}
		
		if (player == 3)
		{
			if (Players.p3Control == 0)
			{
				transform.name = "PC";
			}
			
			if (Players.p3Control == 1)
			{
				transform.name = "PS4";
			}
			
			if (Players.p3Control == 2)
			{
				transform.name = "XBOX";
			}
		}
		
		if (player == 4)
		{
			if (Players.p4Control == 0)
			{
				transform.name = "PC";
			}
			
			if (Players.p4Control == 1)
			{
				transform.name = "PS4";
			}
			
			if (Players.p4Control == 2)
			{
				transform.name = "XBOX";
			}
		}
	}
}
