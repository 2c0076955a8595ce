/*
 * Keeps upgrade state for four players in static fields. Each player has three slots that each
 * hold a code, plus one flag per stat that says whether any slot holds that stat's code. Start
 * clears every slot and flag, and Update rebuilds all sixteen flags each frame from the slots.
 * Other code therefore only needs to write slot values and read the flags.
 */
using UnityEngine;

public class PlayerUpgrades : MonoBehaviour {

	/// <summary>
	/// Slot codes: 1 sets Atk, 2 Def, 3 Spd and 4 Vit; 0 or any other value sets no flag.
	/// </summary>
	public static int player1slotA;
	public static int player1slotB;
	public static int player1slotC;
	public static bool player1Atk;
	public static bool player1Def;
	public static bool player1Spd;
	public static bool player1Vit;
	public static int player2slotA;
	public static int player2slotB;
	public static int player2slotC;
	public static bool player2Atk;
	public static bool player2Def;
	public static bool player2Spd;
	public static bool player2Vit;
	public static int player3slotA;
	public static int player3slotB;
	public static int player3slotC;
	public static bool player3Atk;
	public static bool player3Def;
	public static bool player3Spd;
	public static bool player3Vit;
	public static int player4slotA;
	public static int player4slotB;
	public static int player4slotC;
	public static bool player4Atk;
	public static bool player4Def;
	public static bool player4Spd;
	public static bool player4Vit;

	// Use this for initialization
	void Start () {
		// Because the fields are static, every PlayerUpgrades that starts wipes the slots of all
		// four players, including values written before this Start.
		player1slotA = 0;
		player1slotB = 0;
		player1slotC = 0;
		player1Atk = false;
		player1Def = false;
		player1Spd = false;
		player1Vit = false;
		player2slotA = 0;
		player2slotB = 0;
		player2slotC = 0;
		player2Atk = false;
		player2Def = false;
		player2Spd = false;
		player2Vit = false;
		player3slotA = 0;
		player3slotB = 0;
		player3slotC = 0;
		player3Atk = false;
		player3Def = false;
		player3Spd = false;
		player3Vit = false;
		player4slotA = 0;
		player4slotB = 0;
		player4slotC = 0;
		player4Atk = false;
		player4Def = false;
		player4Spd = false;
		player4Vit = false;
	}
	
	// Update is called once per frame
	void Update () {
		// A flag is true if any of the three slots holds its code, so a duplicated code counts
		// once. For example, slotA 3, slotB 1, slotC 0 gives Atk and Spd true and Def and Vit
		// false.
		if (player1slotA == 1 || player1slotB == 1 || player1slotC == 1)
		{
			player1Atk = true;
		}
		else
		{
			player1Atk = false;
		}
		if (player1slotA == 2 || player1slotB == 2 || player1slotC == 2)
		{
			player1Def = true;
		}
		else
		{
			player1Def = false;
		}
		if (player1slotA == 3 || player1slotB == 3 || player1slotC == 3)
		{
			player1Spd = true;
		}
		else
		{
			player1Spd = false;
		}
		if (player1slotA == 4 || player1slotB == 4 || player1slotC == 4)
		{
			player1Vit = true;
		}
		else
		{
			player1Vit = false;
		}

		if (player2slotA == 1 || player2slotB == 1 || player2slotC == 1)
		{
			player2Atk = true;
		}
		else
		{
			player2Atk = false;
		}
		if (player2slotA == 2 || player2slotB == 2 || player2slotC == 2)
		{
			player2Def = true;
		}
		else
		{
			player2Def = false;
		}
		if (player2slotA == 3 || player2slotB == 3 || player2slotC == 3)
		{
			player2Spd = true;
		}
		else
		{
			player2Spd = false;
		}
		if (player2slotA == 4 || player2slotB == 4 || player2slotC == 4)
		{
			player2Vit = true;
		}
		else
		{
			player2Vit = false;
		}

		if (player3slotA == 1 || player3slotB == 1 || player3slotC == 1)
		{
			player3Atk = true;
		}
		else
		{
			player3Atk = false;
		}
		if (player3slotA == 2 || player3slotB == 2 || player3slotC == 2)
		{
			player3Def = true;
		}
		else
		{
			player3Def = false;
		}
		if (player3slotA == 3 || player3slotB == 3 || player3slotC == 3)
		{
			player3Spd = true;
		}
		else
		{
			player3Spd = false;
		}
		if (player3slotA == 4 || player3slotB == 4 || player3slotC == 4)
		{
			player3Vit = true;
		}
		else
		{
			player3Vit = false;
		}

		// The flags are rebuilt every frame, so a flag goes back to false on the next Update after
		// its code leaves all three slots.
		if (player4slotA == 1 || player4slotB == 1 || player4slotC == 1)
		{
			player4Atk = true;
		}
		else
		{
			player4Atk = false;
		}
		if (player4slotA == 2 || player4slotB == 2 || player4slotC == 2)
		{
			player4Def = true;
		}
		else
		{
			player4Def = false;
		}
		if (player4slotA == 3 || player4slotB == 3 || player4slotC == 3)
		{
			player4Spd = true;
		}
		else
		{
			player4Spd = false;
		}
		if (player4slotA == 4 || player4slotB == 4 || player4slotC == 4)
		{
			player4Vit = true;
		}
		else
		{
			player4Vit = false;
		}
	}
}
