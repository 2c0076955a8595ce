/*
 * Runs one shop stand that sells a single stat boost, chosen by which of its four flags is set. A
 * touching player-tagged body claims the stand through the static active flag, which every stand
 * shares, so only one stand is engaged at a time. While engaged, Update shows the boost name and
 * calls the matching buy method every frame. That method acts only when the claiming player's
 * button flag is set, then always clears it, so one press gives at most one purchase. The
 * claiming body leaving contact releases the stand.
 */
using UnityEngine;

public class Store : MonoBehaviour {

	/// <summary>
	/// Flags that pick the boost, set per stand instance. Update checks all four in the order
	/// speed, attack, defense, vitality, so if several are set, the last one's label wins and the
	/// first one's purchase consumes the press.
	/// </summary>
	public bool speed;
	public bool attack;
	public bool defense;
	public bool vitality;
	/// <summary>
	/// Price of every boost here, taken from the single shared counter PlayerResources.bones. The
	/// buy check needs bones &gt;= 5, so a count of exactly 5 can buy and leaves 0.
	/// </summary>
	private int cost = 5;
	/// <summary>
	/// Number 1 to 4 of the player who claimed the stand. It stays 0 until a matching player name
	/// touches it, and with 0 no branch in the buy methods matches, so presses do nothing.
	/// </summary>
	private int player;
	/// <summary>
	/// Per-instance flag for the open menu. It is set together with the static active flag and
	/// cleared when the claiming body leaves this stand.
	/// </summary>
	private bool menu;
	private GameObject claimer;
	/// <summary>
	/// Static, so it is shared by every Store in the scene. While any stand has it set, no other
	/// stand accepts a new player, and idle stands stop resetting their text.
	/// </summary>
	public static bool active = false;
	/// <summary>
	/// Label that shows the boost name while the menu is open and the idle greeting otherwise.
	/// </summary>
	public TextMesh text;
	private bool bought;
	/// <summary>
	/// Shown only while the menu is open. Update toggles it through activeSelf so SetActive is
	/// called only when the state changes.
	/// </summary>
	public GameObject hand;
	/// <summary>
	/// Spawned at the stand's own position and rotation once per successful purchase.
	/// </summary>
	public GameObject particle;
	/// <summary>
	/// Spawned at the stand's position whenever a press is refused, together with the
	/// language-specific needb or needbSP prefab.
	/// </summary>
	public GameObject error;
	/// <summary>
	/// Spawned on each purchase at the bones object and then parented under it; see the steps that
	/// follow each Instantiate of it.
	/// </summary>
	public GameObject costfx;
	/// <summary>
	/// Scene object that holds the spawned costfx. It is distinct from the static
	/// PlayerResources.bones counter that is actually deducted.
	/// </summary>
	public GameObject bones;
	/// <summary>
	/// Warning prefab for language values 0 and 1, spawned 1.5 units above the stand on a refused
	/// press.
	/// </summary>
	public GameObject needb;
	/// <summary>
	/// Warning prefab for language values above 1, placed at the same spot as needb.
	/// </summary>
	public GameObject needbSP;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Menu is true only between a claiming touch and that body's exit, so this branch
		// drives purchases every frame while the player stands there.
		if (menu) 
		{
			// Checking activeSelf first avoids calling SetActive again every frame once the hand
			// is already shown.
			if (!hand.activeSelf) {
				hand.SetActive(true);
			}


			// Each boost block sets the label before calling its buy method. Because the blocks
			// are separate ifs and not else-ifs, a stand with two flags set runs both methods in
			// one frame.
			if (speed) {
				// Values 0 and 1 give the English label; any larger value gives the Spanish one,
				// which uses a line break to fit the two-line text mesh.
				if(Game.language<=1)
				{
					text.text = "Speed Boost";
				}

				else
				{
					text.text = "Aumento De\nVelocidad";
				}
				// Runs every frame, but it only acts on a frame where the claiming player's button
				// flag is true, and then clears that flag.
				Speed ();
			}
			// If speed was also set, Speed already cleared the press flag this frame, so this call
			// finds it false and buys nothing.
			if (attack) {
				if(Game.language<=1)
				{
					text.text = "Attack Boost";
				}
				
				else
				{
					text.text = "Aumento De\nFuerza";
				}
				Attack ();
			}
			// Defense buys slot code 2; the code is only written when no slot of that player
			// already holds 2.
			if (defense) {
				if(Game.language<=1)
				{
					text.text = "Defense Boost";
				}
				
				else
				{
					text.text = "Aumento De\nDefensa";
				}
				Defense ();
			}
			// Vitality buys slot code 4 and is checked last, so its label shows whenever this flag
			// is set, even if other flags are set too.
			if (vitality) {
				if(Game.language<=1)
				{
					text.text = "Health Boost";
				}
				
				else
				{
					text.text = "Aumento De\nVitalidad";
				}
				Vitality ();
			}
		}

