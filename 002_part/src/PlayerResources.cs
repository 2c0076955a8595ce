/*
 * Holds game-wide counters for four players in static fields, so every instance of this component
 * and any other code read and write the same values. When a new game starts, each instance loads
 * the resource, raw food, food and level counts of its own player from a CSVTable on the same
 * object. Every frame it shows that player's resource and raw food on two text meshes, then clamps
 * the stored counters to their upper limits. Loaded bullets, max bullets, health and bones are not
 * loaded here.
 */
using UnityEngine;

public class PlayerResources : MonoBehaviour
{
	public TextMesh resourceText;
	public TextMesh rawfoodText;
	/// <summary>
	/// Selects which player's static fields this instance loads and displays; a value outside 1 to
	/// 4 skips both and leaves the text unchanged, though Limits still runs.
	/// </summary>
	public int player = 1;
	
	/// <summary>
	/// Static, so each value is one slot shared by all instances and kept across scene loads; with
	/// several instances, each one clamps all players every frame.
	/// </summary>
	public static int player1resource;
	public static int player1rawfood;
	public static int player1food;
	public static int player1loadedbullet;
	public static int player1maxbullet;
	public static float player1health;
	public static int player1level;
	public static int player2resource;
	public static int player2rawfood;
	public static int player2food;
	public static int player2loadedbullet;
	public static int player2maxbullet;
	public static float player2health;
	public static int player2level;
	public static int player3resource;
	public static int player3rawfood;
	public static int player3food;
	public static int player3loadedbullet;
	public static int player3maxbullet;
	public static float player3health;
	public static int player3level;
	public static int player4resource;
	public static int player4rawfood;
	public static int player4food;
	public static int player4loadedbullet;
	public static int player4maxbullet;
	public static float player4health;
	public static int player4level;
	public static int bones;


    void Start()
    {
        // When Game.newGame is false nothing is read, so the static values already in place are
        // kept.
        if (Game.newGame)
        {
            ReadCSV();
        }
        
    }
	
	void ReadCSV () 
	{
	 	// Without a CSVTable on this object the method does nothing.
	 	CSVTable table = transform.GetComponent<CSVTable>();
		if (table) 
		{
			if (player == 1)
			{
				// Row ids are built from the player number, for example player 1 reads
				// Player1_Resource; int.Parse throws if the value is not an integer.
				player1resource = int.Parse(table.Find_id("Player" + player + "_Resource").value);
				player1rawfood = int.Parse(table.Find_id("Player" + player + "_Raw").value);
				player1food = int.Parse(table.Find_id("Player" + player + "_Food").value);
				player1level = int.Parse(table.Find_id("Player" + player + "_Level").value);
			}
			else if (player == 2 )
			{
				player2resource = int.Parse(table.Find_id("Player" + player + "_Resource").value);
				player2rawfood = int.Parse(table.Find_id("Player" + player + "_Raw").value);
				player2food = int.Parse(table.Find_id("Player" + player + "_Food").value);
				player2level = int.Parse(table.Find_id("Player" + player + "_Level").value);
			}
			else if (player == 3 )
			{
				player3resource = int.Parse(table.Find_id("Player" + player + "_Resource").value);
				player3rawfood = int.Parse(table.Find_id("Player" + player + "_Raw").value);
				player3food = int.Parse(table.Find_id("Player" + player + "_Food").value);
				player3level = int.Parse(table.Find_id("Player" + player + "_Level").value);
			}
			else if (player == 4 )
			{
				player4resource = int.Parse(table.Find_id("Player" + player + "_Resource").value);
				player4rawfood = int.Parse(table.Find_id("Player" + player + "_Raw").value);
				player4food = int.Parse(table.Find_id("Player" + player + "_Food").value);
				player4level = int.Parse(table.Find_id("Player" + player + "_Level").value);
			}
		}
	 }
	
	void Update ()
	{
		if (player == 1)
		{
			resourceText.text = player1resource.ToString();
			rawfoodText.text = player1rawfood.ToString();
		}
		else if (player == 2)
		{
			resourceText.text = player2resource.ToString();
			rawfoodText.text = player2rawfood.ToString();
		}
		else if (player == 3)
		{
			resourceText.text = player3resource.ToString();
			rawfoodText.text = player3rawfood.ToString();
		}
		else if (player == 4)
		{
			resourceText.text = player4resource.ToString();
			rawfoodText.text = player4rawfood.ToString();
		}
		// The text is set before clamping, so a value above its limit can be shown for one frame
		// before it is cut back.
		Limits();
	}
	
	void Limits () 
	{
		// Only upper limits are enforced, so negative values pass through unchanged; health is not
		// clamped at all.
		if (player1resource > 999)
		{
			player1resource = 999;
		}
		if (player1rawfood > 99)
		{
			player1rawfood = 99;
		}
		if (player1food > 5)
		{
			player1food = 5;
		}
		if (player1loadedbullet > 6)
		{
			player1loadedbullet = 6;
		}
		if (player1maxbullet > 999)
		{
			player1maxbullet = 999;
		}
		if (player1level > 999)
		{
			player1level = 999;
		}
		if (player2resource > 999)
		{
			player2resource = 999;
		}
		if (player2rawfood > 99)
		{
			player2rawfood = 99;
		}
		if (player2food > 5)
		{
			player2food = 5;
		}
		if (player2loadedbullet > 6)
		{
			player2loadedbullet = 6;
		}
		if (player2maxbullet > 999)
		{
			player2maxbullet = 999;
		}
		if (player2level > 999)
		{
			player2level = 999;
		}
		if (player3resource > 999)
		{
			player3resource = 999;
		}
		if (player3rawfood > 99)
		{
			player3rawfood = 99;
		}
		if (player3food > 5)
		{
			player3food = 5;
		}
		if (player3loadedbullet > 6)
		{
			player3loadedbullet = 6;
		}
		if (player3maxbullet > 999)
		{
			player3maxbullet = 999;
		}
		if (player3level > 999)
		{
			player3level = 999;
		}
		if (player4resource > 999)
		{
			player4resource = 999;
		}
		if (player4rawfood > 99)
		{
			player4rawfood = 99;
		}
		if (player4food > 5)
		{
			player4food = 5;
		}
		if (player4loadedbullet > 6)
		{
			player4loadedbullet = 6;
		}
		if (player4maxbullet > 999)
		{
			player4maxbullet = 999;
		}
		if (player4level > 999)
		{
			player4level = 999;
		}
		if (bones > 999)
		{
			bones = 999;
		}
	}
}
