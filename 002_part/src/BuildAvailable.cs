/*
 * Decides each frame whether one build-menu option looks available to its current player. Start
 * loads the option's cost and required level from a sibling CSVTable, keyed by obj, and leaves the
 * option dimmed. Update then finds the player index from the option's parent hierarchy and
 * compares the static Home and PlayerResources pools and the TutorialQuest step against those
 * prices. From that it swaps between the lit and unlit materials and toggles the upgrade arrow and
 * lock icon. A last check against the CharacterSelect and BuildHealth flags can force tower
 * options to stay dimmed.
 */
using UnityEngine;

public class BuildAvailable : MonoBehaviour {
	public Material lit;
	public Material unlit;
	/// <summary>
	/// food and resource hold the parsed cost, while foodPrice and resourcePrice are the values
	/// Update actually compares. Options that a branch never writes keep whatever was set in the
	/// Inspector.
	/// </summary>
	public int food;
	public int resource;
	Renderer rend;
	/// <summary>
	/// Selects which CSV rows ReadCSV reads. Only 1 to 21 and 30 have branches; any other value
	/// leaves costs and level untouched.
	/// </summary>
	public int obj;
	/// <summary>
	/// Required Home.level, defaulting to 1. The obj 1, 2, 4, 19 to 21 and 30 branches never
	/// overwrite it.
	/// </summary>
	public int level = 1;
	/// <summary>
	/// When true, arrow is dereferenced every frame, so it must be assigned.
	/// </summary>
	public bool upgrade;
	public GameObject arrow;
	public GameObject locked;
	public TextMesh resourceCost;
	/// <summary>
	/// Overwritten every frame from the parent hierarchy in Update, so an Inspector value only
	/// lasts until the first frame.
	/// </summary>
	public int player;
	public int resourcePrice;
	public int foodPrice;
	/// <summary>
	/// Only the player 0 path reads this flag.
	/// </summary>
	public bool tower;
	
	void Start () {
		rend = GetComponent<Renderer>();
		// Starting unlit means the option looks unavailable until the first Update has checked
		// costs.
		rend.material = unlit;
		
		// Prices must be in place before the first Update, which reads them.
		ReadCSV();
		
		// The lock starts hidden; Update shows it again only if Home.level is below level.
		if (locked && locked.activeSelf){
			locked.SetActive(false);
		}
	}
	
