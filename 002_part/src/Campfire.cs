/*
 * Runs a cooking spot where a player standing at the fire can spend stored or carried food to
 * raise their food meter while below full health. The trigger and collision stay callbacks record
 * which of four players is touching it and open the menu, and the exit callbacks close it. Update
 * reads that state every frame to show the options panel, apply button presses and drive the fire,
 * guide arrow and soup level. The static active flag is shared by every Campfire, so one open menu
 * keeps all others from claiming a player until it is cleared. Food counts, health, upgrades and
 * button presses are all read from and written to static fields on other classes.
 */
using UnityEngine;

public class Campfire : MonoBehaviour {

	public GameObject options;
	public GameObject error;
	public GameObject fire;
	public GameObject lit;
	public GameObject arrow;
	/// <summary>
	/// Shared across every Campfire instance. It is true while some fire holds a player's menu,
	/// which stops the stay callbacks on all fires from reassigning it. It is reset in Start and
	/// whenever a button is pressed or a player leaves.
	/// </summary>
	public static bool active = false;
	/// <summary>
	/// Per-instance flag that selects the menu branch of Update.
	/// </summary>
	bool menu = false;
	/// <summary>
	/// Player number 1 to 4 last recorded by a stay callback, and 0 until one is.
	/// </summary>
	int player;
	/// <summary>
	/// Portions the pot can show or serve this frame, capped at 3 in most branches. It is
	/// recomputed every Update and drives the soup height.
	/// </summary>
	float food;

	float soupamount;
	public Transform soup;

	void Start () {
	
		// Cleared on load so a value left over from a previous scene does not lock every fire.
		active = false;
		options.transform.rotation = Quaternion.identity;

		// The light's intensity and range are set here, overriding the values placed in the scene.
		lit.GetComponent<Light>().intensity = 2.0f;
		lit.GetComponent<Light>().range = 22.0f;

		// The light object is switched off in the scene with build index 2 and on everywhere else.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2)
		{
			lit.SetActive(false);
		}
		else
		{
			lit.SetActive(true);
		}
	}
	
