/*
 * Drives a chase camera through a SmoothFollow2D component, following up to four players along the
 * z axis. Start records the follow component's initial distance and height, and FindPlayer finds
 * the players by path under /Players. Each frame, Update gets the leading z and highest y from
 * SetHeight, pitches the camera toward the leader, eases the camera's height, and sets toggle's
 * local y as a mode value. It then calls Zoom, which chooses the follow target, distance, height
 * and speed. Much of this depends on static state from classes such as MapManager, HerdSystem,
 * MapChooser and Car.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraPan : MonoBehaviour {
	public float offset = 20.0f;
	/// <summary>
	/// SetHeight writes these: the leading z position and the highest y among the tracked players.
	/// </summary>
	private float player;
	private float height;

	public float yoffset;

	private GameObject player1;
	private GameObject player2;
	private GameObject player3;
	private GameObject player4;

	private GameObject car;

	private Quaternion targetRotation;
	private Vector3 targetPosition;

	public SmoothFollow2D follow;
	public Transform toggle;

	public Transform camtarget;
	public Transform zoomtarget;
	public float zoomDistance;
	public float zoomHeight;

	/// <summary>
	/// Follow distance and height captured in Start, so that Zoom can restore them whenever no
	/// special framing applies.
	/// </summary>
	private float startdistance;
	private float startheight;

	public static bool reset;

	/// <summary>
	/// Static, so any script can switch the camera to zoom framing on zoomtarget. Update clears it
	/// once all four players are dead and a cutscene has started.
	/// </summary>
	public static bool zoom;

	/// <summary>
	/// Last known z (p) and y (h) of each player slot. A slot whose object is gone keeps its old
	/// values, but SetHeight leaves it out.
	/// </summary>
	private float p1;
	private float p2;
	private float p3;
	private float p4;

	private float h1;
	private float h2;
	private float h3;
	private float h4;

	public bool rogue;
	public GameObject[] topdown;

	private Transform starttarget;
	private bool istopdown;

	// Use this for initialization
	void Start ()
	{
		if (starttarget)
		{
			starttarget = follow.target;
		}
		targetRotation = transform.rotation;

		startdistance = follow.distance;
		startheight = follow.height;

		FindPlayer();
	}

	/// <summary>
	/// A slot that already holds an object only has its position cached. An empty slot is looked up
	/// by path instead, so a newly found player is first measured on the next call.
	/// </summary>
	void FindPlayer()
	{
		car = GameObject.Find("Truck");

		if (player1)
		{
			p1 = player1.transform.position.z;
			h1 = player1.transform.position.y;
		}
		else
		{
			player1 = GameObject.Find("/Players/Player1");
		}

		if (player2)
		{
			p2 = player2.transform.position.z;
			h2 = player2.transform.position.y;
		}
		else
		{
			player2 = GameObject.Find("/Players/Player2");
		}

		if (player3)
		{
			p3 = player3.transform.position.z;
			h3 = player3.transform.position.y;
		}
		else
		{
			player3 = GameObject.Find("/Players/Player3");
		}

		if (player4)
		{
			p4 = player4.transform.position.z;
			h4 = player4.transform.position.y;
		}
		else
		{
			player4 = GameObject.Find("/Players/Player4");
		}
	}

	/// <summary>
	/// Combines only the slots whose objects still exist, taking the largest z and the largest y
	/// among them. For example, players at z 5 and z 9 give player = 9. If no slot exists, player
	/// and height keep their previous values.
	/// </summary>
	void SetHeight()
	{
		if (player1)
		{
			p1 = player1.transform.position.z;
			h1 = player1.transform.position.y;
		}
		if (player2)
		{
			p2 = player2.transform.position.z;
			h2 = player2.transform.position.y;
		}
		if (player3)
		{
			p3 = player3.transform.position.z;
			h3 = player3.transform.position.y;
		}
		if (player4)
		{
			p4 = player4.transform.position.z;
			h4 = player4.transform.position.y;
		}

		if (player1 && !player2 && !player3 && !player4)
		{
			player = p1;
			height = h1;
		}

		if (!player1 && player2 && !player3 && !player4)
		{
			player = p2;
			height = h2;
		}

		if (!player1 && !player2 && player3 && !player4)
		{
			player = p3;
			height = h3;
		}

		if (!player1 && !player2 && !player3 && player4)
		{
			player = p4;
			height = h4;
		}

		if (player1 && player2 && !player3 && !player4)
		{
			player = Mathf.Max(p1, p2);
			height = Mathf.Max(h1, h2);
		}

		if (player1 && !player2 && player3 && !player4)
		{
			player = Mathf.Max(p1, p3);
			height = Mathf.Max(h1, h3);
		}

		if (player1 && !player2 && !player3 && player4)
		{
			player = Mathf.Max(p1, p4);
			height = Mathf.Max(h1, h4);
		}

		if (!player1 && player2 && player3 && !player4)
		{
			player = Mathf.Max(p2, p3);
			height = Mathf.Max(h2, h3);
		}

		if (!player1 && player2 && !player3 && player4)
		{
			player = Mathf.Max(p2, p4);
			height = Mathf.Max(h2, h4);
		}

		if (!player1 && !player2 && player3 && player4)
		{
			player = Mathf.Max(p3, p4);
			height = Mathf.Max(h3, h4);
		}

		if (player1 && player2 && player3 && !player4)
		{
			player = Mathf.Max(p1, p2, p3);
			height = Mathf.Max(h1, h2, h3);
		}

		if (player1 && !player2 && player3 && player4)
		{
			player = Mathf.Max(p1, p4, p3);
			height = Mathf.Max(h1, h4, h3);
		}

		if (player1 && player2 && !player3 && player4)
		{
			player = Mathf.Max(p1, p2, p4);
			height = Mathf.Max(h1, h2, h4);
		}

		if (!player1 && player2 && player3 && player4)
		{
			player = Mathf.Max(p2, p3, p4);
			height = Mathf.Max(h2, h3, h4);
		}

		if (player1 && player2 && player3 && player4)
		{
			player = Mathf.Max(p1, p2, p3, p4);
			height = Mathf.Max(h1, h2, h3, h4);
		}

		if (!car)
		{
			car = GameObject.Find("Truck");
		}
		else
		{
			// While someone drives the truck, the truck's y replaces the players' height.
			if (Car.driver > 0)
			{
				height = car.transform.position.y;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// With one active player on a map other than 0, offset is fixed at 24. Otherwise it
		// mirrors the starting follow distance, so a start distance of -30 gives offset 30.
		if (PlayerManager.playersactive == 1 && MapManager.targetMap != 0)
		{
			offset = 24f;
			yoffset = 0f;
		}
		else
		{
			offset = -startdistance;
			yoffset = -startheight;
		}


		// On map 0, once HerdSystem.time passes 10 seconds, empty slots for players not marked
		// dead are searched again.
		if (MapManager.currentMap == 0 && HerdSystem.time > 10.0f)
		{
			if ((!player1 && !MapChooser.player1Dead) || (!player2 && !MapChooser.player2Dead) || (!player3 && !MapChooser.player3Dead) || (!player4 && !MapChooser.player4Dead))
			{
				FindPlayer();
			}
		}

		if (zoom)
		{
			targetRotation.eulerAngles = new Vector3(0, 0, 0);
		}
		else
		{
			if ((MapManager.currentMap < 10 && HerdSystem.time < 15f) || Place.placing)
			{
				targetRotation.eulerAngles = new Vector3(20, 0, 0);
			}
			else if (player > transform.position.z - offset)
			{
				targetRotation.eulerAngles = new Vector3(player - (transform.position.z - offset), 0, 0);
			}
			else
			{
				targetRotation.eulerAngles = new Vector3(0, 0, 0);
			}

			for (int i = 0; i < topdown.Length; i++)
			{
                // Each topdown object's name must parse as an integer map index, or int.Parse
                // throws. A match forces a 30 degree pitch.
                if (MapManager.currentMap == int.Parse(topdown[i].transform.name))
				{
					targetRotation.eulerAngles = new Vector3(30, 0, 0);
					istopdown = true;
					break;
				}
				else
				{
					istopdown = false;
				}
			}

			SetHeight();

			if (toggle.localPosition.y != targetRotation.eulerAngles.x) 
			{
				//Check if player is about to exit screen and on zoom out mode
 				if ((player + 12f - (transform.position.z - offset) < 15f) && HerdSystem.time > 15.0f &&
					!zoom && SaveOptions.blur)
 				{
 					toggle.localPosition = new Vector3(toggle.localPosition.x, 12f, toggle.localPosition.z);
 				}
				else
                {
					toggle.localPosition = new Vector3(toggle.localPosition.x, 1f, toggle.localPosition.z);

				}
			}

			// HighwayGhost.under is true only while the tracked height is at most 2 and the
			// camera's x is past 30.
			if (height <= 2f)
			{
				if (transform.position.x > 30)
				{
					if (!HighwayGhost.under)
                    {
						HighwayGhost.under = true;
                    }
				}
				else if (HighwayGhost.under)
				{
					HighwayGhost.under = false;
				}
			}
			else if (HighwayGhost.under)
			{
				HighwayGhost.under = false;
			}

			// Above a height of 6, the camera's y eases toward height - yoffset at 1.5 times
			// deltaTime. Above 13, the same step runs a second time in the frame, so the camera
			// closes in faster.
			if (height > 6f)
			{
				targetPosition = Vector3.Lerp(transform.position, 
                    new Vector3(transform.position.x, height - yoffset, transform.position.z), 
                    Time.deltaTime * 1.5f);
				transform.position = new Vector3(transform.position.x, targetPosition.y, transform.position.z);
			}
			if (height > 13f)
			{
				targetPosition = Vector3.Lerp(transform.position, 
					new Vector3(transform.position.x, height - yoffset, transform.position.z), 
					Time.deltaTime * 1.5f);
				transform.position = new Vector3(transform.position.x, targetPosition.y, transform.position.z);
			}
		}

		// Rotation always eases toward the chosen pitch, including in zoom mode, where the target
		// pitch is level.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 1.0f);

		// Runs after the toggle choices above, so during the intro window or placement its 0.1
		// overrides them.
		if ((MapManager.currentMap < 10 && HerdSystem.time < 15f) || Place.placing)
		{
			toggle.localPosition = new Vector3(toggle.localPosition.x, 0.1f, toggle.localPosition.z);
		}

		if (MapChooser.player1Dead && MapChooser.player2Dead && MapChooser.player3Dead && MapChooser.player4Dead)
		{
			if (SaveOptions.blur)
            {
				toggle.localPosition = new Vector3(toggle.localPosition.x, 12f, toggle.localPosition.z);
			}
			if (Cutscene.started)
			{
				zoom = false;
			}
		}

		// Zoom runs after this and may replace the speed with 0.4 for single-player framing.
		if (rogue)
		{
			follow.speed = 0.25f;
		}
		else if (Car.driver > 0)
		{
			follow.speed = 0.25f;
		}
		else
		{
			follow.speed = 1.25f;
		}

		Zoom();
	}

	/// <summary>
	/// Zoom mode takes precedence. Otherwise, a single active player outside top-down maps, with
	/// BuildHealth inactive, gets a close follow on one player. Every other case returns to
	/// camtarget with the starting distance and height.
	/// </summary>
	void Zoom ()
	{
		if (zoom)
		{
			follow.target = zoomtarget;
			follow.distance = zoomDistance;
			follow.height = zoomHeight;

			toggle.localPosition = new Vector3(toggle.localPosition.x, 5f, toggle.localPosition.z);
		}
		else if (PlayerManager.playersactive == 1 && !istopdown && !BuildHealth.active)
		{
			if (!MapChooser.player1Dead || !MapChooser.player2Dead || !MapChooser.player3Dead || !MapChooser.player4Dead)
			{
				// Slots are checked in order, and each living slot overwrites the target chosen
				// before it, so the highest-numbered living slot decides the target.
				if (!MapChooser.player1Dead)
				{
					GameObject player = GameObject.Find("Players/Player1");
					if (player)
					{
						follow.target = player.transform;
					}
					else
					{
						follow.target = camtarget;
						follow.distance = startdistance;
						follow.height = startheight;
					}
				}
				if (!MapChooser.player2Dead)
				{
					GameObject player = GameObject.Find("Players/Player2");
					if (player)
					{
						follow.target = player.transform;
					}
					else
					{
						follow.target = camtarget;
						follow.distance = startdistance;
						follow.height = startheight;
					}
				}
				if (!MapChooser.player3Dead)
				{
					GameObject player = GameObject.Find("Players/Player3");
					if (player)
					{
						follow.target = player.transform;
					}
					else
					{
						follow.target = camtarget;
						follow.distance = startdistance;
						follow.height = startheight;
					}
				}
				if (!MapChooser.player4Dead)
				{
					GameObject player = GameObject.Find("Players/Player4");
					if (player)
					{
						follow.target = player.transform;
					}
					else
					{
						follow.target = camtarget;
						follow.distance = startdistance;
						follow.height = startheight;
					}
				}

				toggle.localPosition = new Vector3(toggle.localPosition.x, 8f, toggle.localPosition.z);

				// Framing presets, as distance and height: -30 and -10 during the intro window,
				// during placement, or at heights above 13; -32 and -2 while driving; -31 and 0
				// when no L2 flag is set; otherwise -40 and -4.
				if ((HerdSystem.time < 15f && (MapManager.currentMap <= 9)) || Place.placing || height > 13f)
				{
					follow.distance = -30f;
					follow.height = -10;
				}
				else if (Place.placing)
				{
					follow.distance = -30f;
					follow.height = -10;
				}
				else if (Car.driver > 0)
				{
					follow.distance = -32f;
					follow.height = -2;
				}
				else if (!Players.p1L2 && !Players.p2L2 && !Players.p3L2 && !Players.p4L2)
				{
					follow.distance = -31f;
					follow.height = 0;
				}
				else
				{
					follow.distance = -40f;
					follow.height = -4;
				}
				follow.speed = 0.4f;
			}
			else
			{
				follow.target = camtarget;
				follow.distance = startdistance;
				follow.height = startheight;
			}
		}
		else
		{
			follow.target = camtarget;
			follow.distance = startdistance;
			follow.height = startheight;
		}
	}
}
