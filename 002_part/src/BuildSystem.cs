/*
 * Runs one player's build menu. Each frame it names an on-screen button after that player's
 * control code, shows or hides the arrow and icon objects, and moves a selector and a slider to
 * match the `selected` index. When that player's press flag in `Players` is set, it checks stock
 * and tutorial progress, then either spawns the chosen prefab or spawns an error sound. Costs and
 * localized names are read once in `Start` from a `CSVTable` on the same GameObject; the costs go
 * into static fields, so every instance shares them. Stock is the shared `Home` amount plus the
 * player's own `PlayerResources` amount. Each press flag is cleared after one attempt, so a single
 * press leads to one `Place` or one `Error`.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// There is one instance per player menu. `player` chooses which `Players` flags, `PlayerResources`
/// fields and `PlayerManager` build flag are read and written. `selected` chooses both the branch
/// taken in `Update` and the prefab spawned from `item`.
/// </summary>
public class BuildSystem : MonoBehaviour
{
    /// <summary>
    /// Expected to be 1 to 4. Any other value matches no branch, so presses are never handled, the
    /// button is never renamed, and `Place` spawns nothing.
    /// </summary>
    public int player;
	
	/// <summary>
	/// Menu index. `Update` handles 0 to 17, `Arrows` and `Icons` react to 0 to 7, and `Place` uses
	/// it directly as an index into `item`. `item` therefore needs an entry for every index that
	/// can be selected.
	/// </summary>
	public int selected;
	/// <summary>
	/// Only its local x changes, and only once per frame at the end of `Update`; its y and z are
	/// copied back unchanged.
	/// </summary>
	public Transform slider;
	/// <summary>
	/// Set every frame to a fixed local position for the current selection, so any move made
	/// elsewhere is overwritten on the next frame.
	/// </summary>
	public Transform selector;
	/// <summary>
	/// Holds only the slider's x target. It is a field, not a local, so it keeps its last value on
	/// a frame when no selection block runs, and the slider then stays where it was.
	/// </summary>
	Vector3 sliderPos;
	
	/// <summary>
	/// Arrow objects that `Arrows` turns on or off from `selected`. Both must be assigned, since
	/// `Arrows` reads `activeSelf` on them every frame.
	/// </summary>
	public GameObject left;
	public GameObject right;
	
	/// <summary>
	/// Prefabs indexed by `selected`. `Place` spawns `item[selected]` at this object's position
	/// with identity rotation.
	/// </summary>
	public GameObject[] item;
	/// <summary>
	/// Optional prefab spawned by `Error`. When it is null, a refused press produces no object at
	/// all.
	/// </summary>
	public GameObject errorSound;
	
	/// <summary>
	/// The costs are static, so they are shared by every `BuildSystem` in the scene, and the last
	/// `ReadCSV` to run decides them. A cost that is never read keeps the int default of 0, and
	/// with a cost of 0 any non-negative stock passes the check.
	/// </summary>
	public static int woodTent;
	public static int woodHut;
	public static int metalhut;
	public static int woodFence;
	public static int woodReinforced;
	public static int metalChainlink;
	public static int metalWall;
	/// <summary>
	/// Three wood and three metal tower tiers. The wood tiers are priced for selections 12 to 14
	/// and the metal tiers for 15 to 17; the first-row tower at selection 4 reuses `woodTower01`.
	/// </summary>
	public static int woodTower01;
	public static int woodTower02;
	public static int woodTower03;
	public static int metalTower01;
	public static int metalTower02;
	public static int metalTower03;
	/// <summary>
	/// Spikes, trap and mine price selections 5, 6 and 7.
	/// </summary>
	public static int woodSpikes;
	public static int trap;
	public static int mine;
	
	/// <summary>
	/// Corn is compared against food stock, and tree against the general resource stock.
	/// </summary>
	public static int corn;
	public static int tree;
	
	/// <summary>
	/// Localized display names. `ReadCSV` fills them only when `Game.language` is at most 2; for
	/// any other value they stay null.
	/// </summary>
	string cornname;
	string treename;
	string fencename;
	string doorname;
	string towername;
	string spikesname;
	string trapname;
	string minename;
	
	/// <summary>
	/// Shows the localized name for selections 0 to 7. Selections 8 and up don't write it, so it
	/// keeps the last name that was set.
	/// </summary>
	public TextMesh label;
	/// <summary>
	/// `Button` rewrites this object's name every frame to match the player's control code. A null
	/// reference makes `Button` do nothing.
	/// </summary>
	public GameObject button;
	/// <summary>
	/// Must hold at least eight entries, because `Icons` reads indices 0 to 7 directly every frame
	/// and a shorter array throws.
	/// </summary>
	public GameObject[] icons;
	
	/// <summary>
	/// Unity calls `Start` before this component's first `Update`, so costs and names are loaded
	/// before any press is checked.
	/// </summary>
	void Start()
    {
		ReadCSV();
    }
	
	/// <summary>
	/// Each value is looked up by its row id and its string is converted with `int.Parse`.
	/// `int.Parse` throws on text that isn't a plain integer, which leaves every field after it
	/// unread. `Game.language` 0 or 1 selects the EN rows and 2 selects the SP rows.
	/// </summary>
	void ReadCSV()
	{
		//get a reference to csv file using GetComponent
        var csv = transform.GetComponent<CSVTable>();

        //only read values if a csv is found
        if (csv)
        {
			//Query each cost row then convert the value to an int
            woodFence = int.Parse(csv.Find_id("Wood_Fence_Cost").value); 
			// Both fence kinds are loaded here; the menu in `Update` uses `woodFence` for
			// selections 2 and 3 and `metalChainlink` for 8 and 9.
			woodReinforced = int.Parse(csv.Find_id("Wood_Reinforced_Cost").value); 
			metalChainlink = int.Parse(csv.Find_id("Metal_Chainlink_Cost").value); 
			// `metalWall` backs both wall entries, selections 10 and 11.
			metalWall = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
			// The three wood tiers are read in order; tier 01 is reused by the first-row tower.
			woodTower01 = int.Parse(csv.Find_id("Wood_Tower01_Cost").value); 
			woodTower02 = int.Parse(csv.Find_id("Wood_Tower02_Cost").value); 
			woodTower03 = int.Parse(csv.Find_id("Wood_Tower03_Cost").value); 
			// Metal tower tiers in the same order as the wood ones, matching selections 15, 16 and
			// 17.
			metalTower01 = int.Parse(csv.Find_id("Metal_Tower01_Cost").value); 
			metalTower02 = int.Parse(csv.Find_id("Metal_Tower02_Cost").value); 
			metalTower03 = int.Parse(csv.Find_id("Metal_Tower03_Cost").value); 
			// Spikes have their own cost even though the objective gate for them differs from trap
			// and mine.
			woodSpikes = int.Parse(csv.Find_id("Wood_Spikes_Cost").value); 
			trap = int.Parse(csv.Find_id("Trap_Cost").value); 
			mine = int.Parse(csv.Find_id("Mine_Cost").value);
			// Corn is the only cost compared with food instead of the resource stock.
			corn = int.Parse(csv.Find_id("Corn_Cost").value); 
			tree = int.Parse(csv.Find_id("Tree_Cost").value);
			
			// ENGLISH
			if(Game.language <= 1)
			{
			// Both 0 and 1 land in this block, so a language value of 0 also gets English names.
			cornname = csv.Find_id("Corn_Name_EN").value; 
			treename = csv.Find_id("Tree_Name_EN").value; 
			fencename = csv.Find_id("Fence_Name_EN").value; 
			doorname = csv.Find_id("Door_Name_EN").value; 
			towername = csv.Find_id("Tower_Name_EN").value; 
			spikesname = csv.Find_id("Spikes_Name_EN").value; 
			trapname = csv.Find_id("Trap_Name_EN").value;  
			minename = csv.Find_id("Mine_Name_EN").value; 
			}
			
			// SPANISH
			if(Game.language == 2)
			{
			// The Spanish rows replace all eight names. A language value above 2 matches neither
			// block and leaves them null.
			cornname = csv.Find_id("Corn_Name_SP").value; 
			treename = csv.Find_id("Tree_Name_SP").value; 
			fencename = csv.Find_id("Fence_Name_SP").value; 
			doorname = csv.Find_id("Door_Name_SP").value; 
			towername = csv.Find_id("Tower_Name_SP").value; 
			spikesname = csv.Find_id("Spikes_Name_SP").value; 
			trapname = csv.Find_id("Trap_Name_SP").value;  
			minename = csv.Find_id("Mine_Name_SP").value; 
			}
        }
	}
	
	/// <summary>
	/// Names the button after the player's control code: 0 gives "PC", and 1 and 2 give the other
	/// two platform names. Any other code, or a player outside 1 to 4, leaves the name as it was.
	/// </summary>
	void Button()
	{
			if(button != null)
		{
		// The four player blocks differ only in which control field of `Players` they read.
		// Matching the same `player` value again is harmless because only one block can match.
		if(player == 1)
		{
		if(Players.p1Control == 0) button.name = "PC";
		else if(Players.p1Control == 1) button.name = "PS4";
		else if(Players.p1Control == 2) button.name = "XBOX";
		}
		// Player 2 reads `p2Control` with the same three codes.
		if(player == 2)
		{
		if(Players.p2Control == 0) button.name = "PC";
		else if(Players.p2Control == 1)  button.name = "PS4";
		else if(Players.p2Control == 2)  button.name = "XBOX";
		}
		// Player 3 uses the same mapping on `p3Control`.
		if(player == 3)
		{
		if(Players.p3Control == 0)  button.name = "PC";
		else if(Players.p3Control == 1)  button.name = "PS4";
		else if(Players.p3Control == 2)  button.name = "XBOX";
		}
		// Player 4 uses the same mapping on `p4Control`.
		if(player == 4)
		{
		if(Players.p4Control == 0)  button.name = "PC";
		else if(Players.p4Control == 1)  button.name = "PS4";
		else if(Players.p4Control == 2)  button.name = "XBOX";
		}
		}
	}
	
	/// <summary>
	/// Runs once per frame. The display helpers run first, then at most one selection block, since
	/// `selected` equals only one value, then the slider write. Each block places the selector and
	/// sets the slider target. When this player's press flag is set, it tests stock, tutorial
	/// objective and, for towers, the character check, then calls `Place` or `Error` and clears the
	/// flag.
	/// </summary>
	void Update()
    {
		// Called before the selection blocks, so the button name, arrows and icons reflect this
		// frame's `selected` even on a frame with a press.
		Button();
		Arrows();
		//FRUIT
		Icons();
		// Corn is affordable when `Home.food` plus the player's raw food is at least `corn` and
		// `TutorialQuest.objective` is above 20. For example, `Home.food` 3, raw food 2 and `corn`
		// 5 give 5 >= 5, which places if the objective is 21 or more.
		if(selected == 0)
		{
		label.text = cornname;
		// Selections 0 to 7 all keep the slider at x 0.
		sliderPos.x = 0;
		
		// The first eight entries step along x by 1 starting at -3.5, so index n sits at -3.5 + n,
		// here -3.5.
		selector.localPosition = new Vector3(-3.5f, 1.4f, 0.2f);
		
		if(player == 1)
		{
		// The flag is cleared whether the attempt placed or errored, so one press never retries on
		// later frames.
		if(Players.p1X) 
		{if(Home.food+PlayerResources.player1rawfood >= corn && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p1X = false;}
		}
		// Player 2 tests the same rule against its own raw food and press flag.
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.food+PlayerResources.player2rawfood >= corn && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.food+PlayerResources.player3rawfood >= corn && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p3X = false;}
		}
		// Player 4 tests the same rule against its own raw food and press flag.
		if(player == 4)
		{
		if(Players.p4X) 
		{if(Home.food+PlayerResources.player4rawfood >= corn && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//LUMBER
		if(selected == 1)
		{
		// Lumber checks the general resource stock rather than food, with the same objective gate
		// as corn.
		label.text = treename;
		sliderPos.x = 0;
		
		// Index 1 gives -3.5 + 1 = -2.5.
		selector.localPosition = new Vector3(-2.5f, 1.4f, 0.2f);
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= tree && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= tree && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= tree && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X) 
		{if(Home.resource+PlayerResources.player4resource >= tree && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//WOODEN FENCE
		if(selected == 2)
		{
		// The fence unlocks earlier, needing only an objective above 15.
		label.text = fencename;
		sliderPos.x = 0;
		
		// Index 2 gives -1.5.
		selector.localPosition = new Vector3(-1.5f, 1.4f, 0.2f);
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= woodFence && TutorialQuest.objective > 15) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= woodFence && TutorialQuest.objective > 15) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= woodFence && TutorialQuest.objective > 15) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X)  
		{if(Home.resource+PlayerResources.player4resource >= woodFence && TutorialQuest.objective > 15) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//WOODEN DOOR
		if(selected == 3)
		{
		// Selection 3 is priced with `woodFence` and uses the same objective gate as the fence.
		label.text = doorname;
		// Index 3 gives -0.5 on the selector row.
		selector.localPosition = new Vector3(-0.5f, 1.4f, 0.2f);
		sliderPos.x = 0;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= woodFence && TutorialQuest.objective > 15) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= woodFence && TutorialQuest.objective > 15) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= woodFence && TutorialQuest.objective > 15) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X)  
		{if(Home.resource+PlayerResources.player4resource >= woodFence && TutorialQuest.objective > 15) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//WOODEN TOWER
		if(selected == 4)
		{
		// The first-row tower needs `woodTower01` stock, an objective above 20, and the character
		// test.
		label.text = towername;
		selector.localPosition = new Vector3(0.5f, 1.4f, 0.2f);
		sliderPos.x = 0;
		
		if(player == 1)
		{
		// `&&` binds tighter than `||`, so the long test passes when any one of the eleven
		// characters is both true in `CharacterSelect` and false in `BuildHealth`. A stock or
		// objective shortfall and a failed character test each lead to `Error`.
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= woodTower01 && TutorialQuest.objective > 20) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		// Same three-part check against player 2's resources; only the press flag and stock field
		// change between players.
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= woodTower01 && TutorialQuest.objective > 20) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= woodTower01 && TutorialQuest.objective > 20) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X) 
		{if(Home.resource+PlayerResources.player4resource >= woodTower01 && TutorialQuest.objective > 20) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p4X = false;}
		}
		}
		
		//WOODEN SPIKES
		if(selected == 5)
		{
		// Spikes use their own threshold: the objective must be above 19.
		label.text = spikesname;
		// Index 5 gives -3.5 + 5 = 1.5.
		selector.localPosition = new Vector3(1.5f, 1.4f, 0.2f);
		sliderPos.x = 0;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= woodSpikes && TutorialQuest.objective > 19) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= woodSpikes && TutorialQuest.objective > 19) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= woodSpikes && TutorialQuest.objective > 19) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X)  
		{if(Home.resource+PlayerResources.player4resource >= woodSpikes && TutorialQuest.objective > 19) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//IED TRAP
		if(selected == 6)
		{
		// Trap and mine both require the objective above 20 and check the general resource stock.
		label.text = trapname;
		// Index 6 gives 2.5.
		selector.localPosition = new Vector3(2.5f, 1.4f, 0.2f);
		sliderPos.x = 0;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= trap && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= trap && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= trap && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X)  
		{if(Home.resource+PlayerResources.player4resource >= trap && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//LANDMINE
		if(selected == 7)
		{
		label.text = minename;
		// Index 7 gives 3.5, the last position on the first row and the last index `Arrows` and
		// `Icons` react to.
		selector.localPosition = new Vector3(3.5f, 1.4f, 0.2f);
		sliderPos.x = 0;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= mine && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= mine && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= mine && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X)  
		{if(Home.resource+PlayerResources.player4resource >= mine && TutorialQuest.objective > 20) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//METAL CHAINLINK
		if(selected == 8)
		{
		// From here on the blocks write no label text and move the selector off the first row.
		// Selections 8 and 9 set the slider to x -4.
		selector.localPosition = new Vector3(4.5f, 1.4f, 0.2f);
		sliderPos.x = -4;
		
		if(player == 1)
		{
		// Metal items test stock only, with no tutorial objective in the condition.
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= metalChainlink) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= metalChainlink) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= metalChainlink) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X)  
		{if(Home.resource+PlayerResources.player4resource >= metalChainlink) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//METAL CHAINLINK DIAGONAL
		if(selected == 9 && TutorialQuest.objective > 20)
		{
		// For selection 9 the objective gate covers the whole block. With the objective at 20 or
		// less nothing here runs: the selector and slider target don't move, and this player's
		// press flag is not cleared.
		selector.localPosition = new Vector3(8f, -2.0f, 0f);
		sliderPos.x = -4;
		
		if(player == 1)
		{
		// Shares the chainlink cost with selection 8.
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= metalChainlink) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= metalChainlink) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= metalChainlink) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X)  
		{if(Home.resource+PlayerResources.player4resource >= metalChainlink) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//METAL WALL
		if(selected == 10)
		{
		// Selections 10 and 11 move the slider further, to x -6. The two wall entries sit at x 10,
		// one at y 0 and one at y -2.
		selector.localPosition = new Vector3(10f, 0f, 0f);
		sliderPos.x = -6;
		
		if(player == 1)
		{
		// Both wall entries compare against `metalWall`.
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= metalWall) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= metalWall) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= metalWall) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X)  
		{if(Home.resource+PlayerResources.player4resource >= metalWall) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//METAL WALL DIAGONAL
		if(selected == 11)
		{
		// The second wall entry sits under the first, at y -2.
		selector.localPosition = new Vector3(10f, -2f, 0f);
		sliderPos.x = -6;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= metalWall) Place();else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= metalWall) Place();else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= metalWall) Place();else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X)  
		{if(Home.resource+PlayerResources.player4resource >= metalWall) Place();else Error(); 
		Players.p4X = false;}
		}
		}
		
		//WOODEN TOWER 01
		if(selected == 12)
		{
		// Selections 12 to 17 all set the slider to x -8. They are laid out in three columns at x
		// 12, 14 and 16, each with an entry at y 0 and one at y -2.
		selector.localPosition = new Vector3(12f, 0f, 0f);
		sliderPos.x = -8;
		
		if(player == 1)
		{
		// Same character test as the first-row tower, but with no objective gate. The cost is the
		// same `woodTower01`.
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= woodTower01) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= woodTower01) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= woodTower01) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X) 
		{if(Home.resource+PlayerResources.player4resource >= woodTower01) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p4X = false;}
		}
		}
		
		//WOODEN TOWER 02
		if(selected == 13)
		{
		// The second wood tier sits under the first and is priced with `woodTower02`.
		selector.localPosition = new Vector3(12f, -2.0f, 0f);
		sliderPos.x = -8;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= woodTower02) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= woodTower02) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= woodTower02) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X) 
		{if(Home.resource+PlayerResources.player4resource >= woodTower02) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p4X = false;}
		}
		}
		
		//WOODEN TOWER 03
		if(selected == 14)
		{
		// The third wood tier, priced with `woodTower03`, opens the x 14 column.
		selector.localPosition = new Vector3(14f, 0f, 0f);
		sliderPos.x = -8;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= woodTower03) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= woodTower03) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= woodTower03) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X) 
		{if(Home.resource+PlayerResources.player4resource >= woodTower03) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p4X = false;}
		}
		}
		
		//METAL TOWER 01
		if(selected == 15)
		{
		// Selections 15 to 17 are the metal tiers, each priced with its matching metal cost and
		// using the same character test.
		selector.localPosition = new Vector3(14f, -2.0f, 0f);
		sliderPos.x = -8;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= metalTower01) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= metalTower01) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= metalTower01) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X) 
		{if(Home.resource+PlayerResources.player4resource >= metalTower01) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p4X = false;}
		}
		}
		
		//METAL TOWER 02
		if(selected == 16)
		{
		// The second metal tier starts the x 16 column.
		selector.localPosition = new Vector3(16f, 0f , 0f);
		sliderPos.x = -8;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= metalTower02) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= metalTower02) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= metalTower02) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X) 
		{if(Home.resource+PlayerResources.player4resource >= metalTower02) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p4X = false;}
		}
		}
		
		//METAL TOWER 03
		if(selected == 17)
		{
		// The third metal tier is the last menu index, 17, so `item` needs 18 entries for it.
		selector.localPosition = new Vector3(16f, -2.0f, 0f);
		sliderPos.x = -8;
		
		if(player == 1)
		{
		if(Players.p1X) 
		{if(Home.resource+PlayerResources.player1resource >= metalTower03) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p1X = false;}
		}
		if(player == 2)
		{
		if(Players.p2X) 
		{if(Home.resource+PlayerResources.player2resource >= metalTower03) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p2X = false;}
		}
		if(player == 3)
		{
		if(Players.p3X) 
		{if(Home.resource+PlayerResources.player3resource >= metalTower03) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p3X = false;}
		}
		if(player == 4)
		{
		if(Players.p4X) 
		{if(Home.resource+PlayerResources.player4resource >= metalTower03) {if(CharacterSelect.sheriff == true && BuildHealth.sheriff == false || CharacterSelect.farmer == true && BuildHealth.farmer == false  || CharacterSelect.counselor == true && BuildHealth.counselor == false || CharacterSelect.drunk == true && BuildHealth.drunk == false || CharacterSelect.housewife == true && BuildHealth.housewife == false || CharacterSelect.jock == true && BuildHealth.jock == false || CharacterSelect.nurse == true && BuildHealth.nurse == false || CharacterSelect.girlscout == true && BuildHealth.girlscout == false || CharacterSelect.gravedigger == true && BuildHealth.gravedigger == false || CharacterSelect.mountainman == true && BuildHealth.mountainman == false || CharacterSelect.grimkey == true && BuildHealth.grimkey == false)Place();else Error();  }else Error(); 
		Players.p4X = false;}
		}
		}
		
		// Writes only x, so the slider's y and z are kept. For example, selection 10 moves it to x
		// -6 at its current height.
		slider.localPosition = new Vector3(sliderPos.x, slider.localPosition.y,slider.localPosition.z);
	}
	
	/// <summary>
	/// Clears this player's `PlayerManager` build flag and spawns `item[selected]` at this object's
	/// position with no rotation. The copy is named "Item" plus the player number, so player 3 gets
	/// "Item3". `Place` itself changes no stock.
	/// </summary>
	void Place()
		{
		if(player == 1) 
		{
		// The flag is cleared before spawning, in the same frame as the press.
		PlayerManager.p1Build = false;
		// `item` must hold an entry at `selected`, or this throws after the build flag has already
		// been cleared.
		GameObject building = Instantiate(item[selected], this.transform.position, Quaternion.identity) as GameObject;
		// The name carries only the player number, so every item a player places gets the same
		// name.
		building.name = "Item" + player;
		}
		if(player == 2) 
		{
		// Player 2 clears `p2Build` and spawns the same way.
		PlayerManager.p2Build = false;
		GameObject building = Instantiate(item[selected], this.transform.position, Quaternion.identity) as GameObject;
		building.name = "Item" + player;
		}
		if(player == 3) 
		{
		// Player 3 clears `p3Build` and spawns the same way.
		PlayerManager.p3Build = false;
		GameObject building = Instantiate(item[selected], this.transform.position, Quaternion.identity) as GameObject;
		building.name = "Item" + player;
		}
		if(player == 4) 
		{
		// Player 4 clears `p4Build` and spawns the same way.
		PlayerManager.p4Build = false;
		GameObject building = Instantiate(item[selected], this.transform.position, Quaternion.identity) as GameObject;
		building.name = "Item" + player;
		}
		}
		
		/// <summary>
		/// Spawns a copy of `errorSound` at this object's position when one is assigned. The copy
		/// is neither kept nor destroyed here.
		/// </summary>
		void Error()
		{
		if(errorSound != null)
		{
		Instantiate(errorSound, this.transform.position, Quaternion.identity);
		}
		}
		
		/// <summary>
		/// The left arrow shows for any index above 0 and the right arrow for any index below 7. So
		/// index 0 hides the left arrow, and 7 or above hides the right one; for example, index 10
		/// shows left and hides right.
		/// </summary>
		void Arrows()
		{
		//LEFT
		if(selected > 0)
		{
		// Checking `activeSelf` first means `SetActive` is only called when the state actually
		// changes.
		if(left.activeSelf == false) left.SetActive(true);
		}
		else
		{
		if(left.activeSelf == true) left.SetActive(false);
		}
		
		//RIGHT
		if(selected < 7)
		{
		// The upper bound of 7 matches the last first-row index handled by `Icons`.
		if(right.activeSelf == false) right.SetActive(true);
		}
		else
		{
		if(right.activeSelf == true) right.SetActive(false);
		}
		}
		
		/// <summary>
		/// Keeps only the icon at `selected` active when `selected` is 0 to 7; for 8 and above, all
		/// eight are hidden. For `selected` 3, `icons[3]` turns on and indices 0, 1, 2 and 4 to 7
		/// turn off.
		/// </summary>
		void Icons()
		{
		if(selected == 0)
		{
		// Each step enables its icon when it matches and disables it otherwise, so a change of
		// selection switches the old icon off in the same frame.
		if(icons[selected].activeSelf == false) icons[selected].SetActive(true);
		}
		else
		{
		if(icons[0].activeSelf == true) icons[0].SetActive(false);
		}
		
		if(selected == 1)
		{
		if(icons[selected].activeSelf == false) icons[selected].SetActive(true);
		}
		else
		{
		if(icons[1].activeSelf == true) icons[1].SetActive(false);
		}
		if(selected == 2)
		{
		if(icons[selected].activeSelf == false) icons[selected].SetActive(true);
		}
		else
		{
		if(icons[2].activeSelf == true) icons[2].SetActive(false);
		}
		if(selected == 3)
		{
		if(icons[selected].activeSelf == false) icons[selected].SetActive(true);
		}
		else
		{
		if(icons[3].activeSelf == true) icons[3].SetActive(false);
		}
		if(selected == 4)
		{
		if(icons[selected].activeSelf == false) icons[selected].SetActive(true);
		}
		else
		{
		if(icons[4].activeSelf == true) icons[4].SetActive(false);
		}
		
		if(selected == 5)
		{
		if(icons[selected].activeSelf == false) icons[selected].SetActive(true);
		}
		else
		{
		if(icons[5].activeSelf == true) icons[5].SetActive(false);
		}
		
		if(selected == 6)
		{
		if(icons[selected].activeSelf == false) icons[selected].SetActive(true);
		}
		else
		{
		if(icons[6].activeSelf == true) icons[6].SetActive(false);
		}
		
		// The last step covers index 7; icons past index 7 are never touched here.
		if(selected == 7)
		{
		if(icons[selected].activeSelf == false) icons[selected].SetActive(true);
		}
		else
		{
		if(icons[7].activeSelf == true) icons[7].SetActive(false);
		}
		}
}