	void Update () {
	
		if (menu)
		{
			if (player == 1) 
			{
			
			
			
			// Food available to this player is the shared Home store plus their own raw food. For
			// example, Home 1 and raw 5 give 6, which the next line caps to food = 3.
			if ((Home.food + PlayerResources.player1rawfood) > 0)
			{
			
			
			if ((Home.food + PlayerResources.player1rawfood) > 3) {food = 3;} else {food = (Home.food + PlayerResources.player1rawfood);}
			if (!fire.activeSelf){fire.SetActive(true);}
			
			
			// This runs only when the panel is first shown, so the controller name is set once per
			// opening.
			if (!options.activeSelf)
			{
					
			options.SetActive(true);
		
			
			// Names the panel after player 1's control index: 0, 1 and 2 give PC, PS4 and XBOX,
			// and any other value keeps the name it had.
			if (Players.p1Control == 0) {options.transform.name = "PC";}
			else if (Players.p1Control == 1) {options.transform.name = "PS4";}
			else if (Players.p1Control == 2) {options.transform.name = "XBOX";}
			
											
			}
			
			// Either button serves one portion. Clearing active lets the next stay callback
			// re-check health and close the menu once the player reaches the ceiling.
			if (Players.p1Square == true || Players.p1Circle == true)
			{
				
				active = false;
				
				
				// The upgrade raises the health ceiling: serving is allowed below 18 health with
				// it and below 12 without. It also requires the player's food meter to be under 3
				// and a portion to be available.
				if (PlayerUpgrades.player1Vit == true)
				{
					if (PlayerResources.player1health < 18 && PlayerResources.player1food < 3 && food > 0)
					{
					PlayerResources.player1food ++;
						// Raw food the player carries is spent before the shared Home store.
						if (PlayerResources.player1rawfood > 0){PlayerResources.player1rawfood --;}
					else {Home.food --;}
					}
					else
					{
						// Refusal feedback is spawned at the fire's own position.
						Instantiate(error,transform.position,transform.rotation);
					}
				}
				else if (PlayerResources.player1health < 12 && PlayerResources.player1food < 3 && food > 0)
				{
					// Without the upgrade the same serving rule applies, using the lower ceiling
					// of 12.
					PlayerResources.player1food ++;
						if (PlayerResources.player1rawfood > 0){PlayerResources.player1rawfood --;}
					else {Home.food --;}
				}
				else
				{
					Instantiate(error,transform.position,transform.rotation);
				}
				
				
				
				// The flags are consumed here so one press serves at most one portion instead of
				// one per frame.
				Players.p1Square = false;
				Players.p1Circle = false;
			}
			
			
			
			}
			
			
			else
			{
			// With no food for this player, the fire and panel are hidden and food is rebuilt from
			// Home.food alone. The soup then shows at most 3 and drops to 0 when Home.food is not
			// positive.
			if (fire.activeSelf)
			{
			fire.SetActive(false);
			}
			
			if (options.activeSelf)
			{
			options.SetActive(false);
			}
			
			
			
			if (Home.food > 3)
			{
			food = 3;
			}
			else
			{
			food = Home.food;
			}
			
			if (Home.food > 0)
			{
			if (!fire.activeSelf)
			{
			fire.SetActive(true);
			}
			if (Home.food > 3)
			{
			food = 3;
			}
			else
			{
			food = Home.food;
			}
			}
			else
			{
			if (fire.activeSelf)
			{
			fire.SetActive(false);
			}
			food = 0;
			}
			
			
			
			}
		
		}
		
		
		// Players 2 to 4 repeat the player 1 logic, each with their own raw food, control index,
		// buttons, upgrade and health fields.
		if (player == 2) 
		{
		
		
		if ((Home.food + PlayerResources.player2rawfood) > 0)
		{
		
		
		if ((Home.food + PlayerResources.player2rawfood) > 3) {food = 3;} else {food = (Home.food + PlayerResources.player2rawfood);}
		if (!fire.activeSelf){fire.SetActive(true);}
		
		
		if (!options.activeSelf)
		{
				
		options.SetActive(true);
	
		
		if (Players.p2Control == 0) {options.transform.name = "PC";}
		else if (Players.p2Control == 1) {options.transform.name = "PS4";}
		else if (Players.p2Control == 2) {options.transform.name = "XBOX";}
		
										
		}
		
		
		
		if (Players.p2Square == true || Players.p2Circle == true)
		{
			
			active = false;
			
			
			if (PlayerUpgrades.player2Vit == true)
			{
				if (PlayerResources.player2health < 18 && PlayerResources.player2food < 3 && food > 0)
				{
				// Player 2's meter rises by one, paid from player 2's raw food first and then from
				// Home.
				PlayerResources.player2food ++;
					if (PlayerResources.player2rawfood > 0){PlayerResources.player2rawfood --;}
				else {Home.food --;}
				}
				else
				{
					Instantiate(error,transform.position,transform.rotation);
				}
			}
			else if (PlayerResources.player2health < 12 && PlayerResources.player2food < 3 && food > 0)
			{
				PlayerResources.player2food ++;
					if (PlayerResources.player2rawfood > 0){PlayerResources.player2rawfood --;}
				else {Home.food --;}
			}
			else
			{
				Instantiate(error,transform.position,transform.rotation);
			}
			
			
			
			Players.p2Square = false;
			Players.p2Circle = false;
			}
		
		
		}
		
		
		else
		{
		if (fire.activeSelf)
		{
		fire.SetActive(false);
		}
		
		if (options.activeSelf)
		{
		options.SetActive(false);
		}
		
		
		
		if (Home.food > 3)
		{
		food = 3;
		}
		else
		{
		food = Home.food;
		}
		
		if (Home.food > 0)
		{
		if (!fire.activeSelf)
		{
		fire.SetActive(true);
		}
		if (Home.food > 3)
		{
		food = 3;
		}
		else
		{
		food = Home.food;
		}
		}
		else
		{
		if (fire.activeSelf)
		{
		fire.SetActive(false);
		}
		food = 0;
		}
		
		
		
		}
		
		}
		
		
		
		
		// Same flow as player 1, using player 3's fields.
		if (player == 3) 
		{
		
		
		if ((Home.food + PlayerResources.player3rawfood) > 0)
		{
		
		
		if ((Home.food + PlayerResources.player3rawfood) > 3) {food = 3;} else {food = (Home.food + PlayerResources.player3rawfood);}
		if (!fire.activeSelf){fire.SetActive(true);}
		
		
		if (!options.activeSelf)
		{
				
		options.SetActive(true);
	
		
		if (Players.p3Control == 0) {options.transform.name = "PC";}
		else if (Players.p3Control == 1) {options.transform.name = "PS4";}
		else if (Players.p3Control == 2) {options.transform.name = "XBOX";}
		
										
		}
		
		
		
		if (Players.p3Square == true || Players.p3Circle == true)
		{
			
			active = false;
			
			
			if (PlayerUpgrades.player3Vit == true)
			{
				if (PlayerResources.player3health < 18 && PlayerResources.player3food < 3 && food > 0)
				{
				PlayerResources.player3food ++;
					if (PlayerResources.player3rawfood > 0){PlayerResources.player3rawfood --;}
				else {Home.food --;}
				}
				else
				{
					Instantiate(error,transform.position,transform.rotation);
				}
			}
			else if (PlayerResources.player3health < 12 && PlayerResources.player3food < 3 && food > 0)
			{
				PlayerResources.player3food ++;
					if (PlayerResources.player3rawfood > 0){PlayerResources.player3rawfood --;}
				else {Home.food --;}
			}
			else
			{
				Instantiate(error,transform.position,transform.rotation);
			}
			
			
			
			Players.p3Square = false;
			Players.p3Circle = false;
			}
		
		
		}
		
		
		else
		{
		if (fire.activeSelf)
		{
		fire.SetActive(false);
		}
		
		if (options.activeSelf)
		{
		options.SetActive(false);
		}
		
		
		
		if (Home.food > 3)
		{
		food = 3;
		}
		else
		{
		food = Home.food;
		}
		
		if (Home.food > 0)
		{
		if (!fire.activeSelf)
		{
		fire.SetActive(true);
		}
		if (Home.food > 3)
		{
		food = 3;
		}
		else
		{
		food = Home.food;
		}
		}
		else
		{
		if (fire.activeSelf)
		{
		fire.SetActive(false);
		}
		food = 0;
		}
		
		
		
		}
		
		}
		
		
		
		
		// Same flow as player 1, using player 4's fields.
		if (player == 4) 
		{
		
		
		if ((Home.food + PlayerResources.player4rawfood) > 0)
		{
		
		
		if ((Home.food + PlayerResources.player4rawfood) > 3) {food = 3;} else {food = (Home.food + PlayerResources.player4rawfood);}
		if (!fire.activeSelf){fire.SetActive(true);}
		
		
		if (!options.activeSelf)
		{
				
		options.SetActive(true);
	
		
		if (Players.p4Control == 0) {options.transform.name = "PC";}
		else if (Players.p4Control == 1) {options.transform.name = "PS4";}
		else if (Players.p4Control == 2) {options.transform.name = "XBOX";}
		
										
		}
		
		
		
		if (Players.p4Square == true || Players.p4Circle == true)
		{
			
			active = false;
			
			
			if (PlayerUpgrades.player4Vit == true)
			{
				if (PlayerResources.player4health < 18 && PlayerResources.player4food < 3 && food > 0)
				{
				PlayerResources.player4food ++;
					if (PlayerResources.player4rawfood > 0){PlayerResources.player4rawfood --;}
				else {Home.food --;}
				}
				else
				{
					Instantiate(error,transform.position,transform.rotation);
				}
			}
			else if (PlayerResources.player4health < 12 && PlayerResources.player4food < 3 && food > 0)
			{
				PlayerResources.player4food ++;
					if (PlayerResources.player4rawfood > 0){PlayerResources.player4rawfood --;}
				else {Home.food --;}
			}
			else
			{
				Instantiate(error,transform.position,transform.rotation);
			}
			
			
			
			Players.p4Square = false;
			Players.p4Circle = false;
			}
		
		
		}
		
		
		else
		{
		if (fire.activeSelf)
		{
		fire.SetActive(false);
		}
		
		if (options.activeSelf)
		{
		options.SetActive(false);
		}
		
		
		
		if (Home.food > 3)
		{
			food = 3;
		}
		else
		{
			food = Home.food;
		}
		
		if (Home.food > 0)
		{
		if (!fire.activeSelf)
		{
			fire.SetActive(true);
		}
		if (Home.food > 3)
		{
			food = 3;
		}
		else
		{
			food = Home.food;
		}
		}
		else
		{
		if (fire.activeSelf)
		{
			fire.SetActive(false);
		}
		food = 0;
		}
		}
		
		}
		
		// The guide arrow is hidden whenever a menu is open.
		if (arrow)
		{
			if (arrow.activeSelf)
			{	arrow.SetActive(false); }
		}

		
		
		
		
		
		
		
		}
		else
		{
			
			// Outside the menu, the arrow points player 1 to the fire only when player 1 is alive
			// and below 10 health, food exists in Home or in player 1's raw food, the end game has
			// not begun and the tutorial objective is past 22. Other players' state does not
			// affect it.
			if (MapChooser.player1Dead == false && PlayerResources.player1health < 10 && Home.food > 0 && Monolith.endgame == false && TutorialQuest.objective > 22 || MapChooser.player1Dead == false && PlayerResources.player1health < 10 && PlayerResources.player1rawfood > 0 && Monolith.endgame == false && TutorialQuest.objective > 22)
			{
			if (arrow)
			{
			if (!arrow.activeSelf)
			{	arrow.SetActive(true); }
			}
			}
			else
			{
			if (arrow)
			{
			if (arrow.activeSelf)
			{	arrow.SetActive(false); }
			}
			}
			
			
			if (options.activeSelf)
			{
			options.SetActive(false);
			}
			
			// With stored food the fire burns and food shows up to 3 portions of it.
			if (Home.food > 0)
			{
			if (!fire.activeSelf)
			{
			fire.SetActive(true);
			}
			if (Home.food > 3)
			{
			food = 3;
			}
			else
			{
			food = Home.food;
			}
			}
			else
			{
			if (fire.activeSelf)
			{
			fire.SetActive(false);
			}
			// With no stored food the fire goes out and food becomes Home.food plus all four
			// players' raw food, uncapped. For example, Home 0 with raw 2, 0, 1 and 0 gives 3.
			food = (Home.food + PlayerResources.player1rawfood + PlayerResources.player2rawfood + PlayerResources.player3rawfood + PlayerResources.player4rawfood);
			}
		}
	
	
	// The soup mesh's Y scale follows food through Remap with bounds 0 to 3 and 0 to 0.35. The
	// clamp holds it at 0.35 at most, since the uncapped branch can push food past 3.
	soupamount = food.Remap(0,3,0,0.35f);
	
	if (soupamount > 0.35f)
	{
	soupamount = 0.35f;
	}
	
	soup.localScale = new Vector3(soup.localScale.x,soupamount,soup.localScale.z);
	}
	
	
	
