/*
 * Runs the tutorial NPC's script as a numbered state machine on the static objective, re-evaluated
 * from Update every frame. Each step sets the NPC's English or Spanish line and toggles HUD
 * prompts. A step moves on either when a static flag is raised by other scripts such as
 * TutorialObjectives, or when the Talking coroutine fires five seconds later and adds one. The
 * branches are separate ifs in ascending order, so a step that jumps forward is handled again in
 * the same frame. Update rolls the script back when the player walks away or every player drops
 * out, and it ends by spawning a body or a rescued object and destroying itself.
 */
using UnityEngine;
using System.Collections;

public class TutorialQuest : MonoBehaviour {

	/// <summary>
	/// Current step, shared statically and not reset by this class; 38 and 39 are the two endings.
	/// </summary>
	public static int objective;
	public TextMesh text;
	public static bool fence;
	/// <summary>
	/// False until the first fence report seen in step 19; after that a fence report moves on to
	/// 20.
	/// </summary>
	public static bool fenceslearned;
	public static bool spike;
	/// <summary>
	/// Spikes counted during step 20; the fourth one moves on to 21.
	/// </summary>
	int spikes;
	public static bool trap;
	/// <summary>
	/// Read only in step 22, where a value above five moves on; this class never raises it.
	/// </summary>
	public static int upgraded;
	public static bool trash;
	public static bool gas;
	/// <summary>
	/// Set when a Zombie-tagged collider hits the NPC; step 36 turns it into the death ending.
	/// </summary>
	public static bool touched;
	public static bool killed;
	public static bool feralkilled;
	TutorialNPC npc;
	public static bool started;
	public static bool finished;
	public GameObject saved;
	public GameObject body;
	public GameObject blood;
	public GameObject feral;
	public GameObject bulletBox;
	public GameObject buttonoverlay;
	public GameObject buildhud;
	public GameObject attackhud;
	public GameObject shoothud;
	public GameObject placehud;
	/// <summary>
	/// True while a Talking or Show timer is pending, so each step starts at most one.
	/// </summary>
	bool talk;
	/// <summary>
	/// Gates the button overlay, whether steps 16 and 33 start a timer, and whether an ending sets
	/// finished.
	/// </summary>
	public static bool talking;
	public static bool shoot;
	CameraPan campan;
	public GameObject[] zombie;
	bool bullets;
	bool show;
	/// <summary>
	/// Set when every player drops out after step 11. It stops step 10 from setting talking and
	/// step 11 from replaying the zombie camera tour.
	/// </summary>
	bool died;
	/// <summary>
	/// Splits step 26 into breaking the bullet box and then shooting bottles.
	/// </summary>
	bool loaded;
	public static int smash;
	
	void Start () {
		GameObject cams = GameObject.Find("Cameras");
		// campan stays null when no object named Cameras exists; the endings check it before use.
		if (cams){
			campan = cams.GetComponent<CameraPan>();
		}
		npc = GetComponent<TutorialNPC>();
	}
	
	void Update () {
		// Leaving the NPC's range cancels pending timers and clears talk, so the current line
		// restarts on return. StopCoroutine with a string only stops coroutines started by name,
		// as these are.
		if (!npc.playerInDist){
			// Leaving during the kill prompt drops the zoom from Show and returns to 11, so Show
			// can run again.
			if (objective == 12){
				if (CameraPan.zoom){
					campan.zoomtarget = null;
					CameraPan.zoom = false;
				}
				objective = 11;
			}
			talk = false;
			talking = false;
			StopCoroutine("Talking");
			StopCoroutine("Show");

		}
		// If every player drops out after the welcome, the script restarts at the join-me step 5.
		if (objective > 9 && PlayerManager.playersactive == 0){
			if (objective > 11){
				died = true;
			}
			talk = false;
			talking = false;
			StopCoroutine("Talking");
			StopCoroutine("Show");
			objective = 5;
		}
		Objectives();
	}

