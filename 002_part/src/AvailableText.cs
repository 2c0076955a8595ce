/*
 * Each frame recolors a cost display white or red depending on whether the current player can pay
 * that cost, by swapping materials on this object's renderer and on a second label renderer. If
 * bones is set, only the bones check runs. Otherwise bs.player (1 to 4) picks which per-player
 * stockpile in PlayerResources is added to the shared Home pool. The resource, food and builder
 * flags can all be set at once: they run in that order, so the last enabled check decides the
 * colors for the frame. If bs.player is outside 1 to 4, nothing is recolored and the last
 * materials stay.
 */
using UnityEngine;

public class AvailableText : MonoBehaviour {
	
	/// <summary>
	/// Read every frame for its player number unless bones is set, so it must be assigned in that
	/// case.
	/// </summary>
	public BuildSystem bs;
	public bool resource;
	/// <summary>
	/// Threshold for the combined Home.resource plus player resource total, used by both the
	/// resource check and the builder check.
	/// </summary>
	public int resourceCount;
	public bool food;
	public int foodCount;
	public bool builder;
	public int builderCount;
	public bool bones;
	/// <summary>
	/// Compared against the single PlayerResources.bones counter, which is not split by player.
	/// </summary>
	public int bonesCount;
	/// <summary>
	/// Recolored together with text in the resource, food and builder checks, but left untouched in
	/// the bones check.
	/// </summary>
	public Renderer label;
	private Renderer text;
	public Material white;
	public Material red;

	// Use this for initialization
	void Start () {
		// Update assumes this object has a Renderer; without one, text stays null and the first
		// material swap throws.
		text = GetComponent<Renderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The bones check ignores bs.player and changes only the text material, so the label keeps
		// whatever color it last had.
		if (bones) {
			if (PlayerResources.bones >= bonesCount) {
				text.material = white;
			} else {
				text.material = red;
			}
		} else {
			// Example for player 1: Home.resource 3 plus player1resource 2 against resourceCount 5
			// gives 5 >= 5 and turns white; with resourceCount 6 it turns red. The food check
			// works the same way, using raw food and foodCount.
			if (bs.player == 1) {
				if (resource) {
					if (Home.resource + PlayerResources.player1resource >= resourceCount) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
				if (food) {
					if (Home.food + PlayerResources.player1rawfood >= foodCount) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
				// Because && binds tighter than ||, each character forms its own clause: the
				// resources must be enough, that character's CharacterSelect flag must be set, and
				// its BuildHealth flag must be clear. The result is white if any one clause holds.
				// For example, if the sheriff and farmer are selected, BuildHealth.sheriff is set
				// and BuildHealth.farmer is clear, then enough resources give white. If both
				// BuildHealth flags are set, the result is red no matter how many resources there
				// are.
				if (builder) {
					if (Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.sheriff && !BuildHealth.sheriff || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.farmer && !BuildHealth.farmer
					    || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.counselor && !BuildHealth.counselor || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.drunk && !BuildHealth.drunk
					    || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.housewife && !BuildHealth.housewife || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.jock && !BuildHealth.jock
					    || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.nurse && !BuildHealth.nurse || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.girlscout && !BuildHealth.girlscout
					    || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.gravedigger && !BuildHealth.gravedigger || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.mountainman && !BuildHealth.mountainman
					    || Home.resource + PlayerResources.player1resource >= resourceCount && CharacterSelect.grimkey && !BuildHealth.grimkey) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
			}
			// Same three checks as player 1, using player2resource and player2rawfood.
			if (bs.player == 2) {
				if (resource) {
					if (Home.resource + PlayerResources.player2resource >= resourceCount) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
				if (food) {
					if (Home.food + PlayerResources.player2rawfood >= foodCount) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
				if (builder) {
					if (Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.sheriff && !BuildHealth.sheriff || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.farmer && !BuildHealth.farmer
					    || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.counselor && !BuildHealth.counselor || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.drunk && !BuildHealth.drunk
					    || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.housewife && !BuildHealth.housewife || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.jock && !BuildHealth.jock
					    || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.nurse && !BuildHealth.nurse || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.girlscout && !BuildHealth.girlscout
					    || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.gravedigger && !BuildHealth.gravedigger || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.mountainman && !BuildHealth.mountainman
					    || Home.resource + PlayerResources.player2resource >= resourceCount && CharacterSelect.grimkey && !BuildHealth.grimkey) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
			}
			// Same three checks as player 1, using player3resource and player3rawfood.
			if (bs.player == 3) {
				if (resource) {
					if (Home.resource + PlayerResources.player3resource >= resourceCount) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
				if (food) {
					if (Home.food + PlayerResources.player3rawfood >= foodCount) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
				if (builder) {
					if (Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.sheriff && !BuildHealth.sheriff || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.farmer && !BuildHealth.farmer
					    || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.counselor && !BuildHealth.counselor || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.drunk && !BuildHealth.drunk
					    || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.housewife && !BuildHealth.housewife || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.jock && !BuildHealth.jock
					    || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.nurse && !BuildHealth.nurse || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.girlscout && !BuildHealth.girlscout
					    || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.gravedigger && !BuildHealth.gravedigger || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.mountainman && !BuildHealth.mountainman
					    || Home.resource + PlayerResources.player3resource >= resourceCount && CharacterSelect.grimkey && !BuildHealth.grimkey) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
			}
			// Same three checks as player 1, using player4resource and player4rawfood.
			if (bs.player == 4) {
				if (resource) {
					if (Home.resource + PlayerResources.player4resource >= resourceCount) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
				if (food) {
					if (Home.food + PlayerResources.player4rawfood >= foodCount) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
				if (builder) {
					if (Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.sheriff && !BuildHealth.sheriff || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.farmer && !BuildHealth.farmer
					    || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.counselor && !BuildHealth.counselor || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.drunk && !BuildHealth.drunk
					    || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.housewife && !BuildHealth.housewife || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.jock && !BuildHealth.jock
					    || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.nurse && !BuildHealth.nurse || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.girlscout && !BuildHealth.girlscout
					    || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.gravedigger && !BuildHealth.gravedigger || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.mountainman && !BuildHealth.mountainman
					    || Home.resource + PlayerResources.player4resource >= resourceCount && CharacterSelect.grimkey && !BuildHealth.grimkey) {
						label.material = white;
						text.material = white;
					} else {
						label.material = red;
						text.material = red;
					}
				}
			}
		}
	}
}
