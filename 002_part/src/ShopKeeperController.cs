/*
 * Walks a shop character along a looping list of waypoints and, when a player-tagged collider
 * enters its trigger, stops it, turns it toward that player, zooms the camera onto it and shows
 * the dialog and item objects. While a player is in range, Store runs each frame and checks
 * per-player button flags on Players. For each pressed flag it writes an upgrade code into that
 * player's first empty PlayerUpgrades slot and takes 10 from the shared PlayerResources.bones
 * pool. Start, and any later OnEnable, spawn one bone at a random spot and restart the route at
 * the first waypoint. The started flag keeps OnEnable from repeating this before Start has run.
 */
using UnityEngine;

public class ShopKeeperController : MonoBehaviour {
		
	public float speed;
	/// <summary>
	/// Start rotation for each frame's Slerp, rebuilt in Update from the current yaw only.
	/// </summary>
	Quaternion smoothRotate;
	/// <summary>
	/// Distance to the current waypoint, recomputed in NodeMovement; a waypoint counts as reached
	/// at 1 unit or less.
	/// </summary>
	float dist;
	/// <summary>
	/// Waypoints visited in index order, wrapping to index 0 after the last; needs at least one
	/// entry.
	/// </summary>
	public GameObject[] Nodes;
	int currentNode;
	/// <summary>
	/// What the shopkeeper turns toward: the current waypoint while walking, or the player who
	/// entered the trigger.
	/// </summary>
	GameObject target;
	/// <summary>
	/// Set and cleared by the trigger callbacks; Update uses it to choose between walking and shop
	/// mode.
	/// </summary>
	bool playerInDist;
	public GameObject[] players;
	float playerDist;
	public float playerDetectDistance;
	/// <summary>
	/// Found on the object named "Cameras"; in shop mode it is handed this transform as its zoom
	/// target.
	/// </summary>
	CameraPan campan;
	public GameObject bone;
	public GameObject[] boneSpots;
	/// <summary>
	/// animState 0 plays idle and 1 plays walk.
	/// </summary>
	public ShopkeeperAnim anim;

	public GameObject store;
	public GameObject dialog;
	public TextMesh text;
	public GameObject items;
	public GameObject bonesCost;

	bool bought = false;
	/// <summary>
	/// Unity calls OnEnable before Start on first activation, so this stays false until Start ends
	/// to avoid a second bone spawn.
	/// </summary>
	bool started = false;

	void Start () {
		smoothRotate = transform.rotation;
		GameObject boner = GameObject.Find("Cameras");
		campan = boner.GetComponent<CameraPan>();

		if(boneSpots!= null)
		{
			// Integer Random.Range excludes the maximum, so with 4 spots the index is 0 to 3.
			Instantiate(bone, boneSpots[Random.Range(0,boneSpots.Length)].transform.position, Quaternion.identity);
		}
		currentNode = 0;
		started = true;
	}

	void OnEnable()
	{
		if(started)
		{
			OnEnabled();
		}
	}

	/// <summary>
	/// Repeats Start's setup, except for caching the rotation, so a reactivated shopkeeper gets a
	/// fresh bone and starts over at waypoint 0.
	/// </summary>
	void OnEnabled()
	{
		GameObject boner = GameObject.Find("Cameras");
		campan = boner.GetComponent<CameraPan>();
		if(boneSpots!= null)
		{
			Instantiate(bone, boneSpots[Random.Range(0,boneSpots.Length)].transform.position, Quaternion.identity);
		}
		currentNode = 0;
	}
	
	
	// Update is called once per frame
	void Update () {
		if(playerInDist == false)
		{
			NodeMovement();
			// Moves along the current facing rather than straight at the waypoint, so the path
			// curves as the rotation catches up.
			transform.position += transform.forward * Time.deltaTime * speed;
			
			anim.animState = 1;
			if(dialog.activeSelf == true)
			{
				dialog.SetActive(false);
			}
			
			if(items.activeSelf == true)
			{
				items.SetActive(false);
				// Clears the static camera zoom only when the items were showing, so leaving the
				// shop turns the zoom off once.
				CameraPan.zoom = false;
			}
		}
		else
		{
			
			// The items' active state acts as a latch, so the camera target and zoom are set only
			// on the first frame of shop mode.
			if(items.activeSelf == false)
			{
				campan.zoomtarget = this.transform;
				CameraPan.zoom = true;
				items.SetActive(true);
			}
			
			anim.animState = 0;
			if(dialog.activeSelf == false)
			{
				dialog.SetActive(true);
			}
			Store();
		}
		
		//roll back up to prevent weird rotation errors
		smoothRotate.eulerAngles = new Vector3(0,transform.eulerAngles.y, 0);
		//change the goal rotation to face the current target
		Quaternion targz = Quaternion.LookRotation (target.transform.position - transform.position);
		// Keeps only yaw so the shopkeeper does not tilt toward a target that sits higher or
		// lower.
		targz.eulerAngles = new Vector3(0, targz.eulerAngles.y, 0);
		
		
		// A fixed 0.08 covers 8% of the remaining angle each frame, so a 90° gap turns 7.2° this
		// frame and the turn slows as it closes.
		transform.rotation = Quaternion.Slerp(smoothRotate, targz, 0.08f);
	}