	void Objectives(){
		// Names each HUD object after player one's control scheme (0 PC, 1 PS4, 2 XBOX); other
		// values keep the last name.
		if (Players.p1Control == 0){
			buttonoverlay.transform.name = "PC";
			buildhud.transform.name = "PC";
			attackhud.transform.name = "PC";
			shoothud.transform.name = "PC";
		}
		if (Players.p1Control == 1){
			buttonoverlay.transform.name = "PS4";
			buildhud.transform.name = "PS4";
			attackhud.transform.name = "PS4";
			shoothud.transform.name = "PS4";
		}
		if (Players.p1Control == 2){
			buttonoverlay.transform.name = "XBOX";
			buildhud.transform.name = "XBOX";
			attackhud.transform.name = "XBOX";
			shoothud.transform.name = "XBOX";
		}
		// Before step 28, the shoot HUD appears while player one has a loaded bullet and replaces
		// the build and attack HUDs when it first appears.
		if (objective < 28){
			if (PlayerResources.player1loadedbullet > 0){
				if (!shoothud.activeSelf){
					shoothud.SetActive(true);
					buildhud.SetActive(false);
					attackhud.SetActive(false);
				}
			} else {
				shoothud.SetActive(false);
			}
			
		} else {
			shoothud.SetActive(false);
			buildhud.SetActive(false);
			attackhud.SetActive(false);
		}
		// A negative herd clock replaces the NPC's line with a shout and skips all step logic for
		// that frame.
		if (HerdSystem.time < 0){
			if (Game.language <= 1){
				text.text = "DIE YOU\nBASTARDS!";
			}
			if (Game.language == 2){
				text.text = "!YA MUERAN!";
			}
            
		} else {
			// When the NPC reports started, Cutscene.started jumps straight to 1. Otherwise the
			// Talking timer gets there five seconds later.
			if (objective == 0){
				if (Game.language <= 1){
					text.text = "Quick, Follow Me!";
				}
				if (Game.language == 2){
					text.text = "!Rapido, Persigueme!";
				}
				if (npc.started){
					started = true;
					if (Cutscene.started){
						objective = 1;
					}
					if (!talk){
						StartCoroutine("Talking");
						talk = true;
					}
				}
			}
			// Steps 1 to 3 are timed lines: each starts Talking once and is moved on by it.
			if (objective == 1){
				if (Game.language <= 1){
					text.text = "Glad To see\nSomebody Made it";
				}
				if (Game.language == 2){
					text.text = "Me Alegra verte";
				}
				if (npc.started){
					started = true;
					if (Cutscene.started){
						objective = 1;
					}
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}	
			if (objective == 2){
				if (Game.language <= 1){
					text.text = "Ive been living off\nthe land before all\nthis happened";
				}
				if (Game.language == 2){
					text.text = "e Estado Viviendo de la\ntierra antes que\ntodo esto paso";
				}
				if (npc.started){
					started = true;
					if (Cutscene.started){
						objective = 1;
					}
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}	
			if (objective == 3){
				if (Game.language <= 1){
					text.text = "My Camp is\n up ahead";
				}
				if (Game.language == 2){
					text.text = "Mi Campamento esta\nmas arriba";
				}
				if (npc.started){
					started = true;
					if (Cutscene.started){
						objective = 1;
					}
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}		
			// Step 4 only sets its line and starts no timer of its own.
			if (objective == 4){
				if (Game.language <= 1){
					text.text = "Dammit, they got\nthrough again";
				}
				if (Game.language == 2){
					text.text = "Me rompieron\nla pared";
				}
			}					
			// Steps 5 to 8 cycle the invitation until a player joins, which jumps to 9. A Talking
			// timer already pending still fires and adds one, taking 9 on to 10.
			if (objective == 5){
				if (Game.language <= 1){
					text.text = "Join Me when\nyou're ready";
				}
				if (Game.language == 2){
					text.text = "Ayuda me\ncuando puedas";
				}
				if (PlayerManager.playersactive > 0){
					objective = 9;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}
			if (objective == 6){
				if (Game.language <= 1){
					text.text = "Press something\nwill ya";
				}
				if (Game.language == 2){
					text.text = "Dale a\nqualquiera";
				}
				if (PlayerManager.playersactive > 0){
					objective = 9;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}		
			if (objective == 7){
				if (Game.language <= 1){
					text.text = "I'll Be out here\nwhen you're ready";
				}
				if (Game.language == 2){
					text.text = "Estare aqui\ncuando puedas";
				}
				if (PlayerManager.playersactive > 0){
					objective = 9;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}	
			if (objective == 8){
				if (Game.language <= 1){
					text.text = "Press any button";
				}
				if (Game.language == 2){
					text.text = "Dale a un botton";
				}
				if (PlayerManager.playersactive > 0){
					objective = 9;
				}
			}		
			if (objective == 9){
				// Activates the camp's zombies each frame in this step, skipping empty or
				// destroyed slots.
				for (int i = 0; i < zombie.Length; i++){
					if (zombie[i] && !zombie[i].activeSelf){
						zombie[i].SetActive(true);
					}
				}
				if (Game.language <= 1){
					text.text = "Welcome to\nmy camp";
				}
				if (Game.language == 2){
					text.text = "Bienvenidos a\nmi campamento";
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}	
			if (objective == 10){
				if (!died){
					talking = true;
				}
				if (Game.language <= 1){
					text.text = "I could sure\nuse some help";
				}
				if (Game.language == 2){
					text.text = "Puedo usar su ayuda";
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}		
			// Destroyed zombies compare equal to null under Unity's equality, so the step ends
			// once all six slots are gone; the array needs at least six entries. Until then Show
			// tours the camera and moves on to 12.
			if (objective == 11){
				if (Game.language <= 1){
					text.text = "The dead ones that\nbroke my walls are\nstill around here";
				}
				if (Game.language == 2){
					text.text = "Los muertos que\nrompieron mis paredes\naun estan aqui";
				}
				if (zombie[0] == null && zombie[1] == null && zombie[2] == null && zombie[3] == null && zombie[4] == null && zombie[5] == null){
					if (attackhud.activeSelf){
						attackhud.SetActive(false);
						// Every time the attack HUD is hidden, its local position is also reset to
						// this fixed value.
						attackhud.transform.localPosition = new Vector3(0f, -0.1f, 0.31f);
					}
					objective = 13;
				}
				if (!talk && !died){
					StartCoroutine("Show");
					talk = true;
				}
			}		
			// Reached only through Show. The attack HUD stays up until all six zombies are gone.
			if (objective == 12){
				if (!buttonoverlay.activeSelf && talking){
					buttonoverlay.SetActive(true);
				}
				if (!attackhud.activeSelf){
					attackhud.SetActive(true);
				}
				if (Game.language <= 1){
					text.text = "KILL THE BASTARDS!";
				}
				if (Game.language == 2){
					text.text = "!MATA LOS DESGRACIADOS!";
				}
				if (zombie[0] == null && zombie[1] == null && zombie[2] == null && zombie[3] == null && zombie[4] == null && zombie[5] == null){
					if (attackhud.activeSelf){
						attackhud.SetActive(false);
						attackhud.transform.localPosition = new Vector3(0f, -0.1f, 0.31f);
					}
					objective = 13;
				}
			}		
			if (objective == 13){
				talking = false;
				if (Game.language <= 1){
					text.text = "Lets Collect some wood\nto repair the walls";
				}
				if (Game.language == 2){
					text.text = "Vamos Collectar madera\npara reparar la pared";
				}
				// This check sums only carried wood, while step 14 also counts Home.resource;
				// passing 49 either way skips to the storing step 15.
				if (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource > 49){
					objective = 15;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}		
			if (objective == 14){
				if (!attackhud.activeSelf){
					attackhud.SetActive(true);
				}
				if (Game.language <= 1){
					// For example, 20 carried in total and 12 stored at home gives 50 - 32, so the
					// prompt reads Collect 18.
					text.text = "Collect " + (50 - (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource + Home.resource)) + " pieces\nof wood\nfrom the trees";
				}
				if (Game.language == 2){
					text.text = "Collecta " + (50 - (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource + Home.resource)) + " pedazos\nde madera\nde los arboles";
				}
				if (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource + Home.resource > 49){
					objective = 15;
				}
			}
			if (objective == 15){
				if (attackhud.activeSelf){
					attackhud.SetActive(false);
					attackhud.transform.localPosition = new Vector3(0f, -0.1f, 0.31f);
				}
				if (Game.language <= 1){
					text.text = "Ok Now Store the\nwood at the house\nfor safekeeping";
				}
				if (Game.language == 2){
					text.text = "Ahora Entra la\nmadera a la casa\npor si acaso";
				}
				// Storing 50 at home moves on and sets talking, so step 16 starts no Talking timer
				// while talking stays true.
				if (Home.resource > 49){
					objective = 16;
					talking = true;
				}
			}
			if (objective == 16){
				// The build HUD hides while any player holds L2 and returns once all release it.
				if (Players.p1L2 || Players.p2L2 || Players.p3L2 || Players.p4L2){
					buildhud.SetActive(false);
				} else {
					if (!buildhud.activeSelf){
						buildhud.SetActive(true);
					}
					if (!buttonoverlay.activeSelf && talking){
						buttonoverlay.SetActive(true);
					}
				}
				if (Game.language <= 1){
					text.text = "Build a wall\nto repair the fence";
				}
				if (Game.language == 2){
					text.text = "Construye una pared";
				}
				// The jump to 19 is handled again in the same frame, where this still-set fence
				// flag becomes the learned fence.
				if (fence){
					objective = 19;
				}
				if (!talk && !talking){
					StartCoroutine("Talking");
					talk = true;
				}
			}
			if (objective == 17){
				if (Players.p1L2 || Players.p2L2 || Players.p3L2 || Players.p4L2){
					buildhud.SetActive(false);
				} else if (!buildhud.activeSelf){
					buildhud.SetActive(true);
				}
				if (Game.language <= 1){
					text.text = "Hold the Build button\nand navigate to wall";
				}
				if (Game.language == 2){
					text.text = "Agara el Boton de\nconstruir y navega\na la pared;";
				}
				// Starting a placement moves to 18; otherwise a leftover place HUD is hidden and
				// repositioned.
				if (Place.placing){
					objective = 18;
				} else if (placehud.activeSelf){
					placehud.SetActive(false);
					placehud.transform.localPosition = new Vector3(0f, -0.017f, 0.31f);
				}
				if (fence){
					objective = 19;
				}
			}
			if (objective == 18){
				if (!placehud.activeSelf){
					placehud.SetActive(true);
				}
				if (buildhud.activeSelf){
					buildhud.SetActive(false);
					buildhud.transform.localPosition = new Vector3(0f, -0.017f, 0.31f);
				}
				if (Game.language <= 1){
					text.text = "Place at the opening";
				}
				if (Game.language == 2){
					text.text = "Ponlo en la\nentrada abierta";
				}
				// Placement cancels any pending timer and clears talk. The step then holds until
				// the fence lands, or falls back to 17 if placing stops.
				StopCoroutine("Talking");
				talk = false;
				// Clearing fence here means that, while fenceslearned is false, step 19 needs two
				// new fence reports: one to learn, one to move on.
				if (fence){
					objective = 19;
					fence = false;
				} else if (!Place.placing){
					objective = 17;
				}
			}
			if (objective == 19){
				StopCoroutine("Talking");
				talk = false;
				if (Place.placing){
					if (!placehud.activeSelf){
						placehud.SetActive(true);
					}
				} else {
					if (placehud.activeSelf){
						placehud.SetActive(false);
						placehud.transform.localPosition = new Vector3(0f, -0.017f, 0.31f);
					}
					if (Players.p1L2 || Players.p2L2 || Players.p3L2 || Players.p4L2){
						buildhud.SetActive(false);
					} else if (!buildhud.activeSelf){
						buildhud.SetActive(true);
					}
				}
				// While fenceslearned is false a fence report only sets it; once it is true, the
				// next fence moves to 20.
				if (!fenceslearned){
					if (fence){
						fenceslearned = true;
						fence = false;
					}
				} else if (fence){
					objective = 20;
				}
				if (Game.language <= 1){
					text.text = "Repair the\nother walls";
				}
				if (Game.language == 2){
					text.text = "Repara las\notra paredes";
				}
			}
			if (objective == 20){
				if (placehud.activeSelf){
					placehud.SetActive(false);
					placehud.transform.localPosition = new Vector3(0f, -0.017f, 0.31f);
				}
				if (attackhud.activeSelf){
					attackhud.SetActive(false);
					attackhud.transform.localPosition = new Vector3(0f, -0.1f, 0.31f);
				}
				if (Players.p1L2 || Players.p2L2 || Players.p3L2 || Players.p4L2){
					buildhud.SetActive(false);
				} else if (!buildhud.activeSelf){
					buildhud.SetActive(true);
				}
				if (Game.language <= 1){
					// For example, with one spike counted the prompt reads Build 3.
					text.text = "Build " + (4 - spikes) + "\nspikes anywhere\naround the camp";
				}
				if (Game.language == 2){
					text.text = "Construye " + (4 - spikes) + "\nPuyas donde sea\nal rededor";
				}
				// The flag holds a single report, so spikes rises by at most one per frame.
				if (spike){
					spikes += 1;
					spike = false;
				}
				if (spikes > 3){
					objective = 21;
				}
			}		
			if (objective == 21){
				buildhud.SetActive(false);
				// Counts carried and stored wood together; for example, 30 carried plus 15 stored
				// gives Collect 5.
				if (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource + Home.resource > 49){
					objective = 22;
				} else {
					if (Game.language <= 1){
						text.text = "Collect " + (50 - (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource + Home.resource)) + " pieces\nof wood\nfrom the trees";
					}
					if (Game.language == 2){
						text.text = "Collecta " + (50 - (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource + Home.resource)) + " pedazos\nde madera\nde los arboles";
					}		
				}
			}	
			if (objective == 22){
				buildhud.SetActive(false);
				// Upgrading needs 10 wood in total; below that the prompt asks for the shortfall,
				// e.g. 7 held gives Collect 3.
				if (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource + Home.resource > 9){
					if (Game.language <= 1){
						text.text = "Upgrade some walls";
					}
					if (Game.language == 2){
						text.text = "Supera algunas paredes";
					}
				} else {
					if (Game.language <= 1){
						text.text = "Collect " + (10 - (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource + Home.resource)) + " pieces\nof wood\nfrom the trees";
					}
					if (Game.language == 2){
						text.text = "Collecta " + (10 - (PlayerResources.player1resource + PlayerResources.player2resource + PlayerResources.player3resource + PlayerResources.player4resource + Home.resource)) + " pedazos\nde madera\nde los arboles";
					}
				}
				if (upgraded > 5){
					objective = 23;
				}
			}		
			if (objective == 23){
				buildhud.SetActive(false);
				if (Game.language <= 1){
					text.text = "You must be starved";
				}
				if (Game.language == 2){
					text.text = "se que\nTienes hambre";
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}	
			if (objective == 24){
				if (Game.language <= 1){
					text.text = "Eat something and\nheal at the fire";
				}
				if (Game.language == 2){
					text.text = "Come algo y recupera\nen el fuego";
				}
				// Player one reaching 12 health ends the step. With more than one active player
				// the shooting lesson 26 is skipped.
				if (PlayerResources.player1health >= 12f){
					if(PlayerManager.playersactive > 1){
						objective = 27;
					} else {
						objective = 26;
					}
				}
				// While player one is alive, home food is held at 3 every frame.
				if (!MapChooser.player1Dead){
					Home.food = 3;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}
			if (objective == 25){
				if (Game.language <= 1){
					text.text = "Eat something and\nheal at the fire";
				}
				if (Game.language == 2){
					text.text = "Come algo y secupera\nen el fuego";
				}
				if (PlayerResources.player1health >= 12f){
					if(PlayerManager.playersactive > 1){
						objective = 27;
					} else {
						objective = 26;
					}
				}
			}	
			if (objective == 26){
				if (!loaded){
					if (Game.language <= 1){
						text.text = "Break open that bullet\nbox, learn to\ndefend yourself";
					}
					if (Game.language == 2){
						text.text = "Rompa estas caja de\nbalas aprenda defenderte";
					}
					// Stopping Talking every frame keeps an earlier timer from bumping the step
					// out of the shooting lesson.
					StopCoroutine("Talking");
					if (PlayerResources.player1loadedbullet > 0){
						loaded = true;
						talking = true;
						shoot = true;
					}
				} else {
					if (!buttonoverlay.activeSelf && shoot){
						buttonoverlay.SetActive(true);
					}
					if (Game.language <= 1){
						text.text = "Try shooting those\nbottles without moving";
					}
					if (Game.language == 2){
						text.text = "Disparale a las\nbotellas sin moverte";
					}
					// Keeps at least one bullet loaded for player one throughout the bottle
					// practice.
					if (PlayerResources.player1loadedbullet < 1){
						PlayerResources.player1loadedbullet = 1;
					}
					// The fourth smashed bottle ends the lesson.
					if (smash > 3){
						talking = false;
						shoothud.SetActive(false);
						objective = 27;
					}
				}
				bulletBox.SetActive(true);
				StopCoroutine("Talking");
			}	
			if (objective == 27){
				shoothud.SetActive(false);
				if (Game.language <= 1){
					text.text = "I have a feeling\nthe herd will\nbe back soon";
				}
				if (Game.language == 2){
					text.text = "Casi llegan los muertos";
				}
				// Waits for herd level above 1 with the player nearby. Until then a herd clock
				// above 15 drops 0.25 per frame; from 40 it reaches 15 in 100 frames.
				if (HerdSystem.level > 1){
					if (npc.playerInDist){
						objective = 28;
					}
				} else if (HerdSystem.time > 15){
					HerdSystem.time -= 0.25f;
				}
			}		
			if (objective == 28){
				if (Game.language <= 1){
					text.text = "Lets Gather resources\nbefore they return";
				}
				if (Game.language == 2){
					text.text = "vamos a buscar\nrecursos";
				}
				// Steps 28 to 36 raise the herd clock by one per frame until it reaches 50 or
				// more.
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}
			if (objective == 29){
				if (Game.language <= 1){
					text.text = "Lets Gather resources\nbefore they return";
				}
				if (Game.language == 2){
					text.text = "vamos a buscar\nrecursos";
				}
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}	
			if (objective == 30){
				if (Game.language <= 1){
					text.text = "I saw a weird shape\nfly north of here\nwhen the thing landed";
				}
				if (Game.language == 2){
					text.text = "Vi una forma rara\nvolar por aqui\ncuando llego la vaina";
				}
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}
			if (objective == 31){
				if (Game.language <= 1){
					text.text = "maybe it can\nstop all of this";
				}
				if (Game.language == 2){
					text.text = "Quiza tiene algo que\nver con parar esto";
				}
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
				}
			}
			if (objective == 32){
				if (Game.language <= 1){
					text.text = "Be careful out here\nThe dead can be\nAnywhere";
				}
				if (Game.language == 2){
					text.text = "Tenga cuidado aqui afuera\nlos muertos pueden\nestar donde sea";
				}
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				if (!talk){
					StartCoroutine("Talking");
					talk = true;
					// Setting talking here shows the button overlay in 33 and stops 33 from
					// starting its own timer.
					talking = true;
				}
			}
			if (objective == 33){
				if (!buttonoverlay.activeSelf && talking){
					buttonoverlay.SetActive(true);
				}
				if (Game.language <= 1){
					text.text = "You can find some\nfood in these bins";
				}
				if (Game.language == 2){
					text.text = "Puedes encontrar\ncomida aqui adentro";
				}
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				if (!talk && !talking){
					StartCoroutine("Talking");
					talk = true;
				}
				// trash is set when a trap-flagged TutorialObjectives object starts, which skips
				// the hint step 34.
				if (trash){
					objective = 35;
				}
			}
			if (objective == 34){
				if (Game.language <= 1){
					text.text = "Just hit the bins\nto Empty them";
				}
				if (Game.language == 2){
					text.text = "Dale a la basura\npara vaciarlo";
				}
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				if (trash){
					objective = 35;
				}
			}	
			if (objective == 35){
				if (Game.language <= 1){
					text.text = "Collect some gas\nfor your truck";
				}
				if (Game.language == 2){
					text.text = "Colecta gas para\nsu camioneta";
				}
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				// The gas step stops any pending timer and waits only for the gas flag.
				StopCoroutine("Talking");
				if (gas){
					objective = 36;
				}
			}
			
			if (objective == 36){
				if (Game.language <= 1){
					text.text = "Might Get it\nWorking Again";
				}
				if (Game.language == 2){
					text.text = "Quizas aun\nfunciona";
				}
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				// The feral object is activated each frame while it is assigned and not destroyed.
				if (feral){
					feral.SetActive(true);
				}
				// A zombie touch leads to the death ending and a feral kill to the rescue ending.
				// Both are checked in one frame, so a kill wins and jumps to 39, skipping 37.
				if (touched){
					objective = 37;
				}
				StopCoroutine("Talking");
				talk = false;
				if (feralkilled){
					objective = 39;
					Map.started = false;
					talking = true;
				}
			}
			if (objective == 37){
				if (Game.language <= 1){
					text.text = "AHHHHHHH!";
				}
				if (Game.language == 2){
					text.text = "!AHHHHHH!";
				}
				if (HerdSystem.time < 50){
					HerdSystem.time++;
				}
				StopCoroutine("Talking");
				// Death is started every frame this step lasts; the first one to resume sets 38.
				StartCoroutine("Death");
				talk = true;
			}
			if (objective == 38){
				// Destroy takes effect after the current frame, so the lines below still run.
				Instantiate(body, transform.position, transform.rotation);
				Instantiate(blood, transform.position, transform.rotation);
				Destroy(gameObject);
				// finished is set only if talking is false at this point.
				if (!talking){
					finished = true;
				}
				if (campan){
					// MapRemind runs on the camera's component so it outlives this destroyed
					// object. Five seconds later it shows the button overlay if talking is still
					// set.
					campan.StartCoroutine(MapRemind());
				}
			}
			if (objective == 39){
				Instantiate(saved, transform.position, transform.rotation);
				Destroy(gameObject);
				if (!talking){
					finished = true;
				}
				if (campan){
					campan.StartCoroutine(MapRemind());
				}
			}
		}
	}
	IEnumerator MapRemind(){
		yield return new WaitForSeconds(5);
		if (!buttonoverlay.activeSelf && talking){
			buttonoverlay.SetActive(true);
		}
	}
	IEnumerator Finish(){
		yield return new WaitForSeconds(3);
		finished = true;
	}
	/// <summary>
	/// Adds one to whatever step is current when it fires, not the step that started it. It also
	/// clears talk so the next step can start its own timer.
	/// </summary>
	IEnumerator Talking(){
		yield return new WaitForSeconds(5);
		talk = false;
		objective += 1;
	}
	/// <summary>
	/// After five seconds, aims the camera at the last non-empty zombie slot, since the loop keeps
	/// overwriting zoomtarget. Three seconds later it aims back at the NPC and moves 11 to 12, then
	/// releases the camera three seconds after that.
	/// </summary>
	IEnumerator Show(){
		yield return new WaitForSeconds(5);
		for (int i = 0; i < zombie.Length; i++){
			if (zombie[i]){
				campan.zoomtarget = zombie[i].transform;
			}
		}
		CameraPan.zoom = true;
		yield return new WaitForSeconds(3);
		campan.zoomtarget = transform;
		CameraPan.zoom = true;
		talk = false;
		objective +=1;
		yield return new WaitForSeconds(3);
		campan.zoomtarget = null;
		CameraPan.zoom = false;
		StopCoroutine("Show");
	}
	IEnumerator Death(){
		// WaitForSeconds(0) still resumes on a later frame, so 38 takes effect after the current
		// frame.
		yield return new WaitForSeconds(0);
		objective = 38;
		Map.started = false;
	}
	/// <summary>
	/// Only contact from Zombie-tagged objects counts; touched is never cleared here.
	/// </summary>
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Zombie"){
			touched = true;
		}
	}
	
}