	/// <summary>
	/// Runs each physics step while a player touches the solid collider, but only after tutorial
	/// objective 23 and while no fire holds a menu. It records which player it is by object name
	/// and opens the menu unless that player's health equals the ceiling exactly, 18 with the
	/// upgrade or 12 without. At the ceiling it closes the menu instead.
	/// </summary>
	void OnCollisionStay(Collision hit)
    {
	if (hit.gameObject.CompareTag("Player") && TutorialQuest.objective > 23 && active == false)
	{
		
		// Names are checked one after another, so a Player-tagged object with any other name sets
		// nothing.
		if (hit.gameObject.transform.name == "Player1") 
		{
			player = 1;
			if (PlayerUpgrades.player1Vit == true)
            {
                if (PlayerResources.player1health != 18){menu = true; active = true;}
                else{menu = false; active = false;}
            }
            else
            {
                if (PlayerResources.player1health != 12){menu = true; active = true;}
                else{menu = false; active = false;}
            }
			
			
		}
		
		if (hit.gameObject.transform.name == "Player2") 
		{
			player = 2;
			if (PlayerUpgrades.player2Vit == true)
            {
                if (PlayerResources.player2health != 18){menu = true; active = true;}
                else{menu = false; active = false;}
            }
            else
            {
                if (PlayerResources.player2health != 12){menu = true; active = true;}
                else{menu = false; active = false;}
            }	
		}
		
		
		if (hit.gameObject.transform.name == "Player3") 
		{
			player = 3;
			if (PlayerUpgrades.player3Vit == true)
            {
                if (PlayerResources.player3health != 18){menu = true; active = true;}
                else{menu = false; active = false;}
            }
            else
            {
                if (PlayerResources.player3health != 12){menu = true; active = true;}
                else{menu = false; active = false;}
            }
			
		}
		
		if (hit.gameObject.transform.name == "Player4") 
		{
			player = 4;
			if (PlayerUpgrades.player4Vit == true)
            {
                if (PlayerResources.player4health != 18){menu = true; active = true;}
                else{menu = false; active = false;}
            }
            else
            {
                if (PlayerResources.player4health != 12){menu = true; active = true;}
                else{menu = false; active = false;}
            }	
		}
		
	}
	
		
	}
	