	void ReadCSV(){
		// Without a CSVTable on this object, ReadCSV changes nothing and the Inspector values
		// stand.
		CSVTable csv = transform.GetComponent<CSVTable>();
		if (csv){
		if (obj == 1){
			// int.Parse throws on text that is not a whole number, which ends Start before the
			// lock is hidden.
			food = int.Parse(csv.Find_id("Corn_Cost").value);
			foodPrice = food;
		}
		else if (obj == 2){
			resource = int.Parse(csv.Find_id("Tree_Cost").value);
			resourcePrice = resource;
		}
		else if (obj == 3){
			resource = int.Parse(csv.Find_id("Wood_Spikes_Cost").value);
			// Spikes are the only option from 1 to 4 that reads a level row.
			level = int.Parse(csv.Find_id("Wood_Spikes_Level").value);
			if (resourceCost){
				resourceCost.text = csv.Find_id("Wood_Spikes_Cost").value;
			}
			resourcePrice = resource;
		}
		else if (obj == 4){
			resource = int.Parse(csv.Find_id("Trap_Cost").value);
			if (resourceCost){
				resourceCost.text = csv.Find_id("Trap_Cost").value;
			}
			resourcePrice = resource;
		}
		else if (obj == 5){
			resource = int.Parse(csv.Find_id("Wood_Fence_Cost").value);
			if (resourceCost){
				resourceCost.text = csv.Find_id("Wood_Fence_Cost").value;
			}
			resourcePrice = resource;
			level = int.Parse(csv.Find_id("Wood_Fence_Level").value);
		}
		else if (obj == 6){
			resource = int.Parse(csv.Find_id("Wood_Fence_Cost").value);
			if (resourceCost){
				resourceCost.text = csv.Find_id("Wood_Fence_Cost").value;
			}
			resourcePrice = resource;
			level = int.Parse(csv.Find_id("Wood_Fence_Level").value);
		}
		else if (obj == 7){
			resource = int.Parse(csv.Find_id("Wood_Reinforced_Cost").value);
			if (resourceCost){
				// The cost row is parsed a second time here, so resourcePrice and resource end up
				// equal on both paths.
				int price = int.Parse(csv.Find_id("Wood_Reinforced_Cost").value);
				resourceCost.text = price.ToString();
				resourcePrice = price;
			}
			else {
				resourcePrice = resource;
			}
			level = int.Parse(csv.Find_id("Wood_Fence_Level").value);
		}
		else if (obj == 8){
			resource = int.Parse(csv.Find_id("Wood_Reinforced_Cost").value);
			if (resourceCost){
				int price = int.Parse(csv.Find_id("Wood_Reinforced_Cost").value);
				resourceCost.text = price.ToString();
				resourcePrice = price;
			}
			else {
				resourcePrice = resource;
			}
			level = int.Parse(csv.Find_id("Wood_Fence_Level").value);
		}
		else if (obj == 9){
			resource = int.Parse(csv.Find_id("Metal_Chainlink_Cost").value);
			if (resourceCost){
				resourceCost.text = csv.Find_id("Metal_Chainlink_Cost").value;
			}
			resourcePrice = resource;
			// Options 9 and 10 take their level from the Wood_Reinforced_Level row, and 11 and 12
			// from Metal_Chainlink_Level.
			level = int.Parse(csv.Find_id("Wood_Reinforced_Level").value);
		}
		else if (obj == 10){
			resource = int.Parse(csv.Find_id("Metal_Chainlink_Cost").value);
			if (resourceCost){
				resourceCost.text = csv.Find_id("Metal_Chainlink_Cost").value;
			}
			resourcePrice = resource;
			level = int.Parse(csv.Find_id("Wood_Reinforced_Level").value);
		}
		else if (obj == 11){
			resource = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
			if (resourceCost){
				int price = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
				resourceCost.text = price.ToString();
				resourcePrice = price;
			}
			else {
				resourcePrice = resource;
			}
			level = int.Parse(csv.Find_id("Metal_Chainlink_Level").value);
		}
		else if (obj == 12){
			resource = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
			if (resourceCost){
				int price = int.Parse(csv.Find_id("Metal_Wall_Cost").value);
				resourceCost.text = price.ToString();
				resourcePrice = price;
			}
			else {
				resourcePrice = resource;
			}
			level = int.Parse(csv.Find_id("Metal_Chainlink_Level").value);
		}
		else if (obj == 13){
			resource = int.Parse(csv.Find_id("Wood_Tower01_Cost").value);
			if (resourceCost){
				resourceCost.text = csv.Find_id("Wood_Tower01_Cost").value;
			}
			resourcePrice = resource;
			level = int.Parse(csv.Find_id("Wood_Tower01_Level").value);
		}
		else if (obj == 14){
			resource = int.Parse(csv.Find_id("Wood_Tower02_Cost").value);
			resourcePrice = resource;
			if (resourceCost){
				// In this branch and in 15, 17 and 18, resourcePrice is set again from the same
				// row when resourceCost is assigned.
				int price = int.Parse(csv.Find_id("Wood_Tower02_Cost").value);
				resourceCost.text = price.ToString();
				resourcePrice = price;
			}
			// Tower tiers read the level row of the tier listed before them. For example,
			// Wood_Tower02 uses Wood_Tower01_Level.
			level = int.Parse(csv.Find_id("Wood_Tower01_Level").value);
		}
		else if (obj == 15){
			resource = int.Parse(csv.Find_id("Wood_Tower03_Cost").value);
			resourcePrice = resource;
			if (resourceCost){
				int price = int.Parse(csv.Find_id("Wood_Tower03_Cost").value);
				resourceCost.text = price.ToString();
				resourcePrice = price;
			}
			level = int.Parse(csv.Find_id("Wood_Tower02_Level").value);
		}
		else if (obj == 16){
			resource = int.Parse(csv.Find_id("Metal_Tower01_Cost").value);
			if (resourceCost){
				resourceCost.text = csv.Find_id("Metal_Tower01_Cost").value;
			}
			resourcePrice = resource;
			level = int.Parse(csv.Find_id("Wood_Tower03_Level").value);
		}
		else if (obj == 17){
			resource = int.Parse(csv.Find_id("Metal_Tower02_Cost").value);
			resourcePrice = resource;
			if (resourceCost){
				int price = int.Parse(csv.Find_id("Metal_Tower02_Cost").value);
				resourceCost.text = price.ToString();
				resourcePrice = price;
			}
			level = int.Parse(csv.Find_id("Metal_Tower01_Level").value);
		}
		else if (obj == 18){
			resource = int.Parse(csv.Find_id("Metal_Tower03_Cost").value);
			resourcePrice = resource;
			if (resourceCost){
				int price = int.Parse(csv.Find_id("Metal_Tower03_Cost").value);
				resourceCost.text = price.ToString();				
				resourcePrice = price;
			}
			level = int.Parse(csv.Find_id("Metal_Tower02_Level").value);
		}
		else if (obj == 19){
			resource = int.Parse(csv.Find_id("Wood_Tent_Cost").value);
			// From here on, the branches write resourceCost.text without checking that it is
			// assigned.
			resourceCost.text = csv.Find_id("Wood_Tent_Cost").value;
			resourcePrice = resource;
		}
		else if (obj == 20){
			resource = int.Parse(csv.Find_id("Wood_Hut_Cost").value);
			resourceCost.text = csv.Find_id("Wood_Hut_Cost").value;
			resourcePrice = resource;
		}
		else if (obj == 21){
			resource = int.Parse(csv.Find_id("Metal_Hut_Cost").value);
			resourceCost.text = csv.Find_id("Metal_Hut_Cost").value;
			resourcePrice = resource;
		}
		else if (obj == 30){
			resource = int.Parse(csv.Find_id("Mine_Cost").value);
			resourceCost.text = csv.Find_id("Mine_Cost").value;
			resourcePrice = resource;
		}
		}
	}
	
