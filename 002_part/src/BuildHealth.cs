/*
 * Runs one placed structure: at start it loads its costs, required level and health from a
 * CSVTable by item number, and a tower also spawns the first selected survivor not yet placed.
 * Each frame Update gates a button prompt for the player touching it. Square removes the structure
 * with a refund through Return, or opens settings on the home. Circle pays through Cost and
 * replaces the object with its upgrade prefab. Bite-tagged triggers wear health down until the
 * object destroys itself. On the home, touching players' carried resource and raw food drain into
 * Home one unit per tick through the Fill methods and Delay. Static flags shared by every instance
 * (active, the survivor types, the filling flags) coordinate structures with each other.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class BuildHealth : MonoBehaviour
{
    /// <summary>
    /// Player number 1 to 4 now using this structure. The collision and trigger handlers set it
    /// from the touching object's name, Update reads it to pick whose buttons open the prompt, and
    /// Cost reads it to pick whose carried pool pays.
    /// </summary>
    public int player = 1;
    /// <summary>
    /// Health as loaded by ReadCSV in Start, for non-home structures. Update puts health back to
    /// this value each time the prompt phase opens.
    /// </summary>
    private float startHealth;
    /// <summary>
    /// Defaults to 3. ReadCSV overwrites it for items 5 to 22 when a CSVTable is present. Below 3
    /// Update zooms the camera here, and at 0 or below the object is destroyed.
    /// </summary>
    public float health = 3;
    /// <summary>
    /// Prefab spawned where the structure stood when health reaches 0.
    /// </summary>
    [DontSaveMember]
    public GameObject destroyed;
    /// <summary>
    /// Damage cooldown latch. Set on a Bite hit and cleared two seconds later by CoolDown, so a
    /// Bite that stays inside the trigger costs one health per two seconds.
    /// </summary>
    private bool cool;
    /// <summary>
    /// True while a player stands at this structure and may see its prompt. Update only shows
    /// options while this is set, and every exit path clears it together with the static active.
    /// </summary>
    private bool menu;
    /// <summary>
    /// Prompt object shown to the current player; Update renames it after that player's control
    /// scheme.
    /// </summary>
    [DontSaveMember]
    public GameObject options;
    /// <summary>
    /// Prefab spawned in place of the structure when a player removes it with Square.
    /// </summary>
    [DontSaveMember]
    public GameObject move;
    /// <summary>
    /// Prefab that Cost spawns in place of this object after a successful purchase, so each tier
    /// points to the next.
    /// </summary>
    [DontSaveMember]
    public GameObject upgrade;

    /// <summary>
    /// dontDel makes the object ignore Bite damage; noUpgrade blocks the Circle action; home marks
    /// the base structure, which mirrors the static Home state and accepts deposits.
    /// </summary>
    public bool dontDel, noUpgrade, home;
    /// <summary>
    /// Per-player deposit flags. True means nothing is left to move for that pool. Collision with a
    /// player clears both of that player's flags, and the Fill methods set each back once that pool
    /// is empty.
    /// </summary>
    bool player1resourceFilled = true, player1foodFilled = true, player2resourceFilled = true, player2foodFilled = true, player3resourceFilled = true, player3foodFilled = true, player4resourceFilled = true, player4foodFilled = true;
    /// <summary>
    /// Shown only on the home, and only outside the phases in which Update hides the prompt.
    /// </summary>
    [DontSaveMember]
    public GameObject resources;
    /// <summary>
    /// Indicator on the home; Update turns it on while any player carries goods and is not
    /// mid-deposit here.
    /// </summary>
    [DontSaveMember]
    public GameObject lit;
    /// <summary>
    /// food and resource are the build price from the CSV, refunded by Return and charged by Cost
    /// for items 1 to 4. upgradeCost is the price of the next tier, charged for items 5 to 21.
    /// level is the Home.level the purchase needs.
    /// </summary>
    int food, resource, upgradeCost, level;
    int tentCost, hutCost, metalHutCost;
    /// <summary>
    /// Item number that picks the CSV rows in ReadCSV and the branch in Cost and Return: 1 uses
    /// food, 2 to 4 resource, 5 to 12 are fence tiers in pairs, 13 to 18 tower tiers, 19 to 22 the
    /// bed, tent and hut chain.
    /// </summary>
    public int item;
    /// <summary>
    /// Latch so Show starts once each time health falls below 3; it resets when health is 3 or
    /// more.
    /// </summary>
    bool show;
    /// <summary>
    /// Deposit throttle shared by all four Fill methods. It stays true for the 0.05 seconds of
    /// Delay, so at most one Fill call moves goods per tick.
    /// </summary>
    bool count;
    /// <summary>
    /// Marks the bed stage. A bed never opens a prompt, ignores Square, and while set Update starts
    /// the Destroyed coroutine.
    /// </summary>
    public bool bed;
    [DontSaveMember]
    public BuildAvailable build;
    [DontSaveMember]
    public GameObject error;
    [DontSaveMember]
    public GameObject upgradeSound;
    /// <summary>
    /// Shared across every instance: while true, no structure's contact handlers assign a player or
    /// open a prompt, so only one prompt is claimed at a time.
    /// </summary>
    public static bool active;

    /// <summary>
    /// Parent for upgrade prefabs, looked up by absolute path in Start; Cost needs it found before
    /// any purchase.
    /// </summary>
    GameObject buildparent;

    /// <summary>
    /// When set, Start places a survivor on this structure.
    /// </summary>
    public bool tower;
    /// <summary>
    /// Survivor prefabs. Start reads indexes 1 to 11, in the same order as the static type flags
    /// below.
    /// </summary>
    [DontSaveMember]
    public GameObject[] survivors;
    /// <summary>
    /// Set once a survivor of that type has been placed on some tower, so later towers skip it.
    /// Start tries the types in the order listed here and places the first one that CharacterSelect
    /// enabled and no tower holds yet.
    /// </summary>
    public static bool sheriff, farmer, counselor, drunk, housewife, jock, nurse, girlscout, gravedigger, mountainman, grimkey;
    /// <summary>
    /// Latch so one tower spawns at most one survivor in Start.
    /// </summary>
    bool spawned;
    Vector3 towerpos;
    /// <summary>
    /// Survivor stationed on this tower. Cost hands it to the upgraded tower, and removal marks it
    /// with nobody.
    /// </summary>
    GameObject survivor;

    /// <summary>
    /// True while that player's deposit at the home still has goods left to move; written only by
    /// the matching Fill method.
    /// </summary>
    public static bool fillingOne, fillingTwo, fillingThree, fillingFour;

    /// <summary>
    /// Latch so health is restored once per opening of the prompt phase; cleared whenever Update
    /// hides the prompt.
    /// </summary>
    bool resethealth;
    /// <summary>
    /// Warning prefabs for missing resource, food or home level. The SP variants are used when
    /// Game.language is above 1, and all are spawned at the warning object's transform.
    /// </summary>
    [DontSaveMember]
    public GameObject needr;
    [DontSaveMember]
    public GameObject needrSP;
    [DontSaveMember]
    public GameObject needf;
    [DontSaveMember]
    public GameObject needfSP;
    [DontSaveMember]
    public GameObject needh;
    [DontSaveMember]
    public GameObject needhSP;
    [DontSaveMember]
    public GameObject warning;

    void Awake()
    {
    }

	// Use this for initialization
	void Start ()
    {
        // campan is used only by Show to aim the zoom. It stays null when no object named Cameras
        // exists.
        GameObject camHolder = GameObject.Find("Cameras");
        if (camHolder)
            campan = camHolder.GetComponent<CameraPan>();

        // Skipped when a survivor is already set. Cost fills that field on a new upgraded tower
        // before its Start runs, so an upgrade keeps its old survivor and does not spawn a second.
        // Example: sheriff and farmer both selected and the sheriff already placed by another
        // tower, so this tower gets survivors[2].
        if (tower && !survivor && !spawned)
        {
            // Survivors stand at a fixed world height of 5.5 above the tower's ground position;
            // Cost uses the same height after an upgrade.
            towerpos = new Vector3(transform.position.x, 5.5f, transform.position.z);
            if (!sheriff && CharacterSelect.sheriff)
            {
                survivor = Instantiate(survivors[1], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                // Parented to the tower's parent rather than to the tower. Destroying the tower
                // therefore leaves the survivor in the scene, where Cost can hand it on.
                survivor.transform.parent = transform.parent;
                sheriff = true;
                spawned = true;
            }
            else if (!farmer && CharacterSelect.farmer)
            {
                survivor = Instantiate(survivors[2], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent; farmer = true;
                spawned = true;
            }
            else if (!counselor && CharacterSelect.counselor)
            {
                survivor = Instantiate(survivors[3], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent; counselor = true;
                spawned = true;
            }
            else if (!drunk && CharacterSelect.drunk)
            {
                survivor = Instantiate(survivors[4], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent; drunk = true;
                spawned = true;
            }
            else if (!housewife && CharacterSelect.housewife)
            {
                survivor = Instantiate(survivors[5], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent; housewife = true;
                spawned = true;
            }
            else if (!jock && CharacterSelect.jock)
            {
                survivor = Instantiate(survivors[6], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent; jock = true;
                spawned = true;
            }
            else if (!nurse && CharacterSelect.nurse)
            {
                survivor = Instantiate(survivors[7], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent; nurse = true;
                spawned = true;
            }
            else if (!girlscout && CharacterSelect.girlscout)
            {
                survivor = Instantiate(survivors[8], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent; girlscout = true;
                spawned = true;
            }
            else if (!gravedigger && CharacterSelect.gravedigger)
            {
                survivor = Instantiate(survivors[9], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent; gravedigger = true;
                spawned = true;
            }
            else if (!mountainman && CharacterSelect.mountainman)
            {
                survivor = Instantiate(survivors[10], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent; mountainman = true;
                spawned = true;
            }
            else if (!grimkey && CharacterSelect.grimkey)
            {
                survivor = Instantiate(survivors[11], towerpos, transform.rotation);
                survivor.GetComponent<TowerNPC>().tower = gameObject;
                survivor.transform.parent = transform.parent;
                grimkey = true;
                spawned = true;
            }
            
        }
        // Absolute path lookup; it returns null when that hierarchy is absent, and Cost parents
        // every upgrade under it.
        buildparent = GameObject.Find("/WorldConstant/Hide/BUILD");
        // The name Home also makes Name leave this object's name alone.
        if (home)
            transform.name = "Home";
        options.transform.rotation = Quaternion.identity;
        // ReadCSV runs before the health branch below so that startHealth captures the CSV health
        // and not the inspector default.
        ReadCSV();

        // The home reads the shared Home.health, which Update keeps in sync, so a new home object
        // spawned by an upgrade starts with the damage the old one had.
        if(home)
            health = Home.health;
        else
            startHealth = health;
        Name();
    }
    /// <summary>
    /// Non-home structures are named "Item" plus their item number, for example Item13 for the
    /// first tower tier.
    /// </summary>
    void Name()
    {
        if(transform.name != "Home")
            transform.name = "Item" + item;
    }
	private void ReadCSV()
	{
		// Defaulting to the current Home.level makes the level check in Cost pass for items 1 to
		// 4, which read no level row. Example: Home.level 2 at placement gives level 2, and Cost
		// needs Home.level >= 2.
		level = Home.level;
		CSVTable csv = GetComponent<CSVTable>();
		// Without a CSVTable every cost stays 0 and health keeps its inspector value, so Cost's
		// affordability checks pass with nothing paid.
		if(csv)
		{
			// int.Parse throws on a cell that is not a whole number, which would stop ReadCSV
			// partway and leave later fields unset.
			if(item == 1)
				food = int.Parse(csv.Find_id("Corn_Cost").value);
			else if(item == 2)
				resource = int.Parse(csv.Find_id("Tree_Cost").value);
			else if(item == 3)
				resource = int.Parse(csv.Find_id("Wood_Spikes_Cost").value);
			else if(item == 4)
				resource = int.Parse(csv.Find_id("Trap_Cost").value);
			else if(item == 5)//level 1 fence
			{
				// Both items of a tier read the same rows. level and resource describe this tier,
				// and upgradeCost is the next tier's build price. Example: a wood fence refunds
				// Wood_Fence_Cost when removed and charges Wood_Reinforced_Cost when upgraded.
				level = int.Parse(csv.Find_id("Wood_Fence_Level").value);
				resource = int.Parse(csv.Find_id("Wood_Fence_Cost").value);
				// Floats parse with the invariant culture, so a value such as 2.5 reads the same
				// whatever the machine's regional settings.
				health = float.Parse(csv.Find_id("Wood_Fence_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Wood_Reinforced_Cost").value);
			}
			else if(item == 6)//level 1 fence
			{
				level = int.Parse(csv.Find_id("Wood_Fence_Level").value);
				resource = int.Parse(csv.Find_id("Wood_Fence_Cost").value);
				health = float.Parse(csv.Find_id("Wood_Fence_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Wood_Reinforced_Cost").value);
			}
			else if(item == 7)//level 2 fence
			{
				level = int.Parse(csv.Find_id("Wood_Reinforced_Level").value);
				resource = int.Parse(csv.Find_id("Wood_Reinforced_Cost").value);
				health = float.Parse(csv.Find_id("Wood_Reinforced_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Chainlink_Cost").value);
			}
			else if(item == 8)//level 2 fence
			{
				level = int.Parse(csv.Find_id("Wood_Reinforced_Level").value);
				resource = int.Parse(csv.Find_id("Wood_Reinforced_Cost").value);
				health = float.Parse(csv.Find_id("Wood_Reinforced_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Chainlink_Cost").value);
			}
			else if(item == 9)//level 3 fence
			{
				level = int.Parse(csv.Find_id("Metal_Chainlink_Level").value);
				resource = int.Parse(csv.Find_id("Metal_Chainlink_Cost").value);
				health = float.Parse(csv.Find_id("Metal_Chainlink_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
			}
			else if(item == 10)//level 3 fence
			{
                level = int.Parse(csv.Find_id("Metal_Chainlink_Level").value);
				resource = int.Parse(csv.Find_id("Metal_Chainlink_Cost").value);
				health = float.Parse(csv.Find_id("Metal_Chainlink_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
			}
			else if(item == 11)//level 4 fence
			{
				// The top fence tier reads its own Metal_Wall_Cost as upgradeCost.
				level = int.Parse(csv.Find_id("Metal_Wall_Level").value);
				resource = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
				health = float.Parse(csv.Find_id("Metal_Wall_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
			}
			else if(item == 12)//level 4 fence
			{
				level = int.Parse(csv.Find_id("Metal_Wall_Level").value);
				resource = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
				health = float.Parse(csv.Find_id("Metal_Wall_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
			}
			else if(item == 13)
			{
				// Towers chain Wood_Tower01, 02, 03, then Metal_Tower01, 02, 03. Each tier reads
				// the next tier's cost as upgradeCost, and the last reads its own.
				level = int.Parse(csv.Find_id("Wood_Tower01_Level").value);
				resource = int.Parse(csv.Find_id("Wood_Tower01_Cost").value);
				health = float.Parse(csv.Find_id("Wood_Tower01_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Wood_Tower02_Cost").value);
			}
			else if(item == 14)
			{
				level = int.Parse(csv.Find_id("Wood_Tower02_Level").value);
				resource = int.Parse(csv.Find_id("Wood_Tower02_Cost").value);
				health = float.Parse(csv.Find_id("Wood_Tower02_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Wood_Tower03_Cost").value);
			}
			else if(item == 15)
			{
				level = int.Parse(csv.Find_id("Wood_Tower03_Level").value);
				resource = int.Parse(csv.Find_id("Wood_Tower03_Cost").value);
				health = float.Parse(csv.Find_id("Wood_Tower03_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Tower01_Cost").value);
			}
			else if(item == 16)
			{
				level = int.Parse(csv.Find_id("Metal_Tower01_Level").value);
				resource = int.Parse(csv.Find_id("Metal_Tower01_Cost").value);
				health = float.Parse(csv.Find_id("Metal_Tower01_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Tower02_Cost").value);
			}
			else if(item == 17)
			{
				level = int.Parse(csv.Find_id("Metal_Tower02_Level").value);
				resource = int.Parse(csv.Find_id("Metal_Tower02_Cost").value);
				health = float.Parse(csv.Find_id("Metal_Tower02_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Tower03_Cost").value);
			}
			else if(item == 18)
			{
                level = int.Parse(csv.Find_id("Metal_Tower03_Level").value);
                resource = int.Parse(csv.Find_id("Metal_Tower03_Cost").value);
				health = float.Parse(csv.Find_id("Metal_Tower03_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Tower03_Cost").value);
			}
			else if(item == 19)
			{ //bed to tent upgrade
				// The bed sets no resource or level, so Return refunds nothing for it. Cost for
				// item 19 ignores upgradeCost and swaps the bed for the tent for free.
				health = float.Parse(csv.Find_id("Bed_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Wood_Tent_Cost").value);
			}

			else if(item == 20)
			{// tent to hut upgrade
				// Hut-chain items keep level as Home.level; Cost for items 20 and 21 performs no
				// level check and raises Home.level instead.
				resource = int.Parse(csv.Find_id("Wood_Tent_Cost").value);
				health = float.Parse(csv.Find_id("Wood_Tent_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Wood_Hut_Cost").value);
			}
			else if(item == 21)
			{ //hut to metal hut upgrade
				resource = int.Parse(csv.Find_id("Wood_Hut_Cost").value);
				health = float.Parse(csv.Find_id("Wood_Hut_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Hut_Cost").value);
			}

			else if (item == 22)
			{ //metal hut to x hut upgrade
				resource = int.Parse(csv.Find_id("Metal_Hut_Cost").value);
				health = float.Parse(csv.Find_id("Metal_Hut_Health").value, CultureInfo.InvariantCulture);
				upgradeCost = int.Parse(csv.Find_id("Metal_Hut_Cost").value);
			}
		}
	}
    /// <summary>
    /// Five seconds after starting, runs Cost, which for the bed item swaps it for its upgrade
    /// without charging, and then sets Home.reset.
    /// </summary>
    IEnumerator Destroyed()
    {
        // Update starts this coroutine while bed is set; the first run to finish destroys the bed
        // through Cost.
        yield return new WaitForSeconds(5);
        Cost();
        Home.reset = true;
    }
	// Update is called once per frame
	void Update ()
    {
        if (home)
        {
            // Mirrors this home's health into the shared static, which Start reads when a
            // replacement home spawns.
            Home.health = health;
            // Lights the indicator while some player carries raw food or resource and that
            // player's matching flag is true, meaning no deposit of it is running here now.
            if (PlayerResources.player1rawfood > 0 && player1foodFilled
                || PlayerResources.player1resource > 0 && player1resourceFilled
                || PlayerResources.player2rawfood > 0 && player2foodFilled
                || PlayerResources.player2resource > 0 && player2resourceFilled
                || PlayerResources.player3rawfood > 0 && player3foodFilled
                || PlayerResources.player3resource > 0 && player3resourceFilled
                || PlayerResources.player4rawfood > 0 && player4foodFilled
                || PlayerResources.player4resource > 0 && player4resourceFilled)
            {
                if (!lit.activeSelf)
                {
                    lit.SetActive(true);
                }
            }
            else
            {
                if (lit.activeSelf)
                {
                    lit.SetActive(false);
                }
            }
        }

        // Each Fill call returns at once while the shared count throttle is set. Because FillOne
        // is tried first, player 1 finishes depositing before player 2's goods move, and so on
        // down the order.
        if (!player1resourceFilled || !player1foodFilled)
        {
            FillOne();
        }
        if (!player2resourceFilled || !player2foodFilled)
        {
            FillTwo();
        }
        if (!player3resourceFilled || !player3foodFilled)
        {
            FillThree();
        }
        if (!player4resourceFilled || !player4foodFilled)
        {
            FillFour();
        }

        // Keeps the bed's BuildAvailable on the same player number as this object.
        if (bed && build.player != player)
            build.player = player;


        if (bed)
        {
            StartCoroutine("Destroyed");
           
        }

        // Only hut-chain items report to Home. moved is true for a chain item that is neither the
        // home nor the bed, and bed mirrors this object's bed flag.
        if (item >= 19)
        {
       
            if (!home && !bed)
            {
               
                Home.moved = true;
            }
            else
                Home.moved = false;

       
            if (bed)
                Home.bed = true;
            else
                Home.bed = false;
            
        }
        // Prompt-off phases: herd time below 15, endgame, tutorial objective below 15 or from 16
        // to 20, or an active campfire. && binds tighter than ||, so the 16 to 20 range is a
        // single test.
        if (HerdSystem.time < 15 || Monolith.endgame || TutorialQuest.objective < 15 || 
            TutorialQuest.objective >= 16 && TutorialQuest.objective <= 20 || Campfire.active)
        {
            if (home && resources.activeSelf)
                resources.SetActive(false);
            // Tutorial objectives 24 to 27 also release the home's claim on the prompt, clearing
            // the shared active flag.
            if (TutorialQuest.objective > 23 && TutorialQuest.objective < 28 && home)
            {
                menu = false;
                active = false;
            }
            if (options.activeSelf)
                options.SetActive(false);
            // Arms the one-time health restore for the next time this phase ends.
            resethealth = false;
        }
        else
        {
            // Runs once per opening of the prompt phase. Example: a fence loaded with 5 health and
            // bitten down to 2 returns to 5, and the home returns to Home.healthMax.
            if (!resethealth)
            {
                if (home)
                    health = Home.healthMax;
                else
                    health = startHealth;
                resethealth = true;
            }
            if (home && !resources.activeSelf)
                resources.SetActive(true);
            // The prompt shows only when a player has claimed this structure and nobody has a
            // settings box open or L2 held.
            if (menu && !PlayerManager.p1SettingsBox && !PlayerManager.p2SettingsBox 
                && !PlayerManager.p3SettingsBox && !PlayerManager.p4SettingsBox && !Players.p1L2 && !Players.p2L2 && !Players.p3L2 && !Players.p4L2)
            {
                // Each of the four player blocks is alike: show the prompt, then handle Square
                // (remove or settings) and Circle (upgrade) for that player's buttons.
                if (player == 1 && !Players.p1L2)
                {
                    if (!options.activeSelf)
                    {
                        options.SetActive(true);
                        // The prompt is named PC, PS4 or XBOX for control values 0, 1 and 2. Any
                        // other value keeps the name it had before.
                        if (Players.p1Control == 0)
                            options.transform.name = "PC";
                        else if (Players.p1Control == 1)
                            options.transform.name = "PS4";
                        else if (Players.p1Control == 2)
                            options.transform.name = "XBOX";
                        options.transform.rotation = Quaternion.identity;
                    }
                    // Square on a non-home, non-bed structure refunds through Return, frees the
                    // survivor, and swaps in the move prefab named "Item" plus the player number.
                    // Unity defers Destroy to the end of the frame, so the following Instantiate
                    // can still read transform.position.
                    if (Players.p1Square && !bed)
                    {
                        active = false;
                        if (home)
                        {
                            // Player 1 sets the settings box to true, while players 2 to 4 toggle
                            // theirs.
                            PlayerManager.p1SettingsBox = true;
                            if(!PlayerManager.p1SettingsBox)
                            {
                                menu = false;
                                active = false;
                            }
                        }  
                        else if(!bed)
                        {
                            Return();
                            if (survivor)
                                survivor.GetComponent<TowerNPC>().nobody = true;
                            Destroy(gameObject);
                            GameObject i = (GameObject)Instantiate(move, transform.position, Quaternion.identity);
                            i.transform.name = "Item" + player;
                        }
                        // Clearing the button flag makes one press act once, not on every frame
                        // while the menu stays open.
                        Players.p1Square = false;
                    }
                    // Circle clears active first, then buys. The home upgrade needs herd time
                    // strictly above 15. This block is reached only at time 15 or later, so at
                    // exactly 15 the press only spawns the error prefab.
                    if (Players.p1Circle && !noUpgrade)
                    {
                        active = false;
                        if (home)
						{
                            if (HerdSystem.time > 15)
                                Cost();
                            else //show not ready message
                                Instantiate(error, transform.position, transform.rotation);
						}
                        else
                            Cost();
                        // The press is consumed whether or not the purchase succeeded.
                        Players.p1Circle = false;
                    }
                }
                if (player == 2 && !Players.p2L2)
                {
                    if (!options.activeSelf)
                    {
                        options.SetActive(true);
                        if (Players.p2Control == 0)
                            options.transform.name = "PC";
                        else if (Players.p2Control == 1)
                            options.transform.name = "PS4";
                        else if (Players.p2Control == 2)
                            options.transform.name = "XBOX";
                        options.transform.rotation = Quaternion.identity;
                    }
                    // Same Square handling as player 1, except that on the home it toggles player
                    // 2's settings box.
                    if (Players.p2Square && !bed)
                    {
                        active = false;
                        if(home)
                            PlayerManager.p2SettingsBox = !PlayerManager.p2SettingsBox;
                        else if (!bed)
                        {
                            Return();
                            if (survivor)
                                survivor.GetComponent<TowerNPC>().nobody = true;
                            Destroy(gameObject);
                            GameObject i = (GameObject)Instantiate(move, transform.position, Quaternion.identity);
                            i.transform.name = "Item" + player;
                        }
                        Players.p2Square = false;
                    }
                    // Same Circle handling as player 1, using player 2's button flag.
                    if (Players.p2Circle && !noUpgrade)
                    {
                        active = false;
                        if (home)
                        {
                            if (HerdSystem.time > 15)
                                Cost();
                            else //show not ready message
                                Instantiate(error, transform.position, transform.rotation);
                        }
                        else
                            Cost();
                        Players.p2Circle = false;
                    }
                }
                if (player == 3 && !Players.p3L2)
                {
                    if (!options.activeSelf)
                    {
                        options.SetActive(true);
                        if (Players.p3Control == 0)
                            options.transform.name = "PC";
                        else if (Players.p3Control == 1)
                            options.transform.name = "PS4";
                        else if (Players.p3Control == 2)
                            options.transform.name = "XBOX";
                        options.transform.rotation = Quaternion.identity;
                    }
                    // Player 3's Square: toggles the settings box on the home, otherwise removes
                    // the structure with a refund.
                    if (Players.p3Square && !bed)
                    {
                        active = false;
                        if (home)
                            PlayerManager.p3SettingsBox = !PlayerManager.p3SettingsBox;
                        else if (!bed)
                        {
                            Return();
                            if (survivor)
                                survivor.GetComponent<TowerNPC>().nobody = true;
                            Destroy(gameObject);
                            GameObject i = (GameObject)Instantiate(move, transform.position, Quaternion.identity);
                            i.transform.name = "Item" + player;
                        }
                        Players.p3Square = false;
                    }
                    // Player 3's Circle: same timing rule for the home as the other players.
                    if (Players.p3Circle && !noUpgrade)
                    {
                        active = false;
                        if (home)
                        {
                            if (HerdSystem.time > 15)
                                Cost();
                            else //show not ready message
                                Instantiate(error, transform.position, transform.rotation);
                        }
                        else
                            Cost();
                        Players.p3Circle = false;
                    }
                }
                if (player == 4 && !Players.p4L2)
                {
                    if (!options.activeSelf)
                    {
                        options.SetActive(true);
                        if (Players.p4Control == 0)
                            options.transform.name = "PC";
                        else if (Players.p4Control == 1)
                            options.transform.name = "PS4";
                        else if (Players.p4Control == 2)
                            options.transform.name = "XBOX";
                        options.transform.rotation = Quaternion.identity;
                    }
                    // Player 4's Square: toggles the settings box on the home, otherwise removes
                    // the structure with a refund.
                    if (Players.p4Square && !bed)
                    {
                        active = false;
                        if (home)
                            PlayerManager.p4SettingsBox = !PlayerManager.p4SettingsBox;
                        else if (!bed)
                        {
                            Return();
                            if (survivor)
                                survivor.GetComponent<TowerNPC>().nobody = true;
                            Destroy(gameObject);
                            GameObject i = (GameObject)Instantiate(move, transform.position, Quaternion.identity);
                            i.transform.name = "Item" + player;
                        }
                        Players.p4Square = false;
                    }
                    // Player 4's Circle: same timing rule for the home as the other players.
                    if (Players.p4Circle && !noUpgrade)
                    {
                        active = false;
                        if (home)
						{
                            if (HerdSystem.time > 15)
                                Cost();
                            else //show not ready message
                                Instantiate(error, transform.position, transform.rotation);
						}
                        else
                            Cost();
                        Players.p4Circle = false;
                    }
                }
            }
            else
            {
                // Hides the prompt while no player has claimed this structure, or while a settings
                // box or L2 is active.
                if (options.activeSelf)
                    options.SetActive(false);
            }
        }

        // Zooms the camera here once each time health drops below 3. Example: health going 4, 2, 1
        // zooms once at 2, and only zooms again after health first returns to 3 or more.
        if (health < 3)
        {
            if (!show)
            {
                StartCoroutine("Show");
                show = true;
            }
        }
        else
            show = false;

        // popped latches so the wreck prefab, the zoom release and the home failure run once even
        // if health keeps falling before the deferred Destroy completes. Losing the home sets
        // HerdSystem.fail.
        if (health <= 0 && !popped)
        {
            Instantiate(destroyed, transform.position, transform.rotation);
            if (CameraPan.zoom)
                CameraPan.zoom = false;
            Destroy(gameObject);
            if (home)
                HerdSystem.fail = true;
            popped = true;
        }

        // Unity reports a destroyed GameObject as equal to null, so a claiming player that has
        // been destroyed or has left also releases the prompt.
        if(activePlayer == null && menu)
        {
            menu = false;
            active = false;
        }
	}
    bool popped;
    /// <summary>
    /// Points the camera zoom at this object for three seconds, then releases it unless another
    /// path already cleared it.
    /// </summary>
    IEnumerator Show()
    {
        campan.zoomtarget = transform;
        CameraPan.zoom = true;
        yield return new WaitForSeconds(3);
        if (CameraPan.zoom)
            CameraPan.zoom = false;
    }
    CameraPan campan;
    
    /// <summary>
    /// Payment rule: the player's carried pool pays if it covers the price alone. Otherwise the
    /// carried amount merges into Home and Home pays the whole price. Example: price 10, carrying
    /// 4, Home.resource 7: 4 + 7 = 11 is enough, carried becomes 0, Home becomes 11 and then 1. On
    /// success the object swaps for its upgrade prefab; on failure warnings spawn.
    /// </summary>
    void Cost()
    {
        // The survivor is detached before the branch. The tower branch reattaches it on failure or
        // hands it to the new tower on success.
        if(survivor)
        {
            survivor.GetComponent<TowerNPC>().nobody = true;
            survivor.GetComponent<TowerNPC>().tower = null;
        }
		// Item 1 is paid in raw food only, and its price is the food build cost, not upgradeCost.
		if (item == 1)
		{
            if (player == 1)
			{ //p1 is raw food
                if (PlayerResources.player1rawfood + Home.food >= food)
                {
                    if(PlayerResources.player1rawfood >= food)
                        PlayerResources.player1rawfood -= food;
                    else
                    {
                        Home.food += PlayerResources.player1rawfood;
                        PlayerResources.player1rawfood = 0;
                        Home.food -= food;
                    }
                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    // Language values up to 1 use the plain warning prefab; higher values use the
                    // SP variant.
                    if(Game.language <= 1)
                        Instantiate(needf, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needfSP, warning.transform.position, warning.transform.rotation);
                    Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 2)
			{ //p2 is raw food
                if (PlayerResources.player2rawfood + Home.food >= food)
                {
                    if (PlayerResources.player2rawfood >= food)
                        PlayerResources.player2rawfood -= food;
                    else
                    {
                        Home.food += PlayerResources.player2rawfood;
                        PlayerResources.player2rawfood = 0;
                        Home.food -= food;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Game.language <= 1)
                        Instantiate(needf, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needfSP, warning.transform.position, warning.transform.rotation);

                    Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 3)
			{ //p3 is raw food
                if (PlayerResources.player3rawfood + Home.food >= food)
                {
                    if (PlayerResources.player3rawfood >= food)
                        PlayerResources.player3rawfood -= food;
                    else
                    {
                        Home.food += PlayerResources.player3rawfood;
                        PlayerResources.player3rawfood = 0;
                        Home.food -= food;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Game.language <= 1)
                        Instantiate(needf, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needfSP, warning.transform.position, warning.transform.rotation);

                    Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 4)
			{ //p4 is raw food
                if (PlayerResources.player4rawfood + Home.food >= food)
                {
                    if (PlayerResources.player4rawfood >= food)
                        PlayerResources.player4rawfood -= food;
                    else
                    {
                        Home.food += PlayerResources.player4rawfood;
                        PlayerResources.player4rawfood = 0;
                        Home.food -= food;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Game.language <= 1)
                        Instantiate(needf, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needfSP, warning.transform.position, warning.transform.rotation);

                    Instantiate(error, transform.position, transform.rotation);
                }
			}
		}
		else if(item >= 2 && item <=4)//tree, wood spikes, trap
		{
			// Items 2 to 4 charge their own build price from resource and also need Home.level to
			// reach level, which ReadCSV set to the Home.level at placement.
			if(player == 1)
			{
                if (PlayerResources.player1resource + Home.resource >= resource && Home.level >= level)
				{
                    if (PlayerResources.player1resource >= resource)
                        PlayerResources.player1resource -= resource;
                    else
                    {
                        Home.resource += PlayerResources.player1resource;
                        PlayerResources.player1resource = 0;
                        Home.resource -= resource;
                    }
                        
							Destroy(gameObject);

							GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                            upgraded.transform.parent = buildparent.transform;
                            Instantiate(upgradeSound, transform.position, transform.rotation);
                            if (!TutorialQuest.finished)
                                TutorialQuest.upgraded++;
				}
                else
				{
                    // A refusal shows the level warning when Home.level is too low, and the
                    // resource warning when the level is met but the pools are short.
                    if(Home.level >= level)
					{
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
					}
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 2)
			{
                if (PlayerResources.player2resource + Home.resource >= resource && Home.level >= level)
                {

                    if (PlayerResources.player2resource >= resource)
                        PlayerResources.player2resource -= resource;
                    else
                    {
                        Home.resource += PlayerResources.player2resource;
                        PlayerResources.player2resource = 0;
                        Home.resource -= resource;
                    }
                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);

                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Home.level >= level)
                    {
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    }
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 3)
			{
                if (PlayerResources.player3resource + Home.resource >= resource && Home.level >= level)
                {

                    if (PlayerResources.player3resource >= resource)
                        PlayerResources.player3resource -= resource;
                    else
                    {
                        Home.resource += PlayerResources.player3resource;
                        PlayerResources.player3resource = 0;
                        Home.resource -= resource;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Home.level >= level)
                    {
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    }
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 4)
			{
                if (PlayerResources.player4resource + Home.resource >= resource && Home.level >= level)
                {

                    if (PlayerResources.player4resource >= resource)
                        PlayerResources.player4resource -= resource;
                    else
                    {
                        Home.resource += PlayerResources.player4resource;
                        PlayerResources.player4resource = 0;
                        Home.resource -= resource;
                    }
                    Destroy(gameObject);

					GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Home.level >= level)
                    {
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    }
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
		}
		else if(item >= 5 && item <= 12) //fences
		{
			// Fence tiers charge upgradeCost, the next tier's price. Example: a wood fence with
			// Wood_Reinforced_Cost 8, carrying 3 and Home.resource 10, passes because 3 + 10 >= 8.
			// Carried goes to 0 and Home ends at 5.
			if(player == 1)
			{
                if (PlayerResources.player1resource + Home.resource >= upgradeCost && Home.level >= level)
				{
                    if (PlayerResources.player1resource >= upgradeCost)
                        PlayerResources.player1resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player1resource;
                        PlayerResources.player1resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

					GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Home.level >= level)
                    {
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    }
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 2)
			{
                if (PlayerResources.player2resource + Home.resource >= upgradeCost && Home.level >= level)
                {

                    if (PlayerResources.player2resource >= upgradeCost)
                        PlayerResources.player2resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player2resource;
                        PlayerResources.player2resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);

                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Home.level >= level)
                    {
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    }
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 3)
			{
                if (PlayerResources.player3resource + Home.resource >= upgradeCost && Home.level >= level)
                {

                    if (PlayerResources.player3resource >= upgradeCost)
                        PlayerResources.player3resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player3resource;
                        PlayerResources.player3resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Home.level >= level)
                    {
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    }
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 4)
			{
                if (PlayerResources.player4resource + Home.resource >= upgradeCost && Home.level >= level)
                {

                    if (PlayerResources.player4resource >= upgradeCost)
                        PlayerResources.player4resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player4resource;
                        PlayerResources.player4resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

					GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (Home.level >= level)
					{
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    }
					else
					{
						if(Game.language <= 1)
							Instantiate(needh, warning.transform.position, warning.transform.rotation);
						else
							Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
		}
		else if(item >= 13 && item <= 18) //defensive towers
		{
			// Tower tiers pay like fences and also carry the survivor across the swap.
			if(player == 1)
			{
                if (PlayerResources.player1resource + Home.resource >= upgradeCost && Home.level >= level)
				{
                    if (PlayerResources.player1resource >= upgradeCost)
                        PlayerResources.player1resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player1resource;
                        PlayerResources.player1resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

					// The new tower's BuildHealth gets the survivor before its Start runs, so its
					// spawn step is skipped and the same survivor stays on the tower.
					GameObject tower = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    if (survivor)
                    {
                        survivor.GetComponent<TowerNPC>().tower = tower;
                        // Puts the survivor back at the fixed height 5.5 that Start also uses,
                        // keeping its x and z.
                        survivor.transform.position = new Vector3(survivor.transform.position.x, 5.5f, survivor.transform.position.z);
                    }
                    tower.GetComponent<BuildHealth>().survivor = survivor;
                    tower.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
				}
                else
				{
                    // On refusal the survivor is linked back to this tower and nobody is cleared,
                    // undoing the detach at the top of Cost.
                    if (survivor)
                    {
                        survivor.GetComponent<TowerNPC>().tower = gameObject;
                        survivor.GetComponent<TowerNPC>().nobody = false;
                    }
					if(Home.level >= level)
					{
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
					}
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 2)
			{
                if (PlayerResources.player2resource + Home.resource >= upgradeCost && Home.level >= level)
                {
                    if (PlayerResources.player2resource >= upgradeCost)
                        PlayerResources.player2resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player2resource;
                        PlayerResources.player2resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

					GameObject tower = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    if (survivor)
                    {
                        survivor.GetComponent<TowerNPC>().tower = tower;
                        survivor.transform.position = new Vector3(survivor.transform.position.x, 5.5f, survivor.transform.position.z);
                    }
                    tower.GetComponent<BuildHealth>().survivor = survivor;
                    tower.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (survivor)
                    {
                        survivor.GetComponent<TowerNPC>().tower = gameObject;
                        survivor.GetComponent<TowerNPC>().nobody = false;
                    }
					if(Home.level >= level)
					{
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
					}
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 3)
			{
                if (PlayerResources.player3resource + Home.resource >= upgradeCost && Home.level >= level)
                {
                    if (PlayerResources.player3resource >= upgradeCost)
                        PlayerResources.player3resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player3resource;
                        PlayerResources.player3resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

					GameObject tower = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    if (survivor)
                    {
                        survivor.GetComponent<TowerNPC>().tower = tower;
                        survivor.transform.position = new Vector3(survivor.transform.position.x, 5.5f, survivor.transform.position.z);
                    }
                    tower.GetComponent<BuildHealth>().survivor = survivor;
                    tower.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
				{
                    if (survivor)
                    {
                        survivor.GetComponent<TowerNPC>().tower = gameObject;
                        survivor.GetComponent<TowerNPC>().nobody = false;
                    }
                    if (Home.level >= level)
					{
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
					}
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
			if(player == 4)
			{
                if (PlayerResources.player4resource + Home.resource >= upgradeCost && Home.level >= level)
                {
                    if (PlayerResources.player4resource >= upgradeCost)
                        PlayerResources.player4resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player4resource;
                        PlayerResources.player4resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject tower = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    if (survivor)
                    {
                        survivor.GetComponent<TowerNPC>().tower = tower;
                        survivor.transform.position = new Vector3(survivor.transform.position.x, 5.5f, survivor.transform.position.z);
                    }
                    tower.GetComponent<BuildHealth>().survivor = survivor;
                    tower.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
				}
                else
				{
                    if (survivor)
                    {
                        survivor.GetComponent<TowerNPC>().tower = gameObject;
                        survivor.GetComponent<TowerNPC>().nobody = false;
                    }
                    if (Home.level >= level)
					{
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
					}
					else
					{
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
                }
			}
		}
        else if (item == 19)
        {
            // The bed upgrade performs no checks and charges nothing; Destroyed reaches it five
            // seconds after bed is set.
            Destroy(gameObject);

            GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
            upgraded.transform.parent = buildparent.transform;
            Instantiate(upgradeSound, transform.position, transform.rotation);
            if (!TutorialQuest.finished)
                TutorialQuest.upgraded++;
        }
        else if (item == 20)
        {
            // The tent to hut purchase checks only the pools, not Home.level, and raises
            // Home.level to 2 on success.
            if (player == 1)
            {
                if (PlayerResources.player1resource + Home.resource >= upgradeCost)
                {
                    // Home.level changes before payment, but only inside the branch whose
                    // affordability check already passed.
                    Home.level = 2;
                    if (PlayerResources.player1resource >= upgradeCost)
                        PlayerResources.player1resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player1resource;
                        PlayerResources.player1resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
                {
                    if (Game.language <= 1)
                        Instantiate(needr, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    Instantiate(error, transform.position, transform.rotation);
                }
            }
            if (player == 2)
            {
                if (PlayerResources.player2resource + Home.resource >= upgradeCost)
                {
                    Home.level = 2;
                    if (PlayerResources.player2resource >= upgradeCost)
                        PlayerResources.player2resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player2resource;
                        PlayerResources.player2resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);

                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
                {
                    if (Game.language <= 1)
                        Instantiate(needr, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    Instantiate(error, transform.position, transform.rotation);
                }
            }
            if (player == 3)
            {
                if (PlayerResources.player3resource + Home.resource >= upgradeCost)
                {
                    Home.level = 2;
                    if (PlayerResources.player3resource >= upgradeCost)
                        PlayerResources.player3resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player3resource;
                        PlayerResources.player3resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
                {
                    // For player 3 the refusal message depends on Home.level; for the other
                    // players it is always the resource warning.
                    if (Home.level >= 2)
                    {
                        if (Game.language <= 1)
                            Instantiate(needr, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    }
                    else
                    {
                        if (Game.language <= 1)
                            Instantiate(needh, warning.transform.position, warning.transform.rotation);
                        else
                            Instantiate(needhSP, warning.transform.position, warning.transform.rotation);
                    }
                    Instantiate(error, transform.position, transform.rotation);
                }
            }
            if (player == 4)
            {
                if (PlayerResources.player4resource + Home.resource >= upgradeCost)
                {
                    Home.level = 2;
                    if (PlayerResources.player4resource >= upgradeCost)
                        PlayerResources.player4resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player4resource;
                        PlayerResources.player4resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
                {
                    if (Game.language <= 1)
                        Instantiate(needr, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    Instantiate(error, transform.position, transform.rotation);
                }
            }
        }
        else if (item == 21)
        {
            // The hut to metal hut purchase raises Home.level to 3. Item 22 and higher match no
            // branch, so Cost only detaches the survivor for them.
            if (player == 1)
            {
                if (PlayerResources.player1resource + Home.resource >= upgradeCost)
                {
                    Home.level = 3;
                    if (PlayerResources.player1resource >= upgradeCost)
                        PlayerResources.player1resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player1resource;
                        PlayerResources.player1resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
                {
                    if (Game.language <= 1)
                        Instantiate(needr, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    Instantiate(error, transform.position, transform.rotation);
                }
            }
            if (player == 2)
            {
                if (PlayerResources.player2resource + Home.resource >= upgradeCost)
                {
                    Home.level = 3;
                    if (PlayerResources.player2resource >= upgradeCost)
                        PlayerResources.player2resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player2resource;
                        PlayerResources.player2resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);

                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
                {
                    if (Game.language <= 1)
                        Instantiate(needr, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    Instantiate(error, transform.position, transform.rotation);
                }
            }
            if (player == 3)
            {
                if (PlayerResources.player3resource + Home.resource >= upgradeCost)
                {
                    Home.level = 3;
                    if (PlayerResources.player3resource >= upgradeCost)
                        PlayerResources.player3resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player3resource;
                        PlayerResources.player3resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
                {
                    if (Game.language <= 1)
                        Instantiate(needr, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    Instantiate(error, transform.position, transform.rotation);
                }
            }
            if (player == 4)
            {
                if (PlayerResources.player4resource + Home.resource >= upgradeCost)
                {
                    Home.level = 3;
                    if (PlayerResources.player4resource >= upgradeCost)
                        PlayerResources.player4resource -= upgradeCost;
                    else
                    {
                        Home.resource += PlayerResources.player4resource;
                        PlayerResources.player4resource = 0;
                        Home.resource -= upgradeCost;
                    }

                    Destroy(gameObject);

                    GameObject upgraded = (GameObject)Instantiate(upgrade, transform.position, transform.rotation);
                    upgraded.transform.parent = buildparent.transform;
                    Instantiate(upgradeSound, transform.position, transform.rotation);
                    if (!TutorialQuest.finished)
                        TutorialQuest.upgraded++;
                }
                else
                {
                    if (Game.language <= 1)
                        Instantiate(needr, warning.transform.position, warning.transform.rotation);
                    else
                        Instantiate(needrSP, warning.transform.position, warning.transform.rotation);
                    Instantiate(error, transform.position, transform.rotation);
                }
            }
        }
    }
    /// <summary>
    /// Removal refunds the full build price into the shared Home pools, not to the player who
    /// removed it. Items 19 and above get no refund. Example: a tower with Wood_Tower01_Cost 12
    /// adds 12 to Home.resource.
    /// </summary>
    void Return()
	{
		if(item == 1)
			Home.food += food;
		else if(item == 2)
			Home.resource += resource;
		else if(item == 3)
			Home.resource += resource;
		else if(item == 4)
			Home.resource += resource;
		else if(item == 5)//level 1 fence
			Home.resource += resource;
		else if(item == 6)//level 1 fence
			Home.resource += resource;
		else if(item == 7)//level 2 fence
			Home.resource += resource;
		else if(item == 8)//level 2 fence
			Home.resource += resource;
		else if(item == 9)//level 3 fence
			Home.resource += resource;
		else if(item == 10)//level 3 fence
			Home.resource += resource;
		else if(item == 11)//level 4 fence
			Home.resource += resource;
		else if(item == 12)//level 4 fence
			Home.resource += resource;
		else if(item == 13)
			Home.resource += resource;
		else if(item == 14)
			Home.resource += resource;
		else if(item == 15)
			Home.resource += resource;
		else if(item == 16)
			Home.resource += resource;
		else if(item == 17)
			Home.resource += resource;
		else if(item == 18)
			Home.resource += resource;
	}
	void OnCollisionEnter(Collision hit)
	{
	
	}
    /// <summary>
    /// Releases the deposit throttle 0.05 seconds after a Fill call. Unity resumes coroutines on a
    /// later frame, so a tick is at least that long.
    /// </summary>
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(.05f);
        count = false;
    }
	/// <summary>
	/// Each tick moves one resource and one raw food from player 1 to Home. Example: carrying 3
	/// resource and 1 food: tick 1 leaves 2 and 0, tick 2 marks food done, tick 3 leaves 0
	/// resource, tick 4 marks resource done and clears fillingOne.
	/// </summary>
	void FillOne()
	{
        if (!count && home)
        {
            if (PlayerResources.player1resource > 0 && !player1resourceFilled)
            {
                PlayerResources.player1resource -= 1;
                Home.resource += 1;
            }
            else
                player1resourceFilled = true;

            if (PlayerResources.player1rawfood > 0 && !player1foodFilled)
            {
                PlayerResources.player1rawfood -= 1;
                Home.food += 1;
            }
            else
                player1foodFilled = true;

            if (player1resourceFilled && player1foodFilled)
                fillingOne = false;
            else
                fillingOne = true;

            StartCoroutine("Delay");
            count = true;
        }
	}
	/// <summary>
	/// Moves player 2's resource and raw food one unit per tick into Home and reports progress
	/// through fillingTwo.
	/// </summary>
	void FillTwo()
	{
        if (!count && home)
        {
            if (PlayerResources.player2resource > 0)
            {
                PlayerResources.player2resource -= 1;
                Home.resource += 1;
            }
            else
                player2resourceFilled = true;

            if (PlayerResources.player2rawfood > 0 && !player2foodFilled)
            {
                PlayerResources.player2rawfood -= 1;
                Home.food += 1;
            }
            else
                player2foodFilled = true;

            if (player2resourceFilled && player2foodFilled)
                fillingTwo = false;
            else
                fillingTwo = true;

            StartCoroutine("Delay");
            count = true;
        }
	}
	/// <summary>
	/// Moves player 3's resource and raw food one unit per tick into Home and reports progress
	/// through fillingThree.
	/// </summary>
	void FillThree()
	{
        if (!count && home)
        {
            if (PlayerResources.player3resource > 0)
            {
                PlayerResources.player3resource -= 1;
                Home.resource += 1;
            }
            else
                player3resourceFilled = true;

            if (PlayerResources.player3rawfood > 0 && !player3foodFilled)
            {
                PlayerResources.player3rawfood -= 1;
                Home.food += 1;
            }
            else
                player3foodFilled = true;

            if (player3resourceFilled && player3foodFilled)
                fillingThree = false;
            else
                fillingThree = true;

            StartCoroutine("Delay");
            count = true;
        }
	}
	/// <summary>
	/// Moves player 4's resource and raw food one unit per tick into Home and reports progress
	/// through fillingFour.
	/// </summary>
	void FillFour()
	{
        if (!count && home)
        {
            if (PlayerResources.player4resource > 0)
            {
                PlayerResources.player4resource -= 1;
                Home.resource += 1;
            }
            else
                player4resourceFilled = true;

            if (PlayerResources.player4rawfood > 0 && !player4foodFilled)
            {
                PlayerResources.player4rawfood -= 1;
                Home.food += 1;
            }
            else
                player4foodFilled = true;

            if (player4resourceFilled && player4foodFilled)
                fillingFour = false;
            else
                fillingFour = true;

            StartCoroutine("Delay");
            count = true;
        }
	}
    /// <summary>
    /// Player object that last claimed this structure; OnCollisionExit clears it, and Update
    /// releases the prompt once it is null.
    /// </summary>
    GameObject activePlayer;
	/// <summary>
	/// Runs each physics step while a Player-tagged body touches, unless some prompt is already
	/// claimed or this is the bed. Players are told apart by object name, and a player holding L2
	/// is ignored. Clearing that player's filled flags starts the home deposit.
	/// </summary>
	void OnCollisionStay(Collision hit)
	{
        if(hit.gameObject.tag == "Player" && !active && !bed)
        {
            // The home sends the Add message to the touching player object on every contact step.
            if(home)
                hit.gameObject.SendMessage("Add");
            if (hit.gameObject.transform.name == "Player1" && !Players.p1L2)
            {

                activePlayer = hit.gameObject;
                player = 1;
                player1resourceFilled = false;
                player1foodFilled = false;
            }
            else if (hit.gameObject.transform.name == "Player2" && !Players.p2L2)
            {

                activePlayer = hit.gameObject;
                player = 2;
                player2resourceFilled = false;
                player2foodFilled = false;
            }
            else if (hit.gameObject.transform.name == "Player3" && !Players.p3L2)
            {

                activePlayer = hit.gameObject;
                player = 3;
                player3resourceFilled = false;
                player3foodFilled = false;
            }
            else if (hit.gameObject.transform.name == "Player4" && !Players.p4L2)
            {

                activePlayer = hit.gameObject;
                player = 4;
                player4resourceFilled = false;
                player4foodFilled = false;
            }

            // The prompt is claimed only after tutorial objective 21, and only when no player
            // holds L2; deposits can begin earlier.
            if (!active && !bed && TutorialQuest.objective > 21 && !Players.p1L2 && !Players.p2L2 && !Players.p3L2 && !Players.p4L2)
            {
                menu = true;
                active = true;
            }
        }
	}
	/// <summary>
	/// Any Player-tagged body leaving releases the prompt, clears the shared active flag and drops
	/// the claiming player.
	/// </summary>
	void OnCollisionExit(Collision hit)
	{
        if (hit.gameObject.tag == "Player")
        {
            if (menu && CameraPan.zoom)
                CameraPan.zoom = false;
            menu = false;
            active = false;
            activePlayer = null;
        }
	}
	/// <summary>
	/// Trigger contact claims the prompt like collision, but needs tutorial objective above 21 and
	/// leaves the deposit flags untouched.
	/// </summary>
	void OnTriggerStay(Collider hit) 
	{
        if(hit.gameObject.tag == "Player" && !active && !bed && TutorialQuest.objective > 21)
        {
            if (home)
                hit.gameObject.SendMessage("Add");
            if (hit.gameObject.transform.name == "Player1" && !Players.p1L2)
            {

                activePlayer = hit.gameObject;
                player = 1;
                if (!active && !bed)
                    {
                    menu = true;
                    active = true;
                }
            }
            else if (hit.gameObject.transform.name == "Player2" && !Players.p2L2)
            {
                activePlayer = hit.gameObject;
                player = 2;
                if (!active && !bed)
                {
                    menu = true;
                    active = true;
                }
            }
            else if (hit.gameObject.transform.name == "Player3" && !Players.p3L2)
            {
                activePlayer = hit.gameObject;
                player = 3;
                if (!active && !bed)
                {
                    menu = true;
                    active = true;
                }
            }
            else if (hit.gameObject.transform.name == "Player4" && !Players.p4L2)
            {
                activePlayer = hit.gameObject;
                player = 4;
                if (!active && !bed)
                {
                    menu = true;
                    active = true;
                }
            }
		}
		// Bite damage applies to every structure without dontDel, the bed included. Example:
		// health 5 under a steady Bite is hit at 0, 2, 4, 6 and 8 seconds and reaches 0 at about 8
		// seconds.
		if(hit.gameObject.tag == "Bite")
		{
			if(!cool && !dontDel)
			{
				health--;
                StartCoroutine("CoolDown");
				cool = true;
                // Each hit restarts the herd attack timer and marks the herd system as under
                // attack.
                HerdSystem.attacktimer = 0;
                if(!HerdSystem.underattack)
                    HerdSystem.underattack = true;
            }
		}
	}
	void OnTriggerExit(Collider hit) 
	{
        // Leaving the trigger releases the prompt and the shared active flag, except for the bed,
        // and cancels any camera zoom.
        if(hit.gameObject.tag == "Player" && !bed)
		{
			menu = false;
			active = false;
            if (CameraPan.zoom)
                CameraPan.zoom = false;
        }
	}
	/// <summary>
	/// Ends the two-second damage cooldown started by a Bite hit.
	/// </summary>
	IEnumerator CoolDown()
	{
		yield return new WaitForSeconds(2);
		cool = false;
	}
}
