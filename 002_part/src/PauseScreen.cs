/*
 * Runs the in-game pause menu and its status panel for whichever player number is stored in the
 * static player field. Each frame Update refreshes the panel's stats, survivor portraits, shard
 * and gas markers and a completion percentage from other classes' static state. While the static
 * paused flag is true, Update freezes time, shows the menu and calls Menu. Menu first calls Select
 * to relabel and recolour the rows, then reads that player's stick and button flags from Players.
 * Menu position lives in menu and option and in the controlbox, optionson and sure flags, and a
 * button press is consumed by clearing its static flag. Quitting goes through a confirmation box
 * and then Reset, which reloads scene 1 and restores each listed static to its starting value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Xml.Serialization;
using SonyPS4SavedGames;

public class PauseScreen : MonoBehaviour {

	/// <summary>
	/// Shared pause flag. Resume, Save and Circle clear it here, and Update reads it every frame to
	/// decide whether to freeze time and show the menu.
	/// </summary>
	public static bool paused;

	/// <summary>
	/// Number 1 to 4 of the player whose Players input flags drive the menu. Any other value still
	/// shows the menu but matches none of the input branches in Menu.
	/// </summary>
	public static int player;

	/// <summary>
	/// Root of the pause menu, shown only while paused. Update overwrites its name with the pausing
	/// player's controller type.
	/// </summary>
	public GameObject pause;

	/// <summary>
	/// Highlighted row of the options box, wrapped to 0..5: 0 music, 1 sfx, 2 shake, 3 blur, 4
	/// blood, 5 language. Every X press on the main menu sets it back to 0.
	/// </summary>
	public static int option;

	/// <summary>
	/// Stat readouts that Update rewrites every frame, whether or not the game is paused.
	/// </summary>
	public TextMesh herd;
	public TextMesh resource;
	public TextMesh food;
	public TextMesh bones;
	public TextMesh time;
	/// <summary>
	/// Portraits indexed 0..11 in the CharacterSelect order used in Update, so the array needs at
	/// least twelve entries.
	/// </summary>
	public SpriteRenderer[] survivors;
	/// <summary>
	/// Markers shown only while the matching Shards flag is set.
	/// </summary>
	public GameObject cave;
	public GameObject crypt;
	public GameObject hospital;
	/// <summary>
	/// Markers shown only while the matching Gas flag is set.
	/// </summary>
	public GameObject gas1;
	public GameObject gas2;
	public GameObject gas3;
	public GameObject gas4;
	/// <summary>
	/// Main menu rows in index order, 0 Resume to 4 Quit. Select rewrites their text and material
	/// on every paused frame.
	/// </summary>
	public TextMesh resume;
	public TextMesh controls;
	public TextMesh save;
	public TextMesh options;
	public TextMesh quit;
	/// <summary>
	/// White is a normal row and red the highlighted row. Dark is the Save row when saving is
	/// unavailable, and grey is that same row while highlighted.
	/// </summary>
	public Material white;
	public Material red;
	public Material grey;
	public Material dark;

	/// <summary>
	/// Sound prefabs spawned for feedback: toneA for stick moves and backing out, toneB for
	/// confirms and for Reset.
	/// </summary>
	public GameObject toneA;
	public GameObject toneB;

	/// <summary>
	/// Boxes shown while controlbox or optionson is set. quitbox is a prefab that is spawned when
	/// Quit is chosen.
	/// </summary>
	public GameObject contbox;
	public GameObject optionsbox;
	public GameObject quitbox;
	/// <summary>
	/// These two objects swap in Update: shards is shown until all three Shards flags are set, and
	/// then ng is shown instead.
	/// </summary>
	public GameObject shards;
	public GameObject ng;
	/// <summary>
	/// Optional. The completion figure is computed only when this is assigned.
	/// </summary>
	public TextMesh percent;

	/// <summary>
	/// Live copy of quitbox while the quit confirmation is open. Circle destroys it.
	/// </summary>
	GameObject quitsure;

	SceneTransition st;

	/// <summary>
	/// Stick debounce. It is set after any stick step and cleared only when both axes of the
	/// player's left stick read exactly zero, so holding a direction gives one step instead of one
	/// per frame.
	/// </summary>
	bool moved;
	/// <summary>
	/// optionson and controlbox record which sub-box is open, and sure records that the quit
	/// confirmation is up. While sure is set, all stick input is ignored.
	/// </summary>
	bool optionson;
	bool controlbox;
	bool sure;

	/// <summary>
	/// Highlighted main menu row. Menu wraps it to 0..4, and the unpaused branch of Update sets it
	/// back to 0.
	/// </summary>
	int menu;

	/// <summary>
	/// Looks up the SceneTransition component by its full hierarchy path. The object must exist
	/// there, or the GetComponent call fails.
	/// </summary>
	void Start () {
		
		GameObject trans = GameObject.Find ("/Cameras/HUD CAM/SceneTransition");
		st = trans.GetComponent<SceneTransition> ();

		// Each scene load starts unpaused, even if a previous scene left the static flag set.
		paused = false;
	}

	void Reset (){

		//reset scene
		SceneManager.LoadScene(1);

		//reset time scale
		Time.timeScale = 1;

		//Set Player Bools
		paused = false;

		//Reset NPCs
		SpawnZom.reset = false;
		// The static resets below run after LoadScene has been requested. A non-additive LoadScene
		// completes on the next frame, so these values are in place before the reloaded scene's
		// objects run.
		NPCController2.active = false;
		Store.active = false;
		Abomination.reset = false;
		Cannibal.reset = false;
		DeadZombie.reset = false;
		Incubator.reset = false;
		Screecher.reset = false;
		Zombie.reset = false;
		ZombieController.reset = false;

		//Reset VoiceBox
		PlaySound.volume = 0;

		//Reset Cam Zoom
		CameraPan.reset = false;
		// Clears both camera flags, so the reloaded scene starts with no zoom pending.
		CameraPan.zoom = false;

		//Reset Cars
		Car.driver = 0;
		// No driver, no fuel and no NPC in the car.
		Car.gas = 0;
		Car.npcincar = false; 

		//reset Gas
		Gas.res1 = false;
		Gas.res2 = false;
		Gas.res3 = false;
		Gas.res4 = false;

		//reset Game
		Game.time = 0;
		// Clears the new-game flag and all three save-slot flags together with the game clock. The
		// clock is what the panel's time readout shows.
		Game.newGame = false;
		Game.saveA = false;
		Game.saveB = false;
		Game.saveC = false;
		TheEnd.fin = false;
		// The title menu reopens on its first row.
		TitleMenu.option = 0;

		Labels.reset = false;

		//Reset MapChooser
		MapChooser.neededPlayers = 0;
		// All four player slots are restored to dead, and no players are needed.
		MapChooser.player1Dead = true;
		MapChooser.player2Dead = true;
		MapChooser.player3Dead = true;
		MapChooser.player4Dead = true;
		MapChooser.loading = false;

		//reset mapmanager
		MapManager.currentscene = 0;
		MapManager.worldPos = 0;
		MapManager.currentMap = 0;
		MapManager.targetMap = 0;
		// MapManager scene, position and both map indices go back to 0, with started cleared.
		MapManager.started = false;

		ResetBlood.reset = false;

		//reset character select
		CharacterSelect.survivor = true;
		// Only the base survivor stays unlocked. Clearing the other eleven flags blackens their
		// portraits and removes their 5.5 shares from the completion total in Update.
		CharacterSelect.sheriff = false;
		CharacterSelect.farmer = false;
		CharacterSelect.counselor = false;
		CharacterSelect.drunk = false;
		CharacterSelect.housewife = false;
		CharacterSelect.jock = false;
		CharacterSelect.nurse = false;
		CharacterSelect.girlscout = false;
		CharacterSelect.gravedigger = false;
		CharacterSelect.mountainman = false;
		CharacterSelect.grimkey = false;

		//Reset Player Manager
		PlayerManager.players = 0;
		PlayerManager.chosenOne = 0;
		// Player counts go back to 0, nextHand goes to 4, and the per-player choice and current
		// values go to 1 rather than 0.
		PlayerManager.nextHand = 4;
		PlayerManager.playerOne = 1;
		PlayerManager.playerTwo = 1;
		PlayerManager.playerThree = 1;
		PlayerManager.playerFour = 1;
		PlayerManager.spawnPoint = 0;
		PlayerManager.currentOne = 1;
		PlayerManager.currentTwo = 1;
		PlayerManager.currentThree = 1;
		PlayerManager.currentFour = 1;
		// Closes every per-player settings, build and stats panel.
		PlayerManager.p1SettingsBox = false;
		PlayerManager.p2SettingsBox = false;
		PlayerManager.p3SettingsBox = false;
		PlayerManager.p4SettingsBox = false;
		PlayerManager.p1Build = false;
		PlayerManager.p2Build = false;
		PlayerManager.p3Build = false;
		PlayerManager.p4Build = false;
		PlayerManager.p1Stats = false;
		PlayerManager.p2Stats = false;
		PlayerManager.p3Stats = false;
		PlayerManager.p4Stats = false;
		PlayerManager.reset = false;
		PlayerManager.playersactive = 0;

		//Reset Quests
		CounselorQuest.started = false;
		// Each character quest returns to objective 0 with its counters cleared and started false.
		CounselorQuest.objective = 0;
		CounselorQuest.wood = 0;
		CounselorQuest.mushrooms = 0;
		CounselorQuest.taken = false;
		CounselorQuest.kids = 0;
		CounselorQuest.failed = false;
		CounselorQuest.allsaved = false;

		DrunkQuest.objective = 0;
		DrunkQuest.started = false;
		DrunkQuest.pizza = 0;
		DrunkQuest.bottles = 0;
		DrunkQuest.gas = false;

		FarmerQuest.started = false;
		FarmerQuest.objective = 0;
		FarmerQuest.fence = false;
		FarmerQuest.zombies = 0;
		FarmerQuest.corns = 0;
		FarmerQuest.harvest = false;

		SheriffQuest.objective = 0;
		SheriffQuest.badge = false;
		SheriffQuest.donuts = 0;
		SheriffQuest.started = false;
		SheriffQuest.tower = false;

		DoorSeal.open = false;
		Monolith.endgame = false;
		// Clearing the shards hides the cave, crypt and hospital markers and brings the shards
		// object back in Update.
		Shards.cave = false;
		Shards.crypt = false;
		Shards.hospital = false;
		Coffin.coffinplaced = false;

		//PlayerResources
		PlayerResources.player1resource = 0;
		// Every per-player resource, health and level value is zeroed, along with the shared bones
		// count shown on the panel.
		PlayerResources.player1rawfood = 0;
		PlayerResources.player1food = 0;
		PlayerResources.player1loadedbullet = 0;
		PlayerResources.player1maxbullet = 0;
		PlayerResources.player1health = 0;
		PlayerResources.player1level = 0;
		PlayerResources.player2resource = 0;
		PlayerResources.player2rawfood = 0;
		PlayerResources.player2food = 0;
		PlayerResources.player2loadedbullet = 0;
		PlayerResources.player2maxbullet = 0;
		PlayerResources.player2health = 0;
		PlayerResources.player2level = 0;
		PlayerResources.player3resource = 0;
		PlayerResources.player3rawfood = 0;
		PlayerResources.player3food = 0;
		PlayerResources.player3loadedbullet = 0;
		PlayerResources.player3maxbullet = 0;
		PlayerResources.player3health = 0;
		PlayerResources.player3level = 0;
		PlayerResources.player4resource = 0;
		PlayerResources.player4rawfood = 0;
		PlayerResources.player4food = 0;
		PlayerResources.player4loadedbullet = 0;
		PlayerResources.player4maxbullet = 0;
		PlayerResources.player4health = 0;
		PlayerResources.player4level = 0;
		PlayerResources.bones = 0;

		//Reset Tutorial
		Cutscene.started = false;
		// The tutorial returns to objective 0 with every step flag cleared. Because finished is
		// false, Save is unavailable again until the tutorial is completed.
		TutorialQuest.objective = 0;
		TutorialQuest.fence = false;
		TutorialQuest.spike = false;
		TutorialQuest.trap = false;
		TutorialQuest.trash = false;
		TutorialQuest.gas = false;
		TutorialQuest.touched = false;
		TutorialQuest.killed = false;
		TutorialQuest.feralkilled = false;
		TutorialQuest.started = false;
		TutorialQuest.finished = false;

		//Reset Herd System
		HerdSystem.cooldown = 0.5f;
		// The herd restarts at time 150 with 2 zombies at level 1. Each current value gets the
		// same number as its start counterpart.
		HerdSystem.time = 150.0f;
		HerdSystem.zomAmount = 2;
		HerdSystem.startZom = 2;
		HerdSystem.startTime = 150.0f;
		HerdSystem.startLevel = 1;
		HerdSystem.level = 1;

		//Reset Home
		Home.resource = 0;
		// Home health and its maximum both return to 3, level to 1, and stored resource and food
		// to 0.
		Home.food = 0;
		Home.level = 1;
		Home.started = false;
		Home.building = false;
		Home.reset = false;
		Home.moved = false;
		Home.bed = false;
		Home.health = 3;
		Home.healthMax = 3;

		//Reset Track Total
		TrackTotal.zombies = 0;
		// Zeroes every running total.
		TrackTotal.food = 0;
		TrackTotal.resources = 0;
		TrackTotal.bones = 0;
		TrackTotal.treescut = 0;
		TrackTotal.trees = 0;
		TrackTotal.herd = 0;
		TrackTotal.shots = 0;
		TrackTotal.landed = 0;

		//ResetSceneTransition
		SceneTransition.cave = false;
		// Clears the three location flags kept on SceneTransition.
		SceneTransition.crypt = false;
		SceneTransition.hospital = false;

		// Settings return to music 7, sfx 5 and all three effects on. The options box keeps music
		// and sfx within 0..9.
		SaveOptions.music = 7;
		SaveOptions.sfx = 5;
		SaveOptions.shake = true;
		SaveOptions.blur = true;
		SaveOptions.blood = true;

		SaveLoadMenu.started = false;
		SaveLoadMenu.save = false;
	}

	/// <summary>
	/// Relabels the five rows for the current language, colours the row at index menu red and the
	/// others white. Save counts as available only in build index 2, after the tutorial is
	/// finished, on a non-PS4 platform; this is the same test Menu applies before saving. A menu
	/// value outside 0..4 matches no branch and leaves the materials as they were.
	/// </summary>
	void Select (){
		// Language values 0 and 1 get the English labels, and any other value gets the Spanish
		// ones.
		if (Game.language <= 1) {
			resume.text = "Resume";
			controls.text = "Controls";
			save.text = "Save";
			options.text = "Options";
			quit.text = "Quit to Main Menu";
		} else {
			resume.text = "Seguir";
			controls.text = "Controles";
			save.text = "Grabar";
			options.text = "Opciones";
			quit.text = "Salir al Menu";
		}

		if (menu == 0) {
			resume.gameObject.GetComponent<Renderer> ().material = red;
			controls.gameObject.GetComponent<Renderer> ().material = white;

			// When saving is unavailable, the Save row is drawn dark in every state, or grey when
			// it is the highlighted row.
			if (SceneManager.GetActiveScene ().buildIndex == 2 && TutorialQuest.finished == true && Platform.PS4 == false) {
				save.gameObject.GetComponent<Renderer> ().material = white;
			} else {
				save.gameObject.GetComponent<Renderer> ().material = dark;
			}

			options.gameObject.GetComponent<Renderer> ().material = white;
			quit.gameObject.GetComponent<Renderer> ().material = white;
		}

		if (menu == 1) {
			resume.gameObject.GetComponent<Renderer> ().material = white;
			controls.gameObject.GetComponent<Renderer> ().material = red;

			if (SceneManager.GetActiveScene ().buildIndex == 2 && TutorialQuest.finished == true && Platform.PS4 == false) {
				save.gameObject.GetComponent<Renderer> ().material = white;
			} else {
				save.gameObject.GetComponent<Renderer> ().material = dark;
			}

			options.gameObject.GetComponent<Renderer> ().material = white;
			quit.gameObject.GetComponent<Renderer> ().material = white;
		}

		if (menu == 2) {
			resume.gameObject.GetComponent<Renderer> ().material = white;
			controls.gameObject.GetComponent<Renderer> ().material = white;

			if (SceneManager.GetActiveScene ().buildIndex == 2 && TutorialQuest.finished == true && Platform.PS4 == false) {
				save.gameObject.GetComponent<Renderer> ().material = red;
			} else {
				save.gameObject.GetComponent<Renderer> ().material = grey;
			}

			options.gameObject.GetComponent<Renderer> ().material = white;
			quit.gameObject.GetComponent<Renderer> ().material = white;
		}

		if (menu == 3) {
			resume.gameObject.GetComponent<Renderer> ().material = white;
			controls.gameObject.GetComponent<Renderer> ().material = white;

			if (SceneManager.GetActiveScene ().buildIndex == 2 && TutorialQuest.finished == true && Platform.PS4 == false) {
				save.gameObject.GetComponent<Renderer> ().material = white;
			} else {
				save.gameObject.GetComponent<Renderer> ().material = dark;
			}

			options.gameObject.GetComponent<Renderer> ().material = red;
			quit.gameObject.GetComponent<Renderer> ().material = white;
		}

		if (menu == 4) {
			resume.gameObject.GetComponent<Renderer> ().material = white;
			controls.gameObject.GetComponent<Renderer> ().material = white;

			if (SceneManager.GetActiveScene ().buildIndex == 2 && TutorialQuest.finished == true && Platform.PS4 == false) {
				save.gameObject.GetComponent<Renderer> ().material = white;
			} else {
				save.gameObject.GetComponent<Renderer> ().material = dark;
			}

			options.gameObject.GetComponent<Renderer> ().material = white;
			quit.gameObject.GetComponent<Renderer> ().material = red;
		}
	}

	/// <summary>
	/// Applies one frame of the pausing player's input to the menu state. The four player branches
	/// are built the same way, so a change to one usually needs the same change in the other three.
	/// </summary>
	void Menu (){

		// Select runs before the wrap below, so it draws whatever menu value the previous frame
		// left behind.
		Select ();

		// Wraps the main menu. Pushing up on Resume makes menu -1, which becomes 4 (Quit). Pushing
		// down on Quit gives 5, which becomes 0.
		if (menu < 0) {
			menu = 4;
		}

		if (menu > 4) {
			menu = 0;
		}

		// Wraps the options rows the same way: -1 becomes 5 and 6 becomes 0.
		if (option < 0) {
			option = 5;
		}

		if (option > 5) {
			option = 0;
		}

		if (player == 1) {

			// Pushing up past 0.5 moves the highlight up one row, in the options box if it is open
			// and otherwise in the main menu. With the controls box open, the tone still plays and
			// moved is set, but no row changes.
			if (Players.p1LeftStickY > 0.5f && moved == false && sure == false) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false)
					{
						menu -=1;
					}
					else
					{	
						option -=1;
					}
				}

				moved = true;
			}

			// This needs both axes at exactly zero, so a stick resting slightly off centre keeps
			// moved set and blocks further steps.
			if (Players.p1LeftStickY == 0 && Players.p1LeftStickX == 0) {
				moved = false;
			}

			// Pushing down past -0.5 moves one row down. The wrap runs on the next frame's call.
			if (Players.p1LeftStickY < -0.5f && moved == false && sure == false) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false)
					{
						menu +=1;
					}
					else
					{	
						option +=1;
					}
				}
				moved = true;
			}

			// Left only changes values while the options box is open. Elsewhere it just sets
			// moved, with no tone.
			if (Players.p1LeftStickX < -0.5f && moved == false && sure == false) {
				
				if (optionson == true) {
					Instantiate (toneA, transform.position, transform.rotation);

					// Music and sfx step down but stop at 0. At 0 the tone still plays and nothing
					// changes.
					if (option == 0 && SaveOptions.music > 0) {
						
						SaveOptions.music -= 1;
					}

					if (option == 1 && SaveOptions.sfx > 0) {
						
						SaveOptions.sfx -= 1;
					}

					// Rows 2 to 4 are on/off toggles, so left and right both flip them.
					if (option == 2) {
						
						SaveOptions.shake = !SaveOptions.shake;
					}

					if (option == 3) {
						
						SaveOptions.blur = !SaveOptions.blur;
					}

					if (option == 4) {
						
						SaveOptions.blood = !SaveOptions.blood;
					}

					// Language has two states here: 1 becomes 2, and any other value, 0 included,
					// becomes 1. Labels.reset is raised on every change.
					if (option == 5) {
						
						Labels.reset = true;

						if (Game.language == 1) {
							Game.language = 2;

						} else {
							Game.language = 1;
						}
					}
				}

				moved = true;				
			}

			if (Players.p1LeftStickX > 0.5f && moved == false && sure == false) {
				
				if (optionson == true) {
					Instantiate (toneA, transform.position, transform.rotation);

					// Music and sfx step up but stop at 9. For example, 7 becomes 8 and 9 stays 9.
					if (option == 0 && SaveOptions.music < 9) {

						SaveOptions.music += 1;
					}

					if (option == 1 && SaveOptions.sfx < 9) {

						SaveOptions.sfx += 1;
					}

					if (option == 2) {

						SaveOptions.shake = !SaveOptions.shake;
					}

					if (option == 3) {

						SaveOptions.blur = !SaveOptions.blur;
					}

					if (option == 4) {

						SaveOptions.blood = !SaveOptions.blood;
					}

					if (option == 5) {

						Labels.reset = true;

						if (Game.language == 1) {
							Game.language = 2;

						} else {
							Game.language = 1;
						}
					}
				}

				moved = true;
			}

			// Triangle confirms quitting only while the quit confirmation is open. Reset then
			// reloads scene 1.
			if (Players.p1Triangle == true && sure == true) {
				Instantiate (toneB, transform.position, transform.rotation);
				Reset ();
			}

			// X acts on the innermost open level. With the controls box open it only closes that
			// box; in the options box it toggles; otherwise it runs the highlighted main menu row.
			if (Players.p1X == true) {

				if (controlbox == false) {
					if (optionson == false) {
						if (menu == 0) {
							paused = false;
							Instantiate (toneB, transform.position, transform.rotation);
						}

						if (menu == 1) {
							controlbox = true;
							Instantiate (toneB, transform.position, transform.rotation);
						}

						// Save uses the same availability test as Select. When the test passes,
						// the pause closes and SaveLoadMenu.save is raised; when it fails, the
						// press does nothing and plays no tone.
						if (menu == 2) {
							if (SceneManager.GetActiveScene ().buildIndex == 2 && TutorialQuest.finished == true && Platform.PS4 == false) {
								paused = false;
								SaveLoadMenu.save = true;
								Instantiate (toneB, transform.position, transform.rotation);
							}
						}

						if (menu == 3) {
							optionson = true;
							Instantiate (toneB, transform.position, transform.rotation);
						}

						// Quit spawns the confirmation as a child of this object, offset -0.01 on
						// local y. Setting sure then locks out stick input until Triangle or
						// Circle.
						if (menu == 4 && sure == false) {
							Instantiate (toneB, transform.position, transform.rotation);
							quitsure = Instantiate (quitbox, transform.position, transform.rotation);
							quitsure.transform.parent = transform;
							quitsure.transform.localPosition = new Vector3 (0, -0.01f, 0 );
							sure = true;

						}

						// Any X on the main menu, including Resume, sets the options row back to
						// music. The options box therefore always opens on its first row.
						option = 0;

					} else {

						// In the options box, X toggles only rows 2 to 5. Music and sfx (rows 0
						// and 1) change only with left and right.
						if (option == 2) {

							SaveOptions.shake = !SaveOptions.shake;
							Instantiate (toneB, transform.position, transform.rotation);
						}
						if (option == 3) {

							SaveOptions.blur = !SaveOptions.blur;
							Instantiate (toneB, transform.position, transform.rotation);
						}
						if (option == 4) {

							SaveOptions.blood = !SaveOptions.blood;
							Instantiate (toneB, transform.position, transform.rotation);
						}
						if (option == 5) {

							Labels.reset = true;

							if (Game.language == 1) {

								Game.language = 2;
								Instantiate (toneB, transform.position, transform.rotation);

							} else {

								Game.language = 1;
								Instantiate (toneB, transform.position, transform.rotation);
							}
						}
					}
				} else {
					controlbox = false;
					Instantiate (toneB, transform.position, transform.rotation);
				}

				// Clearing the shared flag consumes the press, so one press runs its action once
				// rather than once per frame.
				Players.p1X = false;
			}

			// Circle backs out one level in this order: quit confirmation, then options box, then
			// controls box, and otherwise it resumes. Each branch clears Circle and also Triangle,
			// so a stale Triangle cannot confirm a later quit box.
			if (Players.p1Circle == true) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (sure == true) {

					if (quitsure) {
						Destroy (quitsure);
					}

					sure = false;
					Players.p1Circle = false;
					Players.p1Triangle = false;

				} else if (optionson == true) {

					optionson = false;
					Players.p1Circle = false;
					Players.p1Triangle = false;

				} else if (controlbox == true) {

					controlbox = false;
					Players.p1Circle = false;
					Players.p1Triangle = false;

				} else {

					paused = false;
					Players.p1Circle = false;
					Players.p1Triangle = false;


				}	
			}
			//end player1
		}

		// Same handling as player 1, using the p2 inputs. The one difference is that toneB plays
		// on every X press, even when Save is unavailable or music or sfx is the selected options
		// row.
		if (player == 2) {

			if (Players.p2LeftStickY > 0.5f && moved == false && sure == false) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false)
					{
						menu -=1;
					}
					else
					{	
						option -=1;
					}
				}

				moved = true;
			}

			if (Players.p2LeftStickY == 0 && Players.p2LeftStickX == 0) {
				moved = false;
			}

			if (Players.p2LeftStickY < -0.5f && moved == false && sure == false) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false)
					{
						menu +=1;
					}
					else
					{	
						option +=1;
					}
				}
				moved = true;
			}

			if (Players.p2LeftStickX < -0.5f && moved == false && sure == false) {
				
				if (optionson == true) {
					Instantiate (toneA, transform.position, transform.rotation);

					if (option == 0 && SaveOptions.music > 0) {

						SaveOptions.music -= 1;
					}

					if (option == 1 && SaveOptions.sfx > 0) {

						SaveOptions.sfx -= 1;
					}

					if (option == 2) {

						SaveOptions.shake = !SaveOptions.shake;
					}

					if (option == 3) {

						SaveOptions.blur = !SaveOptions.blur;
					}

					if (option == 4) {

						SaveOptions.blood = !SaveOptions.blood;
					}

					if (option == 5) {

						Labels.reset = true;

						if (Game.language == 1) {
							Game.language = 2;

						} else {
							Game.language = 1;
						}
					}
				}

				moved = true;				
			}

			if (Players.p2LeftStickX > 0.5f && moved == false && sure == false) {
				
				if (optionson == true) {
					Instantiate (toneA, transform.position, transform.rotation);

					if (option == 0 && SaveOptions.music < 9) {

						SaveOptions.music += 1;
					}

					if (option == 1 && SaveOptions.sfx < 9) {

						SaveOptions.sfx += 1;
					}

					if (option == 2) {

						SaveOptions.shake = !SaveOptions.shake;
					}

					if (option == 3) {

						SaveOptions.blur = !SaveOptions.blur;
					}

					if (option == 4) {

						SaveOptions.blood = !SaveOptions.blood;
					}

					if (option == 5) {

						Labels.reset = true;

						if (Game.language == 1) {
							Game.language = 2;

						} else {
							Game.language = 1;
						}
					}
				}

				moved = true;
			}

			if (Players.p2Triangle == true && sure == true) {
				Instantiate (toneB, transform.position, transform.rotation);
				Reset ();
			}

			if (Players.p2X == true) {
				// The tone plays before the branch is chosen, so every X press is heard.
				Instantiate (toneB, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false) {
						if (menu == 0) {
							paused = false;
						}

						if (menu == 1) {
							controlbox = true;
						}

						if (menu == 2) {
							if (SceneManager.GetActiveScene ().buildIndex == 2 && TutorialQuest.finished == true && Platform.PS4 == false) {
								paused = false;
								SaveLoadMenu.save = true;
							}
						}

						if (menu == 3) {
							optionson = true;
						}

						if (menu == 4 && sure == false) {
							quitsure = Instantiate (quitbox, transform.position, transform.rotation);
							quitsure.transform.parent = transform;
							quitsure.transform.localPosition = new Vector3 (0, -0.01f, 0 );
							sure = true;

						}

						option = 0;

					} else {

						if (option == 2) {
							
							SaveOptions.shake = !SaveOptions.shake;
						}
						if (option == 3) {

							SaveOptions.blur = !SaveOptions.blur;
						}
						if (option == 4) {

							SaveOptions.blood = !SaveOptions.blood;
						}
						if (option == 5) {

							Labels.reset = true;

							if (Game.language == 1) {

								Game.language = 2;

							} else {

								Game.language = 1;
							}
						}
					}
				} else {
					controlbox = false;
				}

				Players.p2X = false;
			}


			if (Players.p2Circle == true) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (sure == true) {

					if (quitsure) {
						Destroy (quitsure);
					}

					sure = false;
					Players.p2Circle = false;
					Players.p2Triangle = false;

				} else if (optionson == true) {

					optionson = false;
					Players.p2Circle = false;
					Players.p2Triangle = false;

				} else if (controlbox == true) {

					controlbox = false;
					Players.p2Circle = false;
					Players.p2Triangle = false;

				} else {

					paused = false;
					Players.p2Circle = false;
					Players.p2Triangle = false;


				}	
			}
			//end player2
		}

		// Same handling as player 2, using the p3 inputs.
		if (player == 3) {

			if (Players.p3LeftStickY > 0.5f && moved == false && sure == false) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false)
					{
						menu -=1;
					}
					else
					{	
						option -=1;
					}
				}

				moved = true;
			}

			if (Players.p3LeftStickY == 0 && Players.p3LeftStickX == 0) {
				moved = false;
			}

			if (Players.p3LeftStickY < -0.5f && moved == false && sure == false) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false)
					{
						menu +=1;
					}
					else
					{	
						option +=1;
					}
				}
				moved = true;
			}

			if (Players.p3LeftStickX < -0.5f && moved == false && sure == false) {
				
				if (optionson == true) {
					Instantiate (toneA, transform.position, transform.rotation);

					if (option == 0 && SaveOptions.music > 0) {

						SaveOptions.music -= 1;
					}

					if (option == 1 && SaveOptions.sfx > 0) {

						SaveOptions.sfx -= 1;
					}

					if (option == 2) {

						SaveOptions.shake = !SaveOptions.shake;
					}

					if (option == 3) {

						SaveOptions.blur = !SaveOptions.blur;
					}

					if (option == 4) {

						SaveOptions.blood = !SaveOptions.blood;
					}

					if (option == 5) {

						Labels.reset = true;

						if (Game.language == 1) {
							Game.language = 2;

						} else {
							Game.language = 1;
						}
					}
				}

				moved = true;				
			}

			if (Players.p3LeftStickX > 0.5f && moved == false && sure == false) {
				
				if (optionson == true) {
					Instantiate (toneA, transform.position, transform.rotation);

					if (option == 0 && SaveOptions.music < 9) {

						SaveOptions.music += 1;
					}

					if (option == 1 && SaveOptions.sfx < 9) {

						SaveOptions.sfx += 1;
					}

					if (option == 2) {

						SaveOptions.shake = !SaveOptions.shake;
					}

					if (option == 3) {

						SaveOptions.blur = !SaveOptions.blur;
					}

					if (option == 4) {

						SaveOptions.blood = !SaveOptions.blood;
					}

					if (option == 5) {

						Labels.reset = true;

						if (Game.language == 1) {
							Game.language = 2;

						} else {
							Game.language = 1;
						}
					}
				}

				moved = true;
			}

			if (Players.p3Triangle == true && sure == true) {
				Instantiate (toneB, transform.position, transform.rotation);
				Reset ();
			}

			if (Players.p3X == true) {
				Instantiate (toneB, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false) {
						if (menu == 0) {
							paused = false;
						}

						if (menu == 1) {
							controlbox = true;
						}

						if (menu == 2) {
							if (SceneManager.GetActiveScene ().buildIndex == 2 && TutorialQuest.finished == true && Platform.PS4 == false) {
								paused = false;
								SaveLoadMenu.save = true;
							}
						}

						if (menu == 3) {
							optionson = true;
						}

						if (menu == 4 && sure == false) {
							quitsure = Instantiate (quitbox, transform.position, transform.rotation);
							quitsure.transform.parent = transform;
							quitsure.transform.localPosition = new Vector3 (0, -0.01f, 0 );
							sure = true;

						}

						option = 0;

					} else {

						if (option == 2) {

							SaveOptions.shake = !SaveOptions.shake;
						}

						if (option == 3) {

							SaveOptions.blur = !SaveOptions.blur;
						}
						if (option == 4) {

							SaveOptions.blood = !SaveOptions.blood;
						}
						if (option == 5) {

							Labels.reset = true;

							if (Game.language == 1) {

								Game.language = 2;

							} else {

								Game.language = 1;
							}
						}					
					}
				} else {
					controlbox = false;
				}

				Players.p3X = false;
			}

			if (Players.p3Circle == true) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (sure == true) {

					if (quitsure) {
						Destroy (quitsure);
					}

					sure = false;
					Players.p3Circle = false;
					Players.p3Triangle = false;

				} else if (optionson == true) {

					optionson = false;
					Players.p3Circle = false;
					Players.p3Triangle = false;

				} else if (controlbox == true) {

					controlbox = false;
					Players.p3Circle = false;
					Players.p3Triangle = false;

				} else {

					paused = false;
					Players.p3Circle = false;
					Players.p3Triangle = false;


				}	
			}
			//end player3
		}

		// Same handling as player 2, using the p4 inputs.
		if (player == 4) {

			if (Players.p4LeftStickY > 0.5f && moved == false && sure == false) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false)
					{
						menu -=1;
					}
					else
					{	
						option -=1;
					}
				}

				moved = true;
			}

			if (Players.p4LeftStickY == 0 && Players.p4LeftStickX == 0) {
				moved = false;
			}

			if (Players.p4LeftStickY < -0.5f && moved == false && sure == false) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false)
					{
						menu +=1;
					}
					else
					{	
						option +=1;
					}
				}
				moved = true;
			}

			if (Players.p4LeftStickX < -0.5f && moved == false && sure == false) {
				
				if (optionson == true) {
					Instantiate (toneA, transform.position, transform.rotation);

					if (option == 0 && SaveOptions.music > 0) {

						SaveOptions.music -= 1;
					}

					if (option == 1 && SaveOptions.sfx > 0) {

						SaveOptions.sfx -= 1;
					}

					if (option == 2) {

						SaveOptions.shake = !SaveOptions.shake;
					}

					if (option == 3) {

						SaveOptions.blur = !SaveOptions.blur;
					}

					if (option == 4) {

						SaveOptions.blood = !SaveOptions.blood;
					}

					if (option == 5) {

						Labels.reset = true;

						if (Game.language == 1) {
							Game.language = 2;

						} else {
							Game.language = 1;
						}
					}
				}

				moved = true;				
			}

			if (Players.p4LeftStickX > 0.5f && moved == false && sure == false) {
				
				if (optionson == true) {
					Instantiate (toneA, transform.position, transform.rotation);

					if (option == 0 && SaveOptions.music < 9) {

						SaveOptions.music += 1;
					}

					if (option == 1 && SaveOptions.sfx < 9) {

						SaveOptions.sfx += 1;
					}

					if (option == 2) {

						SaveOptions.shake = !SaveOptions.shake;
					}

					if (option == 3) {

						SaveOptions.blur = !SaveOptions.blur;
					}

					if (option == 4) {

						SaveOptions.blood = !SaveOptions.blood;
					}

					if (option == 5) {

						Labels.reset = true;

						if (Game.language == 1) {
							Game.language = 2;

						} else {
							Game.language = 1;
}
					}
				}

				moved = true;
			}

			if (Players.p4Triangle == true && sure == true) {
				Instantiate (toneB, transform.position, transform.rotation);
				Reset ();
			}

			if (Players.p4X == true) {
				Instantiate (toneB, transform.position, transform.rotation);

				if (controlbox == false) {
					if (optionson == false) {
						if (menu == 0) {
							paused = false;
						}

						if (menu == 1) {
							controlbox = true;
						}

						if (menu == 2) {
							if (SceneManager.GetActiveScene ().buildIndex == 2 && TutorialQuest.finished == true && Platform.PS4 == false) {
								paused = false;
								SaveLoadMenu.save = true;
							}
						}

						if (menu == 3) {
							optionson = true;
						}

						if (menu == 4 && sure == false) {
							quitsure = Instantiate (quitbox, transform.position, transform.rotation);
							quitsure.transform.parent = transform;
							quitsure.transform.localPosition = new Vector3 (0, -0.01f, 0 );
							sure = true;

						}

						option = 0;

					} else {

						if (option == 2) {

							SaveOptions.shake = !SaveOptions.shake;
						}

						if (option == 3) {

							SaveOptions.blur = !SaveOptions.blur;
						}

						if (option == 4) {

							SaveOptions.blood = !SaveOptions.blood;
						}

						if (option == 5) {

							Labels.reset = true;

							if (Game.language == 1) {

								Game.language = 2;

							} else {

								Game.language = 1;
							}
						}
					}
				} else {
					controlbox = false;
				}

				Players.p4X = false;
			}

			if (Players.p4Circle == true) {
				Instantiate (toneA, transform.position, transform.rotation);

				if (sure == true) {

					if (quitsure) {
						Destroy (quitsure);
					}

					sure = false;
					Players.p4Circle = false;
					Players.p4Triangle = false;

				} else if (optionson == true) {

					optionson = false;
					Players.p4Circle = false;
					Players.p4Triangle = false;

				} else if (controlbox == true) {

					controlbox = false;
					Players.p4Circle = false;
					Players.p4Triangle = false;

				} else {

					paused = false;
					Players.p4Circle = false;
					Players.p4Triangle = false;


				}	
			}
			//end player4
		}
	}

	/// <summary>
	/// Refreshes the status panel every frame, then either runs the paused menu with time frozen or
	/// hides everything and restores normal time.
	/// </summary>
	void Update () {
		
		// Looks up SceneTransition again whenever the stored reference is missing or its object
		// has been destroyed.
		if(!st){
			GameObject trans = GameObject.Find ("/Cameras/HUD CAM/SceneTransition");
			st = trans.GetComponent<SceneTransition> ();
		}

		herd.text = HerdSystem.level.ToString ();
		resource.text = Home.resource.ToString ();
		food.text = Home.food.ToString ();
		bones.text = PlayerResources.bones.ToString ();

		// Game.time is cut to whole seconds before it is split. For example, 3725.8 gives 1 hour,
		// 2 minutes and 5 seconds, shown as 1:02:05; hours are neither padded nor capped.
		int hours = (int)Game.time / 3600;
		int minutes = ((int)Game.time % 3600) / 60;
		int seconds = ((int)Game.time % 3600) % 60;

		string timerString = string.Format ("{0}:{1:00}:{2:00}", hours, minutes, seconds);

		time.text = timerString;

		// An unlocked character's portrait is drawn in its own colours (white tint), and a locked
		// one is drawn black.
		if (CharacterSelect.survivor) {
			survivors [0].color = new Color (1f, 1f, 1f);
		} else {
			survivors [0].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.sheriff) {
			survivors [1].color = new Color (1f, 1f, 1f);
		} else {
			survivors [1].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.farmer) {
			survivors [2].color = new Color (1f, 1f, 1f);
		} else {
			survivors [2].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.counselor) {
			survivors [3].color = new Color (1f, 1f, 1f);
		} else {
			survivors [3].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.drunk) {
			survivors [4].color = new Color (1f, 1f, 1f);
		} else {
			survivors [4].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.housewife) {
			survivors [5].color = new Color (1f, 1f, 1f);
		} else {
			survivors [5].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.jock) {
			survivors [6].color = new Color (1f, 1f, 1f);
		} else {
			survivors [6].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.nurse) {
			survivors [7].color = new Color (1f, 1f, 1f);
		} else {
			survivors [7].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.girlscout) {
			survivors [8].color = new Color (1f, 1f, 1f);
		} else {
			survivors [8].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.gravedigger) {
			survivors [9].color = new Color (1f, 1f, 1f);
		} else {
			survivors [9].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.mountainman) {
			survivors [10].color = new Color (1f, 1f, 1f);
		} else {
			survivors [10].color = new Color (0f, 0f, 0f);
		}

		if (CharacterSelect.grimkey) {
			survivors [11].color = new Color (1f, 1f, 1f);
		} else {
			survivors [11].color = new Color (0f, 0f, 0f);
		}

		// Each shard marker follows its flag every frame, so clearing a flag elsewhere hides the
		// marker on the next frame.
		if (Shards.cave) {
			cave.SetActive (true);
		} else {
			cave.SetActive (false);
		}

		if (Shards.crypt) {
			crypt.SetActive (true);
		} else {
			crypt.SetActive (false);
		}

		if (Shards.hospital) {
			hospital.SetActive (true);
		} else {
			hospital.SetActive (false);
		}

		// Once all three shards are held, the shards object is swapped for ng. The activeSelf
		// checks avoid calling SetActive when nothing changes.
		if (Shards.cave && Shards.crypt && Shards.hospital) {

			if (shards.activeSelf) {
				shards.SetActive (false);
			}

			if (!ng.activeSelf) {
				ng.SetActive (true);
			}

		} else {

			if (!shards.activeSelf) {
				shards.SetActive (true);
			}

			if (ng.activeSelf) {
				ng.SetActive (false);
			}
		}

		// Each gas marker follows its matching Gas flag.
		if (Gas.res1) {
			gas1.SetActive (true);
		} else {
			gas1.SetActive (false);
		}

		if (Gas.res2) {
			gas2.SetActive (true);
		} else {
			gas2.SetActive (false);
		}

		if (Gas.res3) {
			gas3.SetActive (true);
		} else {
			gas3.SetActive (false);
		}

		if (Gas.res4) {
			gas4.SetActive (true);
		} else {
			gas4.SetActive (false);
		}

		//Percent Complete
		if (percent) {

			// Eighteen flags count 5.5 each: eleven characters (the base survivor is not counted),
			// three shards and four gas markers. Five flags give 27.5, and all eighteen give
			// exactly 99.
			float completion = 0;

			if (CharacterSelect.sheriff) {
				completion += 5.5f;
			}

			if (CharacterSelect.farmer) {
				completion += 5.5f;
			}

			if (CharacterSelect.counselor) {
				completion += 5.5f;
			}

			if (CharacterSelect.drunk) {
				completion += 5.5f;
			}

			if (CharacterSelect.housewife) {
				completion += 5.5f;
			}

			if (CharacterSelect.jock) {
				completion += 5.5f;
			}

			if (CharacterSelect.nurse) {
				completion += 5.5f;
			}

			if (CharacterSelect.girlscout) {
				completion += 5.5f;
			}

			if (CharacterSelect.gravedigger) {
				completion += 5.5f;
			}

			if (CharacterSelect.mountainman) {
				completion += 5.5f;
			}

			if (CharacterSelect.grimkey) {
				completion += 5.5f;
			}

			if (Shards.cave) {
				completion += 5.5f;
			}

			if (Shards.crypt) {
				completion += 5.5f;
			}

			if (Shards.hospital) {
				completion += 5.5f;
			}

			if (Gas.res1) {
				completion += 5.5f;
			}

			if (Gas.res2) {
				completion += 5.5f;
			}

			if (Gas.res3) {
				completion += 5.5f;
			}

			if (Gas.res4) {
				completion += 5.5f;
			}

			// The full 99 is shown as 100. No partial total can reach 99, because the highest one
			// is 17 × 5.5 = 93.5.
			if (completion >= 99) {
				completion = 100;
			}

			// Uses default float formatting, so whole values show with no decimals, for example
			// 11, and halves show one decimal place, for example 27.5.
			percent.text = completion.ToString ();
		}


		// Paused branch. It runs every frame while paused, so everything here is reapplied each
		// frame.
		if (paused == true) {

			if (pause.activeSelf == false) {
				pause.SetActive (true);
			}

			// Time is frozen only for scaled time. Update still runs every frame, so the menu
			// keeps taking input and spawning tones.
			Time.timeScale = 0;

			//name switch
			if (player == 1) {
				// Renames the menu root after the pausing player's controller type: 0 PC, 1 PS4, 2
				// XBOX. Any other value leaves the name unchanged.
				if (Players.p1Control == 0) {
					pause.transform.name = "PC";
				}

				else if (Players.p1Control == 1) {
					pause.transform.name = "PS4";
				}

				else if (Players.p1Control == 2) {
					pause.transform.name = "XBOX";
				}
			}

			if (player == 2) {
				if (Players.p2Control == 0) {
					pause.transform.name = "PC";
				}

				else if (Players.p2Control == 1) {
					pause.transform.name = "PS4";
				}

				else if (Players.p2Control == 2) {
					pause.transform.name = "XBOX";
				}			
			}

			if (player == 3) {
				if (Players.p3Control == 0) {
					pause.transform.name = "PC";
				}

				else if (Players.p3Control == 1) {
					pause.transform.name = "PS4";
				}

				else if (Players.p3Control == 2) {
					pause.transform.name = "XBOX";
				}			
			}

			if (player == 4) {
				if (Players.p4Control == 0) {
					pause.transform.name = "PC";
				}

				else if (Players.p4Control == 1) {
					pause.transform.name = "PS4";
				}

				else if (Players.p4Control == 2) {
					pause.transform.name = "XBOX";
				}			
			}

			// Input is handled before the boxes are shown or hidden, so a box opened or closed
			// this frame shows that change on the same frame.
			Menu ();

			if (controlbox == true) {

				if (contbox.activeSelf == false) {
					contbox.SetActive (true);
				}
			} else {
				if (contbox.activeSelf == true) {
					contbox.SetActive (false);
				}
			}

			if (optionson == true) {
				
				if (optionsbox.activeSelf == false) {
					optionsbox.SetActive (true);
				}				
			} else {
				if (optionsbox.activeSelf == true) {
					optionsbox.SetActive (false);
				}				
			}
		} else {

			// Unpaused branch. It hides the menu and both boxes and restores normal time scale
			// every frame.
			if (pause.activeSelf == true) {
				pause.SetActive (false);
			}

			if (contbox.activeSelf == true) {
				contbox.SetActive (false);
			}	

			if (optionsbox.activeSelf == true) {
				optionsbox.SetActive (false);
			}

			// Clearing these every unpaused frame means the next pause opens on Resume with both
			// sub-boxes closed.
			menu = 0;
			controlbox = false;
			optionson = false;
			Time.timeScale = 1;
		}
	}
}