	void Update () {
		
		// The lock is cleared as soon as the level requirement is met, whatever the costs. Later
		// branches may clear it as well.
		if (Home.level >= level){
			if (locked && locked.activeSelf){
				locked.SetActive(false);
			}
		}
		
		// The player index comes from a BuildSystem two levels up. If there is none, it falls back
		// to a BuildHealth three levels up, which must exist.
		if (transform.parent.parent.gameObject.GetComponent<BuildSystem>()){
			if (transform.parent.parent.gameObject.GetComponent<BuildSystem>().player != player){
				player = transform.parent.parent.gameObject.GetComponent<BuildSystem>().player;
			}
		}
		else {
			if (transform.parent.parent.parent.gameObject.GetComponent<BuildHealth>().player != player){
				player = transform.parent.parent.parent.gameObject.GetComponent<BuildHealth>().player;
			}
		}
		
		// Player 0
		if (player == 0){
		if (tower){
			// Player 0 spends only the shared Home pools. Both the tower and non-tower paths apply
			// this same three-part test.
			if (Home.food >= foodPrice && 
				Home.resource >= resourcePrice && 
				Home.level >= level){
				
				// Material
				if (rend.sharedMaterial != lit){
					rend.material = lit;
				}
				if (upgrade && !arrow.activeSelf){
					arrow.SetActive(true);
				}

				// Locked
				if (locked && locked.activeSelf){
					locked.SetActive(false);
				}
				
            } else {
				
				// Material
				if (rend.sharedMaterial == lit){
					rend.material = unlit;
				}
				if (upgrade && arrow.activeSelf){
					arrow.SetActive(false);
				}
				
				// Locked
				if (Home.level < level && locked && !locked.activeSelf){
					locked.SetActive(true);
				}
				
            }
			
			// This override runs after the test above and dims any option whose price is positive
			// while its pool is empty. An option with resourcePrice 0 stays lit when Home.resource
			// is 0.
			if (resourcePrice > 0 && Home.resource <= 0) {
                rend.material = unlit;
            }
            if (foodPrice > 0 && Home.food <= 0){
                rend.material = unlit;
            }
		}
		else {
        // Non-tower options for player 0 use the same cost, level and empty-pool rules as the
        // tower path.
        if (Home.food >= foodPrice && 
			Home.resource >= resourcePrice && 
			Home.level >= level){
				
			// Material
			if (rend.sharedMaterial != lit){
				rend.material = lit;
			}
			if (upgrade && !arrow.activeSelf){
				arrow.SetActive(true);
			}
			
			// Locked
			if (locked && locked.activeSelf){
				locked.SetActive(false);
			}
			
		} else {
			
			// Material
			if (rend.sharedMaterial == lit){
				rend.material = unlit;
			}
			if (upgrade && arrow.activeSelf){
				arrow.SetActive(false);
			}
			
			// Locked
			if (Home.level < level && locked && !locked.activeSelf){
				locked.SetActive(true);
			}
				
		}
		
		if (resourcePrice > 0 && Home.resource <= 0) {
            rend.material = unlit;
        }
        if (foodPrice > 0 && Home.food <= 0){
            rend.material = unlit;
        }
		}
		} // End Player 0
		
		// Player 1
		else if (player == 1){
        // Here && binds tighter than ||, so the option lights in three cases. The first is when it
        // is affordable from the player's pool plus Home, the level is met and objective is above
        // 21. The second is obj 5 while objective is below 20. The third is obj 3 while objective
        // is exactly 20. For example, with objective 15, obj 5 lights even with no resources, and
        // every other option stays unlit.
        if (PlayerResources.player1rawfood + Home.food >= foodPrice && 
			PlayerResources.player1resource + Home.resource >= resourcePrice && 
			Home.level >= level && TutorialQuest.objective > 21 || obj == 5 && TutorialQuest.objective < 20 || obj == 3 && TutorialQuest.objective == 20){
				
			// Material
			if (rend.sharedMaterial != lit){
				rend.material = lit;
			}
			if (upgrade && !arrow.activeSelf){
				arrow.SetActive(true);
			}
			
			// Locked
			if (locked && locked.activeSelf){
				locked.SetActive(false);
			}
			
		} else {
			
			// Material
			if (rend.sharedMaterial == lit){
				rend.material = unlit;
			}
			if (upgrade && arrow.activeSelf){
				arrow.SetActive(false);
			}
			
			// Locked
			if (Home.level < level && locked && !locked.activeSelf){
				// In the tutorial-driven case, the lock still depends only on Home.level, even
				// when the option is unlit for tutorial reasons.
				locked.SetActive(true);
			}
				
		}
		
		// The empty-pool override uses the same combined total. With player1resource 0 and
		// Home.resource 0, a priced option is dimmed even if the tutorial clause lit it.
		if (resourcePrice > 0 && PlayerResources.player1resource + Home.resource <= 0) {
            rend.material = unlit;
        }
        if (foodPrice > 0 && PlayerResources.player1rawfood + Home.food<= 0){
            rend.material = unlit;
        }
		} // End Player 1
		
		// Player 2
		else if (player == 2){
        // Players 2 to 4 repeat the player 1 logic, each with their own PlayerResources fields.
        if (PlayerResources.player2rawfood + Home.food >= foodPrice && 
			PlayerResources.player2resource + Home.resource >= resourcePrice && 
			Home.level >= level && TutorialQuest.objective > 21 || obj == 5 && TutorialQuest.objective < 20 || obj == 3 && TutorialQuest.objective == 20){
				
			// Material
			if (rend.sharedMaterial != lit){
				rend.material = lit;
			}
			if (upgrade && !arrow.activeSelf){
				arrow.SetActive(true);
			}
			
			// Locked
			if (locked && locked.activeSelf){
				locked.SetActive(false);
			}
			
		} else {
			
			// Material
			if (rend.sharedMaterial == lit){
				rend.material = unlit;
			}
			if (upgrade && arrow.activeSelf){
				arrow.SetActive(false);
			}
			
			// Locked
			if (Home.level < level && locked && !locked.activeSelf){
				locked.SetActive(true);
			}
				
		}
		
		if (resourcePrice > 0 && PlayerResources.player2resource + Home.resource <= 0) {
            rend.material = unlit;
        }
        if (foodPrice > 0 && PlayerResources.player2rawfood + Home.food <= 0){
            rend.material = unlit;
        }
		} // End Player 2
		
		// Player 3
		else if (player == 3){
        if (PlayerResources.player3rawfood + Home.food >= foodPrice && 
			PlayerResources.player3resource + Home.resource >= resourcePrice && 
			Home.level >= level && TutorialQuest.objective > 21 || obj == 5 && TutorialQuest.objective < 20 || obj == 3 && TutorialQuest.objective == 20){
				
			// Material
			if (rend.sharedMaterial != lit){
				rend.material = lit;
			}
			if (upgrade && !arrow.activeSelf){
				arrow.SetActive(true);
			}
			
			// Locked
			if (locked && locked.activeSelf){
				locked.SetActive(false);
			}
			
		} else {
			
			// Material
			if (rend.sharedMaterial == lit){
				rend.material = unlit;
			}
			if (upgrade && arrow.activeSelf){
				arrow.SetActive(false);
			}
			
			// Locked
			if (Home.level < level && locked && !locked.activeSelf){
				locked.SetActive(true);
			}
				
		}
		
		if (resourcePrice > 0 && PlayerResources.player3resource + Home.resource <= 0) {
            rend.material = unlit;
        }
        if (foodPrice > 0 && PlayerResources.player3rawfood + Home.food <= 0){
            rend.material = unlit;
        }
		} // End Player 3
		
		// Player 4
		else if (player == 4){
        if (PlayerResources.player4rawfood + Home.food >= foodPrice && 
			PlayerResources.player4resource + Home.resource >= resourcePrice && 
			Home.level >= level && TutorialQuest.objective > 21 || obj == 5 && TutorialQuest.objective < 20 || obj == 3 && TutorialQuest.objective == 20){
				
			// Material
			if (rend.sharedMaterial != lit){
				rend.material = lit;
			}
			if (upgrade && !arrow.activeSelf){
				arrow.SetActive(true);
			}
			
			// Locked
			if (locked && locked.activeSelf){
				locked.SetActive(false);
			}
			
		} else {
			
			// Material
			if (rend.sharedMaterial == lit){
				rend.material = unlit;
			}
			if (upgrade && arrow.activeSelf){
				arrow.SetActive(false);
			}
			
			// Locked
			if (Home.level < level && locked && !locked.activeSelf){
				locked.SetActive(true);
			}
				
		}
		
		if (resourcePrice > 0 && PlayerResources.player4resource + Home.resource <= 0) {
            rend.material = unlit;
        }
        if (foodPrice > 0 && PlayerResources.player4rawfood + Home.food <= 0){
            rend.material = unlit;
        }
		} // End Player 4
		
		// This test is true when some selected character lacks its matching BuildHealth flag, and
		// then nothing further happens. Only when every selected character's BuildHealth flag is
		// set does control reach the else-if.
		if (CharacterSelect.sheriff && !BuildHealth.sheriff ||
		CharacterSelect.farmer && !BuildHealth.farmer ||
		CharacterSelect.counselor && !BuildHealth.counselor ||
		CharacterSelect.drunk && !BuildHealth.drunk ||
		CharacterSelect.housewife && !BuildHealth.housewife ||
		CharacterSelect.jock && !BuildHealth.jock ||
		CharacterSelect.nurse && !BuildHealth.nurse ||
		CharacterSelect.girlscout && !BuildHealth.girlscout ||
		CharacterSelect.gravedigger && !BuildHealth.gravedigger ||
		CharacterSelect.mountainman && !BuildHealth.mountainman ||
		CharacterSelect.grimkey && !BuildHealth.grimkey){
		}
		else if (obj >= 13 && obj <= 18){
			rend.material = unlit;
		}
	}
}