	/// <summary>
	/// Any Player-tagged object leaving while a menu is held closes it, whether or not it is the
	/// player recorded in player.
	/// </summary>
	void OnCollisionExit(Collision hit)
    {
		
		
	if (hit.gameObject.CompareTag("Player") && active == true)
	{
		
			menu = false;
			active = false;
	}
	
	
	}
	
	
	
	
	/// <summary>
	/// Same selection as the collision version, for trigger colliders, so the fire responds with
	/// either kind of collider.
	/// </summary>
	void OnTriggerStay(Collider hit)
    {
	if (hit.gameObject.CompareTag("Player") && TutorialQuest.objective > 23 && active == false)
	{
		
		if (hit.gameObject.transform.name == "Player1") 
		{
			player = 1;
			if (PlayerUpgrades.player1Vit == true)
            {
                if (PlayerResources.player1health != 18){menu = true; active = true;}
                else{menu = false; active = false;}
            }
            else
            {
                if (PlayerResources.player1health != 12){menu = true; active = true;}
                else{menu = false; active = false;}
            }
			
			
		}
		
		if (hit.gameObject.transform.name == "Player2") 
		{
			player = 2;
			if (PlayerUpgrades.player2Vit == true)
            {
                if (PlayerResources.player2health != 18){menu = true; active = true;}
                else{menu = false; active = false;}
            }
            else
            {
                if (PlayerResources.player2health != 12){menu = true; active = true;}
                else{menu = false; active = false;}
            }	
		}
		
		
		if (hit.gameObject.transform.name == "Player3") 
		{
			player = 3;
			if (PlayerUpgrades.player3Vit == true)
            {
                if (PlayerResources.player3health != 18){menu = true; active = true;}
                else{menu = false; active = false;}
            }
            else
            {
                if (PlayerResources.player3health != 12){menu = true; active = true;}
                else{menu = false; active = false;}
            }
			
		}
		
		if (hit.gameObject.transform.name == "Player4") 
		{
			player = 4;
			if (PlayerUpgrades.player4Vit == true)
            {
                if (PlayerResources.player4health != 18){menu = true; active = true;}
                else{menu = false; active = false;}
            }
            else
            {
                if (PlayerResources.player4health != 12){menu = true; active = true;}
                else{menu = false; active = false;}
            }	
		}
		
	}
	
		
	}
	
	/// <summary>
	/// Trigger counterpart of the collision exit: it closes the menu and releases the shared lock.
	/// </summary>
	void OnTriggerExit(Collider hit)
    {
		
		
	if (hit.gameObject.CompareTag("Player") && active == true)
	{
		
			menu = false;
			active = false;
	}
	
	
	}
	
	
	
}
