/*
 * Drives one player's character picker on a four-player selection screen. Twelve static flags hold
 * which of the slots 0 to 11 can be picked, and all pickers share them; ReadCSV fills them from a
 * CSV table. Each frame, Update works out the highest enabled slot, steps past disabled slots and
 * wraps the player's skin index into 0..3. It then shows the stat sprite and character sprite for
 * the current slot. OnEnable and Start load the player's stored character from PlayerManager,
 * where ids are 1-based, and OnDisable copies the current slot to that player's summary renderer.
 * ChooseAvailable commits the slot back to PlayerManager as chosen + 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class CharacterSelect : MonoBehaviour {
	/// <summary>
	/// Availability flags for slots 0 to 11 in that order. SetMax, PrevAvailable, NextAvailable and
	/// ChooseAvailable each test a slot through its flag. They are static, so a change made by one
	/// picker is seen by every picker, and only slot 0 starts enabled.
	/// </summary>
	public static bool survivor = true;
	public static bool sheriff = false;
	public static bool farmer = false;
	public static bool counselor = false;
	public static bool drunk = false;
	public static bool housewife = false;
	public static bool jock = false;
	public static bool nurse = false;
	public static bool girlscout = false;
	public static bool gravedigger = false;
	public static bool mountainman = false;
	public static bool grimkey = false;

	/// <summary>
	/// Which player this picker serves, 1 to 4. It selects the PlayerManager fields, the Players
	/// skin index and the p1Chosen..p4Chosen renderer that the branches below use.
	/// </summary>
	public int player = 1;

	/// <summary>
	/// Zero-based slot currently shown. It indexes stats and the four sprite arrays, so those
	/// arrays need an entry for every slot up to maxCharacters.
	/// </summary>
	public int chosen;
	/// <summary>
	/// Highest enabled slot seen so far, raised by SetMax each frame.
	/// </summary>
	public int maxCharacters;

	/// <summary>
	/// Preview renderer, refreshed every frame by Update.
	/// </summary>
	public SpriteRenderer chosenSprite;

	/// <summary>
	/// Per-player summary renderers. Only the one matching player is written, in OnEnable, Start
	/// and OnDisable.
	/// </summary>
	public SpriteRenderer p1Chosen;
	public SpriteRenderer p2Chosen;
	public SpriteRenderer p3Chosen;
	public SpriteRenderer p4Chosen;

	/// <summary>
	/// Character sprites per skin, each indexed by slot: sprite for skin 0, sprite1 for skin 1,
	/// sprite2 for skin 2 and sprite3 for skin 3.
	/// </summary>
	public Sprite[] sprite;
	public Sprite[] sprite1;
	public Sprite[] sprite2;
	public Sprite[] sprite3;

	public SpriteRenderer characterStat;
	/// <summary>
	/// Stat panels indexed by slot, shown through characterStat.
	/// </summary>
	public Sprite[] stats;

	public bool moved = false;
	
	public bool changed = false;

	public bool movedKey = false;

	/// <summary>
	/// Direction for skipping disabled slots: true steps downward through PrevAvailable, false
	/// steps upward through NextAvailable. Update sets it to true whenever chosen is 0.
	/// </summary>
	public bool left;

	/// <summary>
	/// Reads one numeric value per character from the CSVTable on this object. A value above zero
	/// enables the slot and zero or below disables it, so "1" enables and "0" disables. Parsing
	/// uses the invariant culture so a decimal point reads the same under any system locale, and
	/// float.Parse throws on text that is not a number. With no CSVTable component, every flag
	/// keeps its current value.
	/// </summary>
	void ReadCSV() {
		CSVTable table = transform.GetComponent<CSVTable>();
		
		if (table) {
			if (float.Parse (table.Find_id ("Survivor").value, CultureInfo.InvariantCulture) > 0) {
				survivor = true;
			} else {
				survivor = false;
			}
			if (float.Parse (table.Find_id ("Sheriff").value, CultureInfo.InvariantCulture) > 0) {
				sheriff = true;
			} else {
				sheriff = false;
			} 
			if (float.Parse (table.Find_id ("Farmer").value, CultureInfo.InvariantCulture) > 0) {
				farmer = true;
			} else {
				farmer = false;
			} 
			if (float.Parse (table.Find_id ("Counselor").value, CultureInfo.InvariantCulture) > 0) {
				counselor = true;
			} else {
				counselor = false;
			} 
			if (float.Parse (table.Find_id ("Drunk").value, CultureInfo.InvariantCulture) > 0) {
				drunk = true;
			} else {
				drunk = false;
			} 
			if (float.Parse (table.Find_id ("Housewife").value, CultureInfo.InvariantCulture) > 0) {
				housewife = true;
			} else {
				housewife = false;
			} 
			if (float.Parse (table.Find_id ("Jock").value, CultureInfo.InvariantCulture) > 0) {
				jock = true;
			} else {
				jock = false;
			} 
			if (float.Parse (table.Find_id ("Nurse").value, CultureInfo.InvariantCulture) > 0) {
				nurse = true;
			} else {
				nurse = false;
			} 
			if (float.Parse (table.Find_id ("GirlScout").value, CultureInfo.InvariantCulture) > 0) {
				girlscout = true;
			} else {
				girlscout = false;
			} 
			if (float.Parse (table.Find_id ("Gravedigger").value, CultureInfo.InvariantCulture) > 0) {
				gravedigger = true;
			} else {
				gravedigger = false;
			} 
			if (float.Parse (table.Find_id ("MountainMan").value, CultureInfo.InvariantCulture) > 0) {
				mountainman = true;
			} else {
				mountainman = false;
			} 
			if (float.Parse (table.Find_id ("Grimkey").value, CultureInfo.InvariantCulture) > 0) {
				grimkey = true;
			} else {
				grimkey = false;
			} 
		}

	}

	/// <summary>
	/// Loads the slot from PlayerManager.currentOne..currentFour, which hold 1-based ids, so 3
	/// becomes slot 2. A stored 0, which ChooseAvailable leaves there, gives -1 and is clamped to
	/// slot 0 below.
	/// </summary>
	void OnEnable () {
		if (player == 1) {
			chosen = PlayerManager.currentOne - 1;
		}
		if (player == 2) {
			chosen = PlayerManager.currentTwo - 1;
		}
		if (player == 3) {
			chosen = PlayerManager.currentThree - 1;
		}
		if (player == 4) {
			chosen = PlayerManager.currentFour - 1;
		}

		// Clamping keeps the array lookups below from indexing at -1.
		if (chosen < 0) {
			chosen = 0;
		}

		// Shows the loaded slot in the player's summary renderer, taken from the array for that
		// player's skin. A skin index outside 0..3 leaves the renderer unchanged.
		if (player == 1) {
			if (Players.p1Skin == 0) {
				p1Chosen.sprite = sprite[chosen];
			}

			if (Players.p1Skin == 1) {
				p1Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p1Skin == 2) {
				p1Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p1Skin == 3) {
				p1Chosen.sprite = sprite3[chosen];
			}	
		}	

		if (player == 2) {
			if (Players.p2Skin == 0) {
				p2Chosen.sprite = sprite[chosen];
			}

			if (Players.p2Skin == 1) {
				p2Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p2Skin == 2) {
				p2Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p2Skin == 3) {
				p2Chosen.sprite = sprite3[chosen];
			}	
		}	

		if (player == 3) {
			if (Players.p3Skin == 0) {
				p3Chosen.sprite = sprite[chosen];
			}

			if (Players.p3Skin == 1) {
				p3Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p3Skin == 2) {
				p3Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p3Skin == 3) {
				p3Chosen.sprite = sprite3[chosen];
			}	
		}	
	
		if (player == 4) {
			if (Players.p4Skin == 0) {
				p4Chosen.sprite = sprite[chosen];
			}

			if (Players.p4Skin == 1) {
				p4Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p4Skin == 2) {
				p4Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p4Skin == 3) {
				p4Chosen.sprite = sprite3[chosen];
			}	
		}				
	}

	// Use this for initialization
	void Start () {
		// Repeats the OnEnable load, but from PlayerManager.playerOne..playerFour, the ids that
		// ChooseAvailable commits. Unity runs OnEnable before Start on first activation, so the
		// committed character replaces the one loaded from the current fields. Later re-enables
		// run only OnEnable.
		if (player == 1) {
			chosen = PlayerManager.playerOne - 1;
		}
		if (player == 2) {
			chosen = PlayerManager.playerTwo - 1;
		}
		if (player == 3) {
			chosen = PlayerManager.playerThree - 1;
		}
		if (player == 4) {
			chosen = PlayerManager.playerFour - 1;
		}

		if (chosen < 0) {
			chosen = 0;
		}

		if (player == 1) {
			if (Players.p1Skin == 0) {
				p1Chosen.sprite = sprite[chosen];
			}
			
			if (Players.p1Skin == 1) {
				p1Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p1Skin == 2) {
				p1Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p1Skin == 3) {
				p1Chosen.sprite = sprite3[chosen];
			}	
		}	

		if (player == 2) {
			if (Players.p2Skin == 0) {
				p2Chosen.sprite = sprite[chosen];
			}
			
			if (Players.p2Skin == 1) {
				p2Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p2Skin == 2) {
				p2Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p2Skin == 3) {
				p2Chosen.sprite = sprite3[chosen];
			}	
		}	
		
		if (player == 3) {
			if (Players.p3Skin == 0) {
				p3Chosen.sprite = sprite[chosen];
			}
			
			if (Players.p3Skin == 1) {
				p3Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p3Skin == 2) {
				p3Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p3Skin == 3) {
				p3Chosen.sprite = sprite3[chosen];
			}	
		}	
		
		if (player == 4) {
			if (Players.p4Skin == 0) {
				p4Chosen.sprite = sprite[chosen];
			}
			
			if (Players.p4Skin == 1) {
				p4Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p4Skin == 2) {
				p4Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p4Skin == 3) {
				p4Chosen.sprite = sprite3[chosen];
			}	
		}		
		if (Game.newGame) {
		}
	}

	/// <summary>
	/// Raises maxCharacters to the index of the highest enabled slot. Slots are checked in
	/// ascending order, so the last true flag wins: with survivor, sheriff and farmer enabled it
	/// ends at 2. The value is only ever raised, so disabling a slot later does not lower it.
	/// </summary>
	void SetMax() {
		if (survivor && maxCharacters < 0) {
			maxCharacters = 0;
		}
		
		if (sheriff && maxCharacters < 1) {
			maxCharacters = 1;
		}
		
		if (farmer && maxCharacters < 2) {
			maxCharacters = 2;
		}
		
		if (counselor && maxCharacters < 3) {
			maxCharacters = 3;
		}
		
		if (drunk && maxCharacters < 4) {
			maxCharacters = 4;
		}
		
		if (housewife && maxCharacters < 5) {
			maxCharacters = 5;
		}
		
		if (jock && maxCharacters < 6) {
			maxCharacters = 6;
		}
		
		if (nurse && maxCharacters < 7) {
			maxCharacters = 7;
		}
		
		if (girlscout && maxCharacters < 8) {
			maxCharacters = 8;
		}
		
		if (gravedigger && maxCharacters < 9) {
			maxCharacters = 9;
		}
		
		if (mountainman && maxCharacters < 10) {
			maxCharacters = 10;
		}
		
		if (grimkey && maxCharacters < 11) {
			maxCharacters = 11;
		}
	}

	/// <summary>
	/// Moves at most one slot down per call when the current slot is disabled, and does nothing
	/// when it is enabled. Update calls it once a frame, so a run of disabled slots is crossed over
	/// several frames: starting at 3 with counselor and farmer disabled, it goes 3 to 2 to 1. From
	/// a disabled slot 0 it wraps to maxCharacters.
	/// </summary>
	void PrevAvailable() {
		if (chosen == 0 && (!survivor)) {
			chosen = maxCharacters;
		}
		
		else if (chosen == 1 && (!sheriff)) {
			chosen--;
		}

		else if (chosen == 2 && (!farmer)) {
			chosen--;
		}
		
		else if (chosen == 3 && (!counselor)) {
			chosen--;
		}
		
		else if (chosen == 4 && (!drunk)) {
			chosen--;
		}
		
		else if (chosen == 5 && (!housewife)) {
			chosen--;
		}
		
		else if (chosen == 6 && (!jock)) {
			chosen--;
		}
		
		else if (chosen == 7 && (!nurse)) {
			chosen--;
		}
		
		else if (chosen == 8 && (!girlscout)) {
			chosen--;
		}
		
		else if (chosen == 9 && (!gravedigger)) {
			chosen--;
		}
		
		else if (chosen == 10 && (!mountainman)) {
			chosen--;
		}
		
		else if (chosen == 11 && (!grimkey)) {
			chosen--;
		}
	}	

	/// <summary>
	/// Upward counterpart of PrevAvailable, moving one slot per call. A step past maxCharacters is
	/// not wrapped here; Update resets chosen to 0 at the start of the next frame.
	/// </summary>
	void NextAvailable() {
		if (chosen == 0 && (!survivor)) {
			chosen++;
		}
		
		else if (chosen == 1 && (!sheriff)) {
			chosen++;
		}
		
		else if (chosen == 2 && (!farmer)) {
			chosen++;
		}
		
		else if (chosen == 3 && (!counselor)) {
			chosen++;
		}
		
		else if (chosen == 4 && (!drunk)) {
			chosen++;
		}
		
		else if (chosen == 5 && (!housewife)) {
			chosen++;
		}
		
		else if (chosen == 6 && (!jock)) {
			chosen++;
		}
		
		else if (chosen == 7 && (!nurse)) {
			chosen++;
		}
		
		else if (chosen == 8 && (!girlscout)) {
			chosen++;
		}
		
		else if (chosen == 9 && (!gravedigger)) {
			chosen++;
		}
		
		else if (chosen == 10 && (!mountainman)) {
			chosen++;
		}
		
		else if (chosen == 11 && (!grimkey)) {
			chosen++;
		}
	}

	/// <summary>
	/// Commits the current slot for this player. The player's current field is reset to 0 in every
	/// case. Only if the slot's flag is set does the 1-based id chosen + 1 go into the matching
	/// PlayerManager player field, and the player's MapChooser dead flag is cleared. For example,
	/// player 2 on slot 4 with drunk enabled stores playerTwo = 5; on a disabled slot only the
	/// reset happens.
	/// </summary>
	public void ChooseAvailable() {
		if (player == 1) {
			PlayerManager.currentOne = 0;
		}
		if (player == 2) {
			PlayerManager.currentTwo = 0;
		}
		if (player == 3) {
			PlayerManager.currentThree = 0;
		}
		if (player == 4) {
			PlayerManager.currentFour = 0;
		}

		if (chosen == 0 && survivor) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 1 && sheriff) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 2 && farmer) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 3 && counselor) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 4 && drunk) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 5 && housewife) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 6 && jock) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 7 && nurse) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 8 && girlscout) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 9 && gravedigger) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 10 && mountainman) {
			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
		
		else if (chosen == 11 && grimkey) {

			if (player == 1) {
				PlayerManager.playerOne = chosen + 1;
				MapChooser.player1Dead = false;
			}
			if (player == 2) {
				PlayerManager.playerTwo = chosen + 1;
				MapChooser.player2Dead = false;
			}
			if (player == 3) {
				PlayerManager.playerThree = chosen + 1;
				MapChooser.player3Dead = false;
			}
			if (player == 4) {
				PlayerManager.playerFour = chosen + 1;
				MapChooser.player4Dead = false;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	 // Refreshing the maximum first lets the wrap check below use flags changed by ReadCSV or by
	 // other pickers.
	 SetMax ();

	// Reaching slot 0 switches the skip direction to downward.
	if (chosen == 0) {
			left = true;
		}

		// Wraps past the end back to slot 0, for example after NextAvailable stepped beyond the
		// last enabled slot on the previous frame.
		if (chosen > maxCharacters) {
			chosen = 0;
		}

		// Skin indices are wrapped into 0..3, so stepping them by one cycles through the four
		// sprite arrays: 4 becomes 0 and, below, -1 becomes 3.
		if (Players.p1Skin > 3) {
			Players.p1Skin = 0;
		}
		
		if (Players.p2Skin > 3) {
			Players.p2Skin = 0;
		}
		
		if (Players.p3Skin > 3) {
			Players.p3Skin = 0;
		}
		
		if (Players.p4Skin > 3) {
			Players.p4Skin = 0;
		}

		if (Players.p1Skin < 0) {
			Players.p1Skin = 3;
		}
		
		if (Players.p2Skin < 0) {
			Players.p2Skin = 3;
		}
		
		if (Players.p3Skin < 0) {
			Players.p3Skin = 3;
		}
		
		if (Players.p4Skin < 0) {
			Players.p4Skin = 3;
		}	

		// One skipping step per frame, in the current direction.
		if (left) {
			PrevAvailable ();
		} else {
			NextAvailable();
		}

		// Guards the lookups below against a negative slot.
		if (chosen < 0) {
			chosen = 0;
		}

		// The stat panel and the preview both follow chosen every frame. The preview takes its
		// sprite from the array for this player's skin.
		characterStat.sprite = stats [chosen];

		if (player == 1) {
			if (Players.p1Skin == 0) {
				chosenSprite.sprite = sprite [chosen];
			}

			if (Players.p1Skin == 1) {
				chosenSprite.sprite = sprite1 [chosen];			
			}
			if (Players.p1Skin == 2) {
				chosenSprite.sprite = sprite2 [chosen];			
			}
			if (Players.p1Skin == 3) {
				chosenSprite.sprite = sprite3 [chosen];			
			}
			
		}	
		
		if (player == 2) {
			if (Players.p2Skin == 0) {
				chosenSprite.sprite = sprite[chosen];
			}
			
			if (Players.p2Skin == 1) {
				chosenSprite.sprite = sprite1 [chosen];			
			}
			if (Players.p2Skin == 2) {
				chosenSprite.sprite = sprite2 [chosen];			
			}
			if (Players.p2Skin == 3) {
				chosenSprite.sprite = sprite3 [chosen];			
			}
			
		}	
		
		if (player == 3) {
			if (Players.p3Skin == 0) {
				chosenSprite.sprite = sprite [chosen];
			}
			
			if (Players.p3Skin == 1) {
				chosenSprite.sprite = sprite1 [chosen];			
			}
			if (Players.p3Skin == 2) {
				chosenSprite.sprite = sprite2 [chosen];			
			}
			if (Players.p3Skin == 3) {
				chosenSprite.sprite = sprite3 [chosen];			
			}
			
		}	
		
		if (player == 4) {
			if (Players.p4Skin == 0) {
				chosenSprite.sprite = sprite [chosen];
			}
			
			if (Players.p4Skin == 1) {
				chosenSprite.sprite = sprite1 [chosen];			
			}
			if (Players.p4Skin == 2) {
				chosenSprite.sprite = sprite2 [chosen];			
			}
			if (Players.p4Skin == 3) {
				chosenSprite.sprite = sprite3 [chosen];			
			}
			
		}				
	}

	/// <summary>
	/// Leaves the last shown slot in the player's summary renderer when the picker is turned off.
	/// It uses the same skin-to-array mapping as OnEnable.
	/// </summary>
	void OnDisable() {
		if (player == 1) {
			if (Players.p1Skin == 0) {
				p1Chosen.sprite = sprite[chosen];
			}

			if (Players.p1Skin == 1) {
				p1Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p1Skin == 2) {
				p1Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p1Skin == 3) {
				p1Chosen.sprite = sprite3[chosen];
			}	
		}	
		
		if (player == 2) {
			if (Players.p2Skin == 0) {
				p2Chosen.sprite = sprite[chosen];
			}
			
			if (Players.p2Skin == 1) {
				p2Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p2Skin == 2) {
				p2Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p2Skin == 3) {
				p2Chosen.sprite = sprite3[chosen];
			}	
		}	
		
		if (player == 3) {
			if (Players.p3Skin == 0) {
				p3Chosen.sprite = sprite[chosen];
			}
			
			if (Players.p3Skin == 1) {
				p3Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p3Skin == 2) {
				p3Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p3Skin == 3) {
				p3Chosen.sprite = sprite3[chosen];
			}	
		}	
		
		if (player == 4) {
			if (Players.p4Skin == 0) {
				p4Chosen.sprite = sprite[chosen];
			}
			
			if (Players.p4Skin == 1) {
				p4Chosen.sprite = sprite1[chosen];
			}
			
			if (Players.p4Skin == 2) {
				p4Chosen.sprite = sprite2[chosen];
			}
			
			if (Players.p4Skin == 3) {
				p4Chosen.sprite = sprite3[chosen];
			}	
		}	
	}
}