	/// <summary>
	/// Buys upgrade code 4 for each player whose Triangle flag is set, who holds no code 4 in any
	/// slot, and while the pool has at least 10 bones. Slots fill in order A, B, C, using the first
	/// one that is 0. For example, A=1, B=0 and bones=25 gives B=4 and bones=15. If all three slots
	/// are nonzero, nothing is charged, but the flag is still cleared.
	/// </summary>
	void Vitality()
	{
		if(Players.p1Triangle == true && PlayerUpgrades.player1slotA != 4 && PlayerUpgrades.player1slotB != 4 && PlayerUpgrades.player1slotC != 4 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player1slotA == 0)
			{
				PlayerUpgrades.player1slotA = 4;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player1slotB == 0)
			{
				PlayerUpgrades.player1slotB = 4;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player1slotC == 0)
			{
				PlayerUpgrades.player1slotC = 4;
				PlayerResources.bones -= 10;
			}

			// The flag is cleared only inside the check, so a press that fails the check (for
			// example with 9 bones) stays set and is retried every frame while the shop is open.
			Players.p1Triangle = false;
			
		}

		// Players share one bone pool and are checked 1 to 4. With 15 bones and both flags set,
		// player 1 buys and player 2's flag stays pending.
		if(Players.p2Triangle == true && PlayerUpgrades.player2slotA != 4 && PlayerUpgrades.player2slotB != 4 && PlayerUpgrades.player2slotC != 4 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player2slotA == 0)
			{
				PlayerUpgrades.player2slotA = 4;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player2slotB == 0)
			{
				PlayerUpgrades.player2slotB = 4;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player2slotC == 0)
			{
				PlayerUpgrades.player2slotC = 4;
				PlayerResources.bones -= 10;
			}
			