		else
		{
			// Hides the hand once after the menu closes; later frames skip the call because
			// activeSelf is already false.
			if(hand.activeSelf)
			{
				hand.SetActive(false);
			}
			
			// The greeting is restored only when no stand at all is claimed. While another stand
			// is engaged, this stand keeps its last label, for example a boost name.
			if(!active)
			{
				text.text = "What are ya\nbuying";
			}
		}



	}


	/// <summary>
	/// Tries to buy slot code 4 for the claiming player. It acts only if that player's press flag
	/// is set. It buys only when none of the player's three slots already holds 4 and bones are at
	/// least cost, and it fills the first empty slot (code 0) in order A, B, C. Every other case
	/// spawns the warning and error effects. The press flag is cleared in all cases, so holding the
	/// button does not repeat the purchase.
	/// </summary>
	void Vitality()
	{
		// Each player number reads its own slot fields and press flag from the static classes. The
		// four blocks differ only in those names, so a change to one player's rule has to be made
		// in all four.
		if (player == 1) {
			// Set by code elsewhere and consumed here. Without this check, Update would charge the
			// player every frame while the menu is open.
			if(Players.p1X)
			{
				// The duplicate check and the price check are combined, so owning the boost and
				// being short of bones give the same warning. For example, slots A=1, B=4, C=0
				// with 20 bones is refused because B already holds 4.
				if (PlayerUpgrades.player1slotA!=4 && PlayerUpgrades.player1slotB!=4 && PlayerUpgrades.player1slotC!=4 && PlayerResources.bones >= cost) {
					// Slots fill in order A, B, C. For example, A=1, B=0, C=3 with 7 bones puts 4
					// into B and leaves 2 bones; C keeps its 3.
					if(PlayerUpgrades.player1slotA==0)
					{

						// The slot is written before the bones are deducted, and both happen in
						// the same frame, so no other stand or frame sees the player holding the
						// boost without having paid.
						PlayerUpgrades.player1slotA=4;

						PlayerResources.bones-=cost;
						// The purchase effect spawns at the stand; the cost effect below spawns at
						// the currency display.
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						// The cast yields null if the clone is not a GameObject. The lines that
						// follow assume it is one.
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						// Assigning parent this way keeps the clone's world transform, so its
						// localScale changes to make up for the bones scale. The next line then
						// sets its local scale to zero.
						fx.transform.parent=bones.transform;
						// The clone's final local scale is zero and its world rotation is
						// identity, whatever the prefab or the bones object held.
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player1slotB==0)
					{
						PlayerUpgrades.player1slotB=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player1slotC==0)
					{
						PlayerUpgrades.player1slotC=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						// Reached when the player can afford the boost and does not own it, but
						// slots A, B and C all hold other codes, such as 1, 2 and 3. No bones are
						// taken.
						if(Game.language<=1)
						{
							// The warning spawns 1.5 units above the stand's pivot on the y axis,
							// with the stand's own rotation.
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					// Refusal for a duplicate boost or too few bones. It spawns the same two
					// objects as the full-slots case, so the player sees one warning for every
					// cause.
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				// Cleared after success and failure alike. A held button has to be set again
				// elsewhere before this stand can act on it.
				Players.p1X = false;
			}
		}
		else if (player == 2) {
			// Player 2 follows the same rule using player2slotA to player2slotC and Players.p2X,
			// and spends the same shared bones counter as every other player.
			if(Players.p2X)
			{
				// Bones are read from the one counter that all players share. A purchase by player
				// 1 lowers what player 2 can spend here.
				if (PlayerUpgrades.player2slotA!=4 && PlayerUpgrades.player2slotB!=4 && PlayerUpgrades.player2slotC!=4 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player2slotA==0)
					{
						
						PlayerUpgrades.player2slotA=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player2slotB==0)
					{
						PlayerUpgrades.player2slotB=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player2slotC==0)
					{
						PlayerUpgrades.player2slotC=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				// Only player 2's flag is cleared, so a press by another player in the same frame
				// is left for that player's own stand.
				Players.p2X = false;
			}
			
		} else if (player == 3) {
			if(Players.p3X)
			{
				// Player 3 uses its own slot fields; for example, A=0 with bones 5 sets A to 4 and
				// leaves bones at 0.
				if (PlayerUpgrades.player3slotA!=4 && PlayerUpgrades.player3slotB!=4 && PlayerUpgrades.player3slotC!=4 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player3slotA==0)
					{
						
						PlayerUpgrades.player3slotA=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player3slotB==0)
					{
						PlayerUpgrades.player3slotB=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player3slotC==0)
					{
						PlayerUpgrades.player3slotC=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				Players.p3X = false;
			}
		} else if (player == 4) {
			// Player 4 is the last branch. Any player value outside 1 to 4 skips all branches and
			// leaves every press flag untouched.
			if(Players.p4X)
			{
				if (PlayerUpgrades.player4slotA!=4 && PlayerUpgrades.player4slotB!=4 && PlayerUpgrades.player4slotC!=4 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player4slotA==0)
					{
						
						PlayerUpgrades.player4slotA=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player4slotB==0)
					{
						PlayerUpgrades.player4slotB=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player4slotC==0)
					{
						PlayerUpgrades.player4slotC=4;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				// Same release of the press flag as the other players, for player 4 only.
				Players.p4X = false;
			}
		}
	}



	/// <summary>
	/// Same flow as Vitality, but it writes and checks slot code 2. A player can own codes 1, 2, 3
	/// and 4 across stands, but only three at once, because there are three slots.
	/// </summary>
	void Defense()
	{
		if (player == 1) {
			if(Players.p1X)
			{
				// Refused if any of player 1's slots already holds 2. For example, A=2, B=0, C=0
				// with 10 bones spawns the warning and leaves bones at 10.
				if (PlayerUpgrades.player1slotA!=2 && PlayerUpgrades.player1slotB!=2 && PlayerUpgrades.player1slotC!=2 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player1slotA==0)
					{
						
						// Code 2 goes into the first empty slot. Slots are never cleared here, so
						// a player who fills all three can buy nothing more at any stand.
						PlayerUpgrades.player1slotA=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player1slotB==0)
					{
						PlayerUpgrades.player1slotB=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player1slotC==0)
					{
						PlayerUpgrades.player1slotC=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				// Consumes player 1's press whatever the outcome, as in every buy method.
				Players.p1X = false;
			}
		}
		else if (player == 2) {
			if(Players.p2X)
			{
				// Player 2's defense check reads only player 2's slots, but the shared bones
				// counter it compares against cost.
				if (PlayerUpgrades.player2slotA!=2 && PlayerUpgrades.player2slotB!=2 && PlayerUpgrades.player2slotC!=2 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player2slotA==0)
					{
						
						PlayerUpgrades.player2slotA=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player2slotB==0)
					{
						PlayerUpgrades.player2slotB=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player2slotC==0)
					{
						PlayerUpgrades.player2slotC=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				Players.p2X = false;
			}
			
		} else if (player == 3) {
			if(Players.p3X)
			{
				if (PlayerUpgrades.player3slotA!=2 && PlayerUpgrades.player3slotB!=2 && PlayerUpgrades.player3slotC!=2 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player3slotA==0)
					{
						
						PlayerUpgrades.player3slotA=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player3slotB==0)
					{
						PlayerUpgrades.player3slotB=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player3slotC==0)
					{
						PlayerUpgrades.player3slotC=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				Players.p3X = false;
			}
		} else if (player == 4) {
			if(Players.p4X)
			{
				// Player 4's defense purchase; with A=3, B=1, C=0 and 5 bones, C becomes 2 and
				// bones drop to 0.
				if (PlayerUpgrades.player4slotA!=2 && PlayerUpgrades.player4slotB!=2 && PlayerUpgrades.player4slotC!=2 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player4slotA==0)
					{
						
						PlayerUpgrades.player4slotA=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player4slotB==0)
					{
						PlayerUpgrades.player4slotB=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player4slotC==0)
					{
						PlayerUpgrades.player4slotC=2;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				Players.p4X = false;
			}
		}
	}



	/// <summary>
	/// Same flow as the other buy methods, for slot code 1. Only the code in the duplicate check
	/// and the assignments differs, so the codes must stay distinct across the four methods or the
	/// duplicate check would mix boosts.
	/// </summary>
	void Attack()
	{
		if (player == 1) {
			if(Players.p1X)
			{
				// Slot code 1 in any of the three slots blocks the purchase. So does having fewer
				// than 5 bones; 4 bones is refused, 5 is accepted.
				if (PlayerUpgrades.player1slotA!=1 && PlayerUpgrades.player1slotB!=1 && PlayerUpgrades.player1slotC!=1 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player1slotA==0)
					{
						
						// Writing 1 into slot A is only reached when A was 0. A non-zero slot is
						// never overwritten, so earlier purchases are kept.
						PlayerUpgrades.player1slotA=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player1slotB==0)
					{
						PlayerUpgrades.player1slotB=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player1slotC==0)
					{
						PlayerUpgrades.player1slotC=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				// Releasing the press here means Defense or Vitality, if also enabled on this
				// stand, see no press in the same frame.
				Players.p1X = false;
			}
		}
		else if (player == 2) {
			if(Players.p2X)
			{
				if (PlayerUpgrades.player2slotA!=1 && PlayerUpgrades.player2slotB!=1 && PlayerUpgrades.player2slotC!=1 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player2slotA==0)
					{
						
						PlayerUpgrades.player2slotA=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player2slotB==0)
					{
						PlayerUpgrades.player2slotB=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player2slotC==0)
					{
						PlayerUpgrades.player2slotC=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				Players.p2X = false;
			}
			
		} else if (player == 3) {
			if(Players.p3X)
			{
				if (PlayerUpgrades.player3slotA!=1 && PlayerUpgrades.player3slotB!=1 && PlayerUpgrades.player3slotC!=1 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player3slotA==0)
					{
						
						PlayerUpgrades.player3slotA=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player3slotB==0)
					{
						PlayerUpgrades.player3slotB=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player3slotC==0)
					{
						PlayerUpgrades.player3slotC=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				Players.p3X = false;
			}
		} else if (player == 4) {
			if(Players.p4X)
			{
				// Player 4's attack check. If slots A to C are all non-zero and none is 1, the
				// inner chain reaches the full-slots warning.
				if (PlayerUpgrades.player4slotA!=1 && PlayerUpgrades.player4slotB!=1 && PlayerUpgrades.player4slotC!=1 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player4slotA==0)
					{
						
						PlayerUpgrades.player4slotA=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player4slotB==0)
					{
						PlayerUpgrades.player4slotB=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player4slotC==0)
					{
						PlayerUpgrades.player4slotC=1;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				Players.p4X = false;
			}
		}
	}



	/// <summary>
	/// Same flow for slot code 3. Update calls it first among the buy methods, so on a stand with
	/// several flags set, this purchase takes the press.
	/// </summary>
	void Speed()
	{
		if (player == 1) {
			if(Players.p1X)
			{
				// For player 1 with A=3 already, any press here is refused with the warning and
				// costs nothing.
				if (PlayerUpgrades.player1slotA!=3 && PlayerUpgrades.player1slotB!=3 && PlayerUpgrades.player1slotC!=3 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player1slotA==0)
					{
						
						PlayerUpgrades.player1slotA=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player1slotB==0)
					{
						PlayerUpgrades.player1slotB=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player1slotC==0)
					{
						PlayerUpgrades.player1slotC=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						// Full-slots refusal. For example, A=1, B=2, C=4 with enough bones still
						// spawns needb or needbSP and error.
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				// Cleared even when the purchase succeeded, so the next frame's call finds no
				// press and does nothing.
				Players.p1X = false;
			}
		}
		else if (player == 2) {
			if(Players.p2X)
			{
				if (PlayerUpgrades.player2slotA!=3 && PlayerUpgrades.player2slotB!=3 && PlayerUpgrades.player2slotC!=3 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player2slotA==0)
					{
						
						PlayerUpgrades.player2slotA=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player2slotB==0)
					{
						PlayerUpgrades.player2slotB=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player2slotC==0)
					{
						PlayerUpgrades.player2slotC=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				Players.p2X = false;
			}
			
		} else if (player == 3) {
			if(Players.p3X)
			{
				if (PlayerUpgrades.player3slotA!=3 && PlayerUpgrades.player3slotB!=3 && PlayerUpgrades.player3slotC!=3 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player3slotA==0)
					{
						
						PlayerUpgrades.player3slotA=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player3slotB==0)
					{
						PlayerUpgrades.player3slotB=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player3slotC==0)
					{
						PlayerUpgrades.player3slotC=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				Players.p3X = false;
			}
		} else if (player == 4) {
			if(Players.p4X)
			{
				// Player 4's speed check follows the same order: duplicate and price first, then
				// the first empty slot in order A, B, C.
				if (PlayerUpgrades.player4slotA!=3 && PlayerUpgrades.player4slotB!=3 && PlayerUpgrades.player4slotC!=3 && PlayerResources.bones >= cost) {
					if(PlayerUpgrades.player4slotA==0)
					{
						
						PlayerUpgrades.player4slotA=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player4slotB==0)
					{
						PlayerUpgrades.player4slotB=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else if(PlayerUpgrades.player4slotC==0)
					{
						PlayerUpgrades.player4slotC=3;
						
						PlayerResources.bones-=cost;
						Instantiate(particle, transform.position, transform.rotation);
						GameObject fx;
						fx=Instantiate(costfx,bones.transform.position,bones.transform.rotation) as GameObject;
						fx.transform.localScale=bones.transform.localScale;
						fx.transform.parent=bones.transform;
						fx.transform.localScale=Vector3.zero;
						fx.transform.rotation=Quaternion.identity;
					}
					else
					{
						if(Game.language<=1)
						{
							Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
						}
						Instantiate(error, transform.position, transform.rotation);
					}
				}
				else
				{
					if(Game.language<=1)
					{
						Instantiate(needb, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					else
					{
						Instantiate(needbSP, new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z), transform.rotation);
					}
					Instantiate(error, transform.position, transform.rotation);
				}
				// The last buy branch releases player 4's press, ending the per-frame work that
				// Update started.
				Players.p4X = false;
			}
		}
	}


	/// <summary>
	/// Runs on every physics step of contact. Once the static active flag is set, later calls do
	/// nothing, so the first player to touch an unclaimed stand keeps it until an exit clears the
	/// flag.
	/// </summary>
	void OnCollisionStay(Collision hit)
	{
		// Only bodies tagged Player can claim the stand; other collisions leave menu and player
		// unchanged.
		if(hit.gameObject.tag == "Player")
		{
			// Checking the shared flag means a second stand touched while this one is claimed will
			// not open, even by a different player.
			if(active==false)
			{
				// The player number comes from the exact object names Player1 to Player4. Any
				// other name leaves player at its previous value, yet menu and active are still
				// set below.
				if(hit.gameObject.transform.name=="Player1")
				{
					player=1;
					// Renames this stand's own GameObject after the controller value: 0 gives PC,
					// 1 gives PS4, 2 gives XBOX. Any other value keeps the current name.
					if(Players.p1Control==0)
					{
						transform.name="PC";
					}
					else if(Players.p1Control==1)
					{
						transform.name="PS4";
					}
					else if(Players.p1Control==2)
					{
						transform.name="XBOX";
					}
				}

				else if(hit.gameObject.transform.name=="Player2")
				{
					player=2;
					if(Players.p2Control==0)
					{
						transform.name="PC";
					}
					else if(Players.p2Control==1)
					{
						transform.name="PS4";
					}
					else if(Players.p2Control==2)
					{
						transform.name="XBOX";
					}
				}

				else if(hit.gameObject.transform.name=="Player3")
				{
					player=3;
					if(Players.p3Control==0)
					{
						transform.name="PC";
					}
					else if(Players.p3Control==1)
					{
						transform.name="PS4";
					}
					else if(Players.p3Control==2)
					{
						transform.name="XBOX";
					}
				}

				else if(hit.gameObject.transform.name=="Player4")
				{
					player=4;
					if(Players.p4Control==0)
					{
						transform.name="PC";
					}
					else if(Players.p4Control==1)
					{
						transform.name="PS4";
					}
					else if(Players.p4Control==2)
					{
						transform.name="XBOX";
					}
				}
				
				// Menu and active are both set after the name checks, so an unmatched
				// Player-tagged body still opens the menu with the previous player number.
				menu = true;
				claimer = hit.gameObject;
				// Setting the shared flag here stops every stand, this one included, from
				// accepting a new player until an exit clears it.
				active = true;
				
				
				
				
			}
		}

	}
	
	/// <summary>
	/// Releases the stand when the Player-tagged body that claimed it stops touching it, while
	/// its menu is open.
	/// </summary>
	void OnCollisionExit(Collision hit)
	{
		if(hit.gameObject.tag == "Player" && menu && hit.gameObject == claimer)
		{
			// Clearing the static flag lets every stand accept a player again, and idle stands go
			// back to showing the greeting on their next Update.
			menu = false;
			active = false;
		}
	}
}
