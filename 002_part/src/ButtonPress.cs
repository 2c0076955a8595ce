/*
 * Presses a controller button graphic in by moving it to local z -0.001 while the matching button
 * is held, and back to z 0 when released. The boolean flags choose which button is tracked, and
 * player chooses which Players fields are read. PlayerManager.chosenOne overrides player whenever
 * it is non-zero.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour 
{
	/// <summary>
	/// Player slot, 1 to 4, whose input is read. With any other value and chosenOne at 0, no branch
	/// matches and the position is never touched.
	/// </summary>
	public int player;
	/// <summary>
	/// More than one flag may be set. They are checked in the order x, square, triangle, circle, r,
	/// and each one writes z, so the last set flag decides the position for that frame.
	/// </summary>
	public bool x, triangle, square, circle, r;
	
	/// <summary>
	/// Start runs once, so only an Actions assigned before Start reaches Destroy(); one assigned
	/// later is not touched here.
	/// </summary>
	public PlayerActions Actions { get; set; }
	
	// Use this for initialization
	void Start () 
	{
		if (Actions != null)
		{
			Actions.Destroy();
		}			
	}
	
	// Update is called once per frame
	void Update () 
	{
		// chosenOne is read every frame, so a non-zero value replaces the inspector player as soon
		// as it appears. When chosenOne returns to 0, the last chosen player is kept and the
		// original value is not restored.
		if (PlayerManager.chosenOne != 0)
		{
			player = PlayerManager.chosenOne;
		}
		
		if (x)
		{
			if (player == 1)
			{
				if (Players.p1X)
				{
					// Only z changes, in the parent's local space; x and y are copied from the
					// current position.
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					// Release writes exactly 0, so any z the button had in the scene is
					// overwritten on the first frame its player slot matches.
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			// Each slot test is a separate if, but player holds one value, so at most one branch
			// runs per button.
			if (player == 2)
			{
				if (Players.p2X)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 3)
			{
				if (Players.p3X)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 4)
			{
				if (Players.p4X)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
		}
		
		// Same press-and-release pattern as x, reading the Square fields of the selected player.
		if (square)
		{
			if (player == 1)
			{
				if (Players.p1Square)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 2)
			{
				if (Players.p2Square)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 3)
			{
				if (Players.p3Square)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 4)
			{
				if (Players.p4Square)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
		}
		
		// Same pattern again, for the Triangle fields.
		if (triangle)
		{
			if (player == 1)
			{
				if (Players.p1Triangle)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 2)
			{
				if (Players.p2Triangle)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 3)
			{
				if (Players.p3Triangle)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 4)
			{
				if (Players.p4Triangle)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
		}
		
		// Same pattern, for the Circle fields.
		if (circle)
		{
			if (player == 1)
			{
				if (Players.p1Circle)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 2)
			{
				if (Players.p2Circle)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 3)
			{
				if (Players.p3Circle)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 4)
			{
				if (Players.p4Circle)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
		}
		
		// r follows the R1 fields only.
		if (r)
		{
			if (player == 1)
			{
				if (Players.p1R1)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 2)
			{
				if (Players.p2R1)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 3)
			{
				if (Players.p3R1)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
			
			if (player == 4)
			{
				if (Players.p4R1)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -.001f);
				}
				else
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0f);
				}
			}
		}
	}
}