			Players.p2Triangle = false;
			
		}

		if(Players.p3Triangle == true && PlayerUpgrades.player3slotA != 4 && PlayerUpgrades.player3slotB != 4 && PlayerUpgrades.player3slotC != 4 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player3slotA == 0)
			{
				PlayerUpgrades.player3slotA = 4;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player3slotB == 0)
			{
				PlayerUpgrades.player3slotB = 4;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player3slotC == 0)
			{
				PlayerUpgrades.player3slotC = 4;
				PlayerResources.bones -= 10;
			}
			
			Players.p3Triangle = false;
			
		}

		if(Players.p4Triangle == true && PlayerUpgrades.player4slotA != 4 && PlayerUpgrades.player4slotB != 4 && PlayerUpgrades.player4slotC != 4 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player4slotA == 0)
			{
				PlayerUpgrades.player4slotA = 4;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player4slotB == 0)
			{
				PlayerUpgrades.player4slotB = 4;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player4slotC == 0)
			{
				PlayerUpgrades.player4slotC = 4;
				PlayerResources.bones -= 10;
			}
			
			Players.p4Triangle = false;
			
		}
	}

	/// <summary>
	/// Same rules as Vitality, but with Circle flags and upgrade code 2.
	/// </summary>
	void Defense()
	{
		if(Players.p1Circle == true && PlayerUpgrades.player1slotA != 2 && PlayerUpgrades.player1slotB != 2 && PlayerUpgrades.player1slotC != 2 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player1slotA == 0)
			{
				PlayerUpgrades.player1slotA = 2;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player1slotB == 0)
			{
				PlayerUpgrades.player1slotB = 2;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player1slotC == 0)
			{
				PlayerUpgrades.player1slotC = 2;
				PlayerResources.bones -= 10;
			}

			Players.p1Circle = false;
			
		}
		
		if(Players.p2Circle == true && PlayerUpgrades.player2slotA != 2 && PlayerUpgrades.player2slotB != 2 && PlayerUpgrades.player2slotC != 2 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player2slotA == 0)
			{
				PlayerUpgrades.player2slotA = 2;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player2slotB == 0)
			{
				PlayerUpgrades.player2slotB = 2;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player2slotC == 0)
			{
				PlayerUpgrades.player2slotC = 2;
				PlayerResources.bones -= 10;
			}
			
			Players.p2Circle = false;
			
		}
		
		if(Players.p3Circle == true && PlayerUpgrades.player3slotA != 2 && PlayerUpgrades.player3slotB != 2 && PlayerUpgrades.player3slotC != 2 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player3slotA == 0)
			{
				PlayerUpgrades.player3slotA = 2;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player3slotB == 0)
			{
				PlayerUpgrades.player3slotB = 2;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player3slotC == 0)
			{
				PlayerUpgrades.player3slotC = 2;
				PlayerResources.bones -= 10;
			}
			
			Players.p3Circle = false;
			
		}
		
		if(Players.p4Circle == true && PlayerUpgrades.player4slotA != 2 && PlayerUpgrades.player4slotB != 2 && PlayerUpgrades.player4slotC != 2 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player4slotA == 0)
			{
				PlayerUpgrades.player4slotA = 2;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player4slotB == 0)
			{
				PlayerUpgrades.player4slotB = 2;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player4slotC == 0)
			{
				PlayerUpgrades.player4slotC = 2;
				PlayerResources.bones -= 10;
			}
			
			Players.p4Circle = false;
			
		}
	}

	/// <summary>
	/// Same rules as Vitality, but with Square flags and upgrade code 1.
	/// </summary>
	void Attack()
	{
		if(Players.p1Square == true && PlayerUpgrades.player1slotA != 1 && PlayerUpgrades.player1slotB != 1 && PlayerUpgrades.player1slotC != 1 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player1slotA == 0)
			{
				PlayerUpgrades.player1slotA = 1;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player1slotB == 0)
			{
				PlayerUpgrades.player1slotB = 1;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player1slotC == 0)
			{
				PlayerUpgrades.player1slotC = 1;
				PlayerResources.bones -= 10;
			}

			Players.p1Square = false;
			
		}
		
		if(Players.p2Square == true && PlayerUpgrades.player2slotA != 1 && PlayerUpgrades.player2slotB != 1 && PlayerUpgrades.player2slotC != 1 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player2slotA == 0)
			{
				PlayerUpgrades.player2slotA = 1;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player2slotB == 0)
			{
				PlayerUpgrades.player2slotB = 1;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player2slotC == 0)
			{
				PlayerUpgrades.player2slotC = 1;
				PlayerResources.bones -= 10;
			}
			
			Players.p2Square = false;
			
		}
		
		if(Players.p3Square == true && PlayerUpgrades.player3slotA != 1 && PlayerUpgrades.player3slotB != 1 && PlayerUpgrades.player3slotC != 1 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player3slotA == 0)
			{
				PlayerUpgrades.player3slotA = 1;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player3slotB == 0)
			{
				PlayerUpgrades.player3slotB = 1;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player3slotC == 0)
			{
				PlayerUpgrades.player3slotC = 1;
				PlayerResources.bones -= 10;
			}
			
			Players.p3Square = false;
			
		}
		
		if(Players.p4Square == true && PlayerUpgrades.player4slotA != 1 && PlayerUpgrades.player4slotB != 1 && PlayerUpgrades.player4slotC != 1 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player4slotA == 0)
			{
				PlayerUpgrades.player4slotA = 1;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player4slotB == 0)
			{
				PlayerUpgrades.player4slotB = 1;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player4slotC == 0)
			{
				PlayerUpgrades.player4slotC = 1;
				PlayerResources.bones -= 10;
			}
			
			Players.p4Square = false;
			
		}
	}

	/// <summary>
	/// Same rules as Vitality, but with X flags and upgrade code 3.
	/// </summary>
	void Speed()
	{
		if(Players.p1X == true && PlayerUpgrades.player1slotA != 3 && PlayerUpgrades.player1slotB != 3 && PlayerUpgrades.player1slotC != 3 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player1slotA == 0)
			{
				PlayerUpgrades.player1slotA = 3;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player1slotB == 0)
			{
				PlayerUpgrades.player1slotB = 3;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player1slotC == 0)
			{
				PlayerUpgrades.player1slotC = 3;
				PlayerResources.bones -= 10;
			}


			Players.p1X = false;
			
		}
		
		if(Players.p2X == true && PlayerUpgrades.player2slotA != 3 && PlayerUpgrades.player2slotB != 3 && PlayerUpgrades.player2slotC != 3 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player2slotA == 0)
			{
				PlayerUpgrades.player2slotA = 3;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player2slotB == 0)
			{
				PlayerUpgrades.player2slotB = 3;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player2slotC == 0)
			{
				PlayerUpgrades.player2slotC = 3;
				PlayerResources.bones -= 10;
			}

			
			Players.p2X = false;
			
		}
		
		if(Players.p3X == true && PlayerUpgrades.player3slotA != 3 && PlayerUpgrades.player3slotB != 3 && PlayerUpgrades.player3slotC != 3 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player3slotA == 0)
			{
				PlayerUpgrades.player3slotA = 3;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player3slotB == 0)
			{
				PlayerUpgrades.player3slotB = 3;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player3slotC == 0)
			{
				PlayerUpgrades.player3slotC = 3;
				PlayerResources.bones -= 10;
			}
			
			Players.p3X = false;
			
		}
		
		if(Players.p4X == true && PlayerUpgrades.player4slotA != 3 && PlayerUpgrades.player4slotB != 3 && PlayerUpgrades.player4slotC != 3 && PlayerResources.bones >= 10)
		{
			if(PlayerUpgrades.player4slotA == 0)
			{
				PlayerUpgrades.player4slotA = 3;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player4slotB == 0)
			{
				PlayerUpgrades.player4slotB = 3;
				PlayerResources.bones -= 10;
			}
			else if(PlayerUpgrades.player4slotC == 0)
			{
				PlayerUpgrades.player4slotC = 3;
				PlayerResources.bones -= 10;
			}
			
			Players.p4X = false;
			
		}
	}

	/// <summary>
	/// When bones run low, this call order decides which purchase wins in a given frame.
	/// </summary>
	void Store()
	{
		
		Vitality();
		Defense();
		Attack();
		Speed();

	}

	void NodeMovement()
	{
		// Called only in walk mode, so this resets the target from a player back to the route.
		target = Nodes[currentNode];
		
		dist = Vector3.Distance(target.transform.position, this.transform.position);
		
		// For example, with 3 nodes, reaching index 2 wraps to 0 and reaching index 0 moves to 1.
		if(dist <= 1)
		{
			if(currentNode < Nodes.Length - 1)
			{
				currentNode++;
			}
			else if(currentNode == Nodes.Length - 1) //reset the location of current node to start
			{
				currentNode = 0;
			}
		}
	}

	/// <summary>
	/// Needs a trigger collider. A second player who enters while one is already in range becomes
	/// the new target, because only an equal target is excluded.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player" && target != other.gameObject)
		{
			playerInDist = true;
			target = other.gameObject;
		}
	}
	
	/// <summary>
	/// Only the current target's exit ends shop mode. If A enters, then B enters and leaves,
	/// walking resumes while A is still inside.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player" && target == other.gameObject)
		{
			playerInDist = false;
			// Points the rotation back at the waypoint at once, so the turn toward the route
			// starts on the next frame.
			target = Nodes[currentNode];
		}
	}
}
