/*
 * Runs a title screen that starts with a two-entry language picker, then a two-entry main menu
 * leading to a three-slot save picker or an options list, with a credits scroll reached from
 * options. Start reads the slot files once. Each frame Update names the HUD prompt objects after
 * Players.p1Control and, until a scene load begins, calls the display methods around Select.
 * Select reads both the InControl active device and Unity's legacy Input axes and buttons, and
 * changes the cursor indices and the mode flags langselected, saveselect, optionselect,
 * creditselect and sure. The display methods turn those fields into active objects, scales and
 * materials.
 */
using UnityEngine;
using System.Collections;
using InControl;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class TitleMenu : MonoBehaviour
{

	/// <summary>
	/// Entries of the language picker. Lang shows them, enlarges and whitens the one under the lang
	/// cursor, and hides both once a language is chosen.
	/// </summary>
	public GameObject english;
	public Renderer englishrend;
	public GameObject espanol;
	public Renderer espanolrend;

	/// <summary>
	/// English and Spanish versions of the two main-menu entries and the title. Title and Menu only
	/// touch the set that matches Game.language, where 1 is English and 2 is Spanish.
	/// </summary>
	public GameObject start;
	public Renderer startrend;
	public GameObject empezar;
	public Renderer empezarrend;
	public GameObject options;
	public Renderer optionsrend;
	public GameObject opciones;
	public Renderer opcionesrend;
	public GameObject title;
	public GameObject titlespanish;
	public GameObject version;
	public GameObject credits;
	/// <summary>
	/// Highlight pair for the language and main-menu entries: the entry under the cursor gets white
	/// and scale 1, and the others get dark and scale 0.75.
	/// </summary>
	public Material white;
	public Material dark;
	/// <summary>
	/// Sound prefabs: toneA is spawned on cursor moves, value changes and backing out, and toneB on
	/// most confirms. Each is instantiated at this object's transform, and nothing here destroys
	/// it.
	/// </summary>
	public GameObject toneA;
	public GameObject toneB;
	/// <summary>
	/// Cursor on the language picker: 0 picks English and 1 picks Spanish. Select steps it and Lang
	/// wraps it. The next field is the main-menu cursor, where 0 opens the save picker and 1 opens
	/// options.
	/// </summary>
	int lang = 0;
	int menu = 0;
	/// <summary>
	/// False while the language picker is showing. Start sets it when Game.language is already
	/// nonzero, and backing out of the main menu clears it again.
	/// </summary>
	bool langselected = false;
	/// <summary>
	/// Edge latches that make a held direction move the cursor only one step. moved serves the
	/// InControl device and movedKey the legacy axes. Each is cleared only when its inputs read
	/// exactly zero.
	/// </summary>
	bool moved;
	bool movedKey;

	/// <summary>
	/// Loading screen pieces: load is the container, bar is the progress bar, and eng or spa is the
	/// caption shown for the current language.
	/// </summary>
	public GameObject load;
	public GameObject bar;

	public GameObject eng;
	public GameObject spa;

	/// <summary>
	/// Set when a slot is confirmed. From then on Update skips all menu logic and only drives the
	/// progress bar.
	/// </summary>
	bool loading;

	// Save Menu
	int save = 0;
	/// <summary>
	/// Cursor over the three save slots, 0 to 2, plus the flag that says the slot picker is open.
	/// </summary>
	bool saveselect = false;

	/// <summary>
	/// Options cursor. It is static, so its value is kept across scene loads. Entries 0 to 4 change
	/// music, sfx, shake, blur and blood, 5 opens credits, and 6 asks to quit.
	/// </summary>
	public static int option;
	/// <summary>
	/// creditselect is only set while optionselect is already true. Backing out clears creditselect
	/// first and leaves the options list open.
	/// </summary>
	bool optionselect = false;
	bool creditselect = false;
	public GameObject creditbox;
	public GameObject scroll;
	/// <summary>
	/// Credits scroll limits in the scroll object's local y, and the auto-scroll speed in units per
	/// second. Manual scrolling runs ten times faster.
	/// </summary>
	public float maxY;
	public float minY;
	public float scrollSpeed;

	/// <summary>
	/// Materials for the three slot frames; the frame under the save cursor gets the selected one.
	/// </summary>
	public Material selected;
	public Material notselected;

	public GameObject slot1;
	public GameObject empty1;
	public GameObject save1;
	public Renderer box1;
	/// <summary>
	/// True only when LoadSlots read slot A's file successfully, or until a delete clears it. It
	/// decides whether the slot shows its save or empty object and whether confirming it continues
	/// a game or starts a new one.
	/// </summary>
	bool file1 = false;
	public GameObject slot2;
	public GameObject empty2;
	public GameObject save2;
	public Renderer box2;
	bool file2 = false;
	public GameObject slot3;
	public GameObject empty3;
	public GameObject save3;
	public Renderer box3;
	bool file3 = false;

	public GameObject optionbox;

	//Game Data
	public int Aresource;
	/// <summary>
	/// These fields, together with Aresource above, are copied from slot A's SaveData by LoadSlots.
	/// They keep their inspector values when the file is missing or unreadable.
	/// </summary>
	public int Afood;
	public int Abones;
	public int Aherd;
	public float Atime;
	public bool Asurvivor;
	public bool Asheriff;
	public bool Afarmer;
	public bool Acounselor;
	public bool Adrunk;
	public bool Ahousewife;
	public bool Ajock;
	public bool Anurse;
	public bool Agirlscout;
	public bool Agravedigger;
	public bool Amountainman;
	public bool Agrimkey ;
	public bool Acave;
	public bool Acrypt;
	public bool Ahospital;
	public bool Agas1;
	public bool Agas2;
	public bool Agas3;
	public bool Agas4;
	public int Acar;

	/// <summary>
	/// Slot B's copy of the same SaveData fields, filled the same way from the Slot_B file.
	/// </summary>
	public int Bresource;
	public int Bfood;
	public int Bbones;
	public int Bherd;
	public float Btime;
	public bool Bsurvivor;
	public bool Bsheriff;
	public bool Bfarmer;
	public bool Bcounselor;
	public bool Bdrunk;
	public bool Bhousewife;
	public bool Bjock;
	public bool Bnurse;
	public bool Bgirlscout;
	public bool Bgravedigger;
	public bool Bmountainman;
	public bool Bgrimkey ;
	public bool Bcave;
	public bool Bcrypt;
	public bool Bhospital;
	public bool Bgas1;
	public bool Bgas2;
	public bool Bgas3;
	public bool Bgas4;
	public int Bcar;

	/// <summary>
	/// Slot C's copy of the same SaveData fields, filled the same way from the Slot_C file.
	/// </summary>
	public int Cresource;
	public int Cfood;
	public int Cbones;
	public int Cherd;
	public float Ctime;
	public bool Csurvivor;
	public bool Csheriff;
	public bool Cfarmer;
	public bool Ccounselor;
	public bool Cdrunk;
	public bool Chousewife;
	public bool Cjock;
	public bool Cnurse;
	public bool Cgirlscout;
	public bool Cgravedigger;
	public bool Cmountainman;
	public bool Cgrimkey ;
	public bool Ccave;
	public bool Ccrypt;
	public bool Chospital;
	public bool Cgas1;
	public bool Cgas2;
	public bool Cgas3;
	public bool Cgas4;
	public int Ccar;

	/// <summary>
	/// True while a confirmation popup is open. It blocks cursor moves and confirms, so only the
	/// matching yes button or back does anything. suresave holds the spawned popup so it can be
	/// destroyed later.
	/// </summary>
	bool sure = false;
	GameObject suresave;
	public GameObject quitsure;
	public GameObject areyousure;

	/// <summary>
	/// Prompt objects whose names Update sets to "PC", "PS4" or "XBOX" each frame to match
	/// Players.p1Control.
	/// </summary>
	public GameObject[] hudbuttons;
	public GameObject hud;
	public GameObject quitoption;

	/// <summary>
	/// Handle of the running scene load. It is null until a slot is confirmed and is read by Update
	/// once loading is set.
	/// </summary>
	private AsyncOperation async = null;

	/// <summary>
	/// StartCoroutine runs this up to its first yield straight away, so async is already assigned
	/// before the next Update reads async.progress.
	/// </summary>
	IEnumerator LoadALevel(int levelName) {
		async = SceneManager.LoadSceneAsync(levelName);
		yield return async;
	}

	/// <summary>
	/// Slots are read once here. A nonzero Game.language, for example on return to this scene,
	/// skips the language picker.
	/// </summary>
	void Start() {
		LoadSlots();
		if (Game.language != 0) {
			langselected = true;
		}
	}

	/// <summary>
	/// Player 1's control mode picks the name given to every HUD prompt object. Any value other
	/// than 0, 1 or 2 leaves the names as they were.
	/// </summary>
	void Update() {
		if (Players.p1Control == 0) {
			for (int i = 0; i < hudbuttons.Length; i++) {
				hudbuttons[i].transform.name = "PC";
			}
		}
		if (Players.p1Control == 1) {
			for (int i = 0; i < hudbuttons.Length; i++) {
				hudbuttons[i].transform.name = "PS4";
			}
		}
		if (Players.p1Control == 2) {
			for (int i = 0; i < hudbuttons.Length; i++) {
				hudbuttons[i].transform.name = "XBOX";
			}
		}
		// Order matters. Lang wraps lang before Select reads it. Menu wraps menu, save and option
		// only after Select has stepped them, so the highlight of a wrapped value shows on the
		// next frame.
		if (!loading) {

			Lang ();
			Select ();
			Title ();
			SaveMenu ();
			Options ();
			Credits ();
			Menu ();

		} else {
			// The bar's x scale follows load progress plus 0.1, so it already shows a sliver at
			// progress 0. For example, progress 0.5 gives a scale of 0.6.
			bar.transform.localScale = new Vector3 (async.progress+0.1f, bar.transform.localScale.y, bar.transform.localScale.z);
		}
	}

	/// <summary>
	/// Highlights the main-menu entry under the cursor in the chosen language's set and wraps the
	/// three cursors. It does nothing while the language picker is up.
	/// </summary>
	void Menu() {
		if (langselected) {
			if (Game.language == 1) {
				if (menu == 0) {
					start.transform.localScale = new Vector3 (1f, 1f, 1f);
					options.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
					startrend.material = white;
					optionsrend.material = dark;
				}

				if (menu == 1) {
					start.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
					options.transform.localScale = new Vector3 (1f, 1f, 1f);
					startrend.material = dark;
					optionsrend.material = white;
				}
			} else if (Game.language == 2) {
				if (menu == 0) {
					empezar.transform.localScale = new Vector3 (1f, 1f, 1f);
					opciones.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
					empezarrend.material = white;
					opcionesrend.material = dark;
				}

				if (menu == 1) {
					empezar.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
					opciones.transform.localScale = new Vector3 (1f, 1f, 1f);
					empezarrend.material = dark;
					opcionesrend.material = white;
				}
			}
			// Wrapping turns a step past either end into the other end. For example, menu 0 minus
			// one gives -1, which becomes 1. Save wraps between 0 and 2.
			if (menu < 0)
				menu = 1;
			if (menu > 1)
				menu = 0;

			if (save < 0)
				save = 2;
			if (save > 2)
				save = 0;
			// Off PS4 there are seven options, 0 to 6, and the quit entry is shown. On PS4 the
			// quit entry is hidden and the options wrap between 0 and 5, so option 6 and its quit
			// prompt can't be reached there.
			if (!Platform.PS4) {
				if (option < 0)
					option = 6;
				if (option > 6)
					option = 0;
				if (!quitoption.activeSelf) {
					quitoption.SetActive(true);
				}
			} else {
				if (quitoption.activeSelf) {
					quitoption.SetActive(false);
				}
				if (option < 0)
					option = 5;
				if (option > 5)
					option = 0;
			}
		}
	}
		
	/// <summary>
	/// The credits box is visible only while creditselect is set. Leaving credits hides the box and
	/// snaps the scroll back to minY, so each visit starts from the top.
	/// </summary>
	void Credits() {
		if (creditselect) {
			if (!creditbox.activeSelf) {
				creditbox.SetActive (true);
			}
			// Auto-scroll moves up by scrollSpeed times deltaTime until y reaches maxY. For
			// example, scrollSpeed 20 at 0.02 s per frame moves 0.4 units per frame. Manual
			// scrolling in Select is not checked against these limits.
			if (scroll.transform.localPosition.y < maxY) {
				scroll.transform.localPosition = new Vector3 (scroll.transform.localPosition.x, scroll.transform.localPosition.y + (scrollSpeed * Time.deltaTime), scroll.transform.localPosition.z);
			}
		} else {
			if (creditbox.activeSelf) {
				creditbox.SetActive (false);
			}
			scroll.transform.localPosition = new Vector3 (scroll.transform.localPosition.x, minY, scroll.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Shows the options panel only while optionselect is set.
	/// </summary>
	void Options() {
		if (optionselect) {
			if (!optionbox.activeSelf) {
				optionbox.SetActive (true);
			}
		} else {
			if (optionbox.activeSelf) {
				optionbox.SetActive (false);
			}
		}
	}

	/// <summary>
	/// While the slot picker is open, each slot shows its save object when its file flag is set and
	/// its empty object otherwise, and the cursor's frame gets the selected material. When the
	/// picker closes, all nine slot objects are hidden.
	/// </summary>
	void SaveMenu() {
		if (saveselect) {
			if (!slot1.activeSelf) {
				slot1.SetActive (true);
			}
			if (!slot2.activeSelf) {
				slot2.SetActive (true);
			}
			if (!slot3.activeSelf) {
				slot3.SetActive (true);
			}
			if (file1) {
				if (empty1.activeSelf) {
					empty1.SetActive (false);
				}
				if (!save1.activeSelf) {
					save1.SetActive (true);
				}
			} else {
				if (!empty1.activeSelf) {
					empty1.SetActive (true);
				}
				if (save1.activeSelf) {
					save1.SetActive (false);
				}
			}
			if (file2) {
				if (empty2.activeSelf) {
					empty2.SetActive (false);
				}
				if (!save2.activeSelf) {
					save2.SetActive (true);
				}
			} else {
				if (!empty2.activeSelf) {
					empty2.SetActive (true);
				}
				if (save2.activeSelf) {
					save2.SetActive (false);
				}
			}
			if (file3) {
				if (empty3.activeSelf) {
					empty3.SetActive (false);
				}
				if (!save3.activeSelf) {
					save3.SetActive (true);
				}
			} else {
				if (!empty3.activeSelf) {
					empty3.SetActive (true);
				}
				if (save3.activeSelf) {
					save3.SetActive (false);
				}
			}

			// Only save values 0, 1 and 2 change a frame. Menu wraps save after Select each frame,
			// so by the next frame it is back in range.
			if (save == 0) {
				box1.material = selected;
				box2.material = notselected;
				box3.material = notselected;
			}
			if (save == 1) {
				box1.material = notselected;
				box2.material = selected;
				box3.material = notselected;
			}
			if (save == 2) {
				box1.material = notselected;
				box2.material = notselected;
				box3.material = selected;
			}
		} else {
			// Every slot object is hidden here regardless of its file flag, so an open popup
			// parented under a slot is hidden with it.
			if (slot1.activeSelf) {
				slot1.SetActive (false);
			}
			if (empty1.activeSelf) {
				empty1.SetActive (false);
			}
			if (save1.activeSelf) {
				save1.SetActive (false);
			}
			if (slot2.activeSelf) {
				slot2.SetActive (false);
			}
			if (empty2.activeSelf) {
				empty2.SetActive (false);
			}
			if (save2.activeSelf) {
				save2.SetActive (false);
			}
			if (slot3.activeSelf) {
				slot3.SetActive (false);
			}
			if (empty3.activeSelf) {
				empty3.SetActive (false);
			}
			if (save3.activeSelf) {
				save3.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Shows the HUD, version, credits label and the chosen language's menu entries and title once
	/// a language is picked. Going back to the picker hides them.
	/// </summary>
	void Title() {
		if (langselected) {

			if (!hud.activeSelf) {
				hud.SetActive (true);
			}
			if (!version.activeSelf) {
				version.SetActive (true);
			}
			if (!credits.activeSelf) {
				credits.SetActive (true);
			}

			if (Game.language == 1) {
				if (!start.activeSelf) {
					start.SetActive (true);
				}	
				if (!options.activeSelf) {
					options.SetActive (true);
				}
				if (!title.activeSelf) {
					title.SetActive (true);
				}
			} else if (Game.language == 2) {
				if (!empezar.activeSelf) {
					empezar.SetActive (true);
				}	
				if (!opciones.activeSelf) {
					opciones.SetActive (true);
				}
				if (!titlespanish.activeSelf) {
					titlespanish.SetActive (true);
				}
			}

		} else {
			// Only the current language's entries are hidden. The other set is never activated by
			// Title, so it stays off.
			if (hud.activeSelf) {
				hud.SetActive (false);
			}
			if (version.activeSelf) {
				version.SetActive (false);
			}
			if (credits.activeSelf) {
				credits.SetActive (false);
			}

			if (Game.language == 1) {
				if (start.activeSelf) {
					start.SetActive (false);
				}	
				if (options.activeSelf) {
					options.SetActive (false);
				}
				if (title.activeSelf) {
					title.SetActive (false);
				}
			} else if (Game.language == 2) {
				if (empezar.activeSelf) {
					empezar.SetActive (false);
				}	
				if (opciones.activeSelf) {
					opciones.SetActive (false);
				}
				if (titlespanish.activeSelf) {
					titlespanish.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// While no language is picked, both entries are shown and the one under the cursor is enlarged
	/// and whitened. After a pick, both are hidden.
	/// </summary>
	void Lang() {
		if (!langselected) {
			if (!english.activeSelf) {
				english.SetActive (true);
			}
			if (!espanol.activeSelf) {
				espanol.SetActive (true);
			}
			if (lang == 0) {
				english.transform.localScale = new Vector3 (1f, 1f, 1f);
				espanol.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
				englishrend.material = white;
				espanolrend.material = dark;
			} else if (lang == 1) {
				english.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
				espanol.transform.localScale = new Vector3 (1f, 1f, 1f);
				englishrend.material = dark;
				espanolrend.material = white;
			}

			// The wrap runs at the start of the frame after Select stepped lang. For example, -1
			// becomes 1 before Select reads lang again, and the highlight follows one frame later.
			if (lang < 0)
				lang = 1;
			if (lang > 1)
				lang = 0;

		} else {
			if (english.activeSelf) {
				english.SetActive (false);
			}
			if (espanol.activeSelf) {
				espanol.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Handles input from two sources: the InControl active device, when there is one, and then the
	/// legacy Input axes and buttons, which are always read. Each source has its own latch. Confirm
	/// and back act on the innermost open mode: a popup, then the slot picker, then options, then
	/// credits, then the main menu, then the language picker.
	/// </summary>
	void Select() {
		var device = InputManager.ActiveDevice;
		if (device != null) {
			// Holding up or down in credits scrolls continuously without the latch. Up lowers y
			// and down raises it, at ten times the auto speed; for example, scrollSpeed 20 at 0.02
			// s per frame moves 4 units.
			if (device.LeftStickY > 0.5f || device.DPadUp.IsPressed) {
				if (creditselect) {
					scroll.transform.localPosition = new Vector3 (scroll.transform.localPosition.x, scroll.transform.localPosition.y - (scrollSpeed * 10f * Time.deltaTime), scroll.transform.localPosition.z);
				}
			} 
			if(device.LeftStickY < -0.5f || device.DPadDown.IsPressed) {
				if (creditselect) {
					scroll.transform.localPosition = new Vector3 (scroll.transform.localPosition.x, scroll.transform.localPosition.y + (scrollSpeed * 10f * Time.deltaTime), scroll.transform.localPosition.z);
				}
			}
			// One step up per push. Steps are blocked while a popup is open, and in credits only
			// the main-menu step is also skipped, because optionselect stays true there.
			if((device.LeftStickY > 0.5f && !moved && !sure) || (device.DPadUp.WasPressed && !moved && !sure)) {
				if (!langselected) {
					lang--;
					Instantiate(toneA, transform.position, transform.rotation);
				} else {
					if (saveselect) {
						save--;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (optionselect && !creditselect) {
						option--;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (!saveselect && !optionselect && !creditselect) {
						menu--;
						Instantiate(toneA, transform.position, transform.rotation);
					}
				}
				moved = true;
			}
			// In options, left lowers music or sfx, with neither going below 0, and flips shake,
			// blur or blood. Left and right do the same thing for the flags.
			if((device.LeftStickX < -0.5f && !moved && !sure) || (device.DPadLeft.WasPressed && !moved && !sure)) {
				if (optionselect) {
					if (option == 0 && SaveOptions.music >0) {
						SaveOptions.music--;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (option == 1 && SaveOptions.sfx >0) {
						SaveOptions.sfx--;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (option == 2) {
						SaveOptions.shake = !SaveOptions.shake;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (option == 3) {
						SaveOptions.blur = !SaveOptions.blur;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (option == 4) {
						SaveOptions.blood = !SaveOptions.blood;
						Instantiate(toneA, transform.position, transform.rotation);
					}
				}
				moved = true;
			}
			// The latch releases only when both stick axes read exactly zero and no D-pad
			// direction was pressed this frame. A stick resting slightly off centre keeps it set.
			if (device.LeftStickY == 0 && !sure && !device.DPadUp.WasPressed && !device.DPadDown.WasPressed && !device.DPadLeft.WasPressed && !device.DPadRight.WasPressed && device.LeftStickX == 0) {
				moved = false;
			}
			if((device.LeftStickY < -0.5f && !moved && !sure) || (device.DPadDown.WasPressed && !moved && !sure)) {
				if (!langselected) {
					lang++;
					Instantiate(toneA, transform.position, transform.rotation);
				} else {
					if (saveselect) {
						save++;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (optionselect && !creditselect) {
						option++;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (!saveselect && !optionselect && !creditselect) {
						menu++;
						Instantiate(toneA, transform.position, transform.rotation);
					}
				}
				moved = true;
			}
			// Right raises music or sfx by one up to 9. For example, music 9 stays at 9 with no
			// tone, while 8 becomes 9 and plays toneA.
			if((device.LeftStickX > 0.5f && !moved && !sure) || (device.DPadRight.WasPressed && !moved && !sure)) {
				if (optionselect) {
					if (option == 0 && SaveOptions.music <9) {
						SaveOptions.music++;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (option == 1 && SaveOptions.sfx <9) {
						SaveOptions.sfx++;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (option == 2) {
						SaveOptions.shake = !SaveOptions.shake;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (option == 3) {
						SaveOptions.blur = !SaveOptions.blur;
						Instantiate(toneA, transform.position, transform.rotation);
					}
					if (option == 4) {
						SaveOptions.blood = !SaveOptions.blood;
						Instantiate(toneA, transform.position, transform.rotation);
					}
				}
				moved = true;
			}
			// Quit needs the quit popup open, which is only spawned from option 6 with the options
			// list open.
			if (device.Action4.WasPressed && sure && !saveselect && optionselect && option == 6) {
				print ("Quit");
				Application.Quit ();
			}
			// Device confirm sets all four player control modes to 1, which Update then shows as
			// "PS4" prompts. Confirm does nothing while a popup is open.
			if ((device.Action1.WasPressed  && !sure)|| (device.Command.WasPressed  && !sure)) {
				Players.p1Control = 1;
				Players.p2Control = 1;
				Players.p3Control = 1;
				Players.p4Control = 1;
				if (!langselected) {
					if (lang == 0) {
						Game.language = 1;
					} else if (lang == 1) {
						Game.language = 2;
					}
					langselected = true;
					Instantiate(toneB, transform.position, transform.rotation);
				} else {
					if (saveselect) {
						Instantiate(toneB, transform.position, transform.rotation);
						// Confirming a slot starts the loading screen in the current language and
						// clears saveselect. From here on, Update stops running menu logic.
						if (save == 0) {
							loading = true;
							load.SetActive(true);
							if(Game.language == 1) {
								eng.SetActive(true);
							}
							else if(Game.language == 2) {
								spa.SetActive(true);
							}
							// An empty slot sets newGame and clears Cutscene.started before
							// loading build index 16. A filled slot sets Cutscene.started and
							// loads build index 2. Both paths set that slot's Game save flag.
							if (!file1) {
								Game.newGame = true;
								Cutscene.started = false;
								Game.saveA = true;
								saveselect = false;
								StartCoroutine(LoadALevel(16));
							} else {
								Cutscene.started = true;
								Game.saveA = true;
								saveselect = false;
								StartCoroutine(LoadALevel(2));
							}
						}
						if (save == 1) {
							loading = true;
							load.SetActive(true);
							if(Game.language == 1) {
								eng.SetActive(true);
							}
							else if(Game.language == 2) {
								spa.SetActive(true);
							}
							if (!file2) {
								Game.newGame = true;
								Cutscene.started = false;
								Game.saveB = true;
								saveselect = false;
								StartCoroutine(LoadALevel(16));
							} else {
								Cutscene.started = true;
								Game.saveB = true;
								saveselect = false;
								StartCoroutine(LoadALevel(2));
							}
						}
						if (save == 2) {
							loading = true;
							load.SetActive(true);
							if(Game.language == 1) {
								eng.SetActive(true);
							}
							else if(Game.language == 2) {
								spa.SetActive(true);
							}
							if (!file3) {
								Game.newGame = true;
								Cutscene.started = false;
								Game.saveC = true;
								saveselect = false;
								StartCoroutine(LoadALevel(16));
							} else {
								Cutscene.started = true;
								Game.saveC = true;
								saveselect = false;
								StartCoroutine(LoadALevel(2));
							}
						}
					}
					// Entries 0 and 1 do nothing on confirm; they change only with left and right.
					// Entries 2 to 4 flip their flag, 5 opens credits, and 6 opens the quit popup.
					if (optionselect) {
						Instantiate(toneB, transform.position, transform.rotation);
						if (option == 0) {							
						}
						if (option == 1) {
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
							creditselect = true;
						}
						// The quit popup is placed at slot 2's position under slot 2's parent, and
						// its name follows p1Control like the HUD prompts.
						if (option == 6 && !sure) {
							suresave = Instantiate(quitsure, slot2.transform.position, slot2.transform.rotation);
							suresave.transform.parent = slot2.transform.parent;
							if (Players.p1Control == 0) {
								suresave.transform.name = "PC";
							}
							if (Players.p1Control == 1) {
								suresave.transform.name = "PS4";
							}
							if (Players.p1Control == 2) {
								suresave.transform.name = "XBOX";
							}
							sure = true;
						}
					}
					// The mode flags are tested again here after the save and option branches ran.
					// Confirm on the main menu opens either the slot picker or options, depending
					// on menu.
					if (!saveselect && !optionselect && !creditselect) {
						if (menu == 0) {
							Instantiate(toneB, transform.position, transform.rotation);
							saveselect = true;
						}
						if (menu == 1) {
							Instantiate(toneB, transform.position, transform.rotation);
							optionselect = true;
						}
					}
				}
			}
			// Back closes only the innermost open mode. From credits it returns to the options
			// list, and from the main menu it returns to the language picker. Nothing happens, and
			// no tone plays, when the picker is already up.
			if(device.Action2.WasPressed) {
				if (sure) {
					if (suresave) {
						Destroy (suresave);
					}
					sure = false;
					Instantiate(toneA, transform.position, transform.rotation);
				}else if (saveselect) {
					saveselect = false;
					Instantiate(toneA, transform.position, transform.rotation);
				}else if (optionselect && !creditselect) {
					optionselect = false;
					Instantiate(toneA, transform.position, transform.rotation);
				}else if (creditselect) {
					creditselect = false;
					Instantiate(toneA, transform.position, transform.rotation);
				}else if (langselected && !optionselect && !creditselect) {
					langselected = false;
					Instantiate(toneA, transform.position, transform.rotation);
				}
			}
			// The delete popup opens only on a filled slot while no popup is open. It is parented
			// to that slot, so SaveMenu hides it along with the slot.
			if (device.Action3.WasPressed) {
				if (saveselect) {
					if (save == 0 && file1 && !sure) {
						Instantiate(toneA, transform.position, transform.rotation);
						suresave = Instantiate (areyousure, slot1.transform.position, slot1.transform.rotation);
						suresave.transform.parent = slot1.transform;
						if (Players.p1Control == 0) {
							suresave.transform.name = "PC";
						}
						if (Players.p1Control == 1) {
							suresave.transform.name = "PS4";
						}
						if (Players.p1Control == 2) {
							suresave.transform.name = "XBOX";
						}
						sure = true;
					}
					if (save == 1 && file2 && !sure) {
						Instantiate(toneA, transform.position, transform.rotation);
						suresave = Instantiate (areyousure, slot2.transform.position, slot2.transform.rotation);
						suresave.transform.parent = slot2.transform;
						if (Players.p1Control == 0) {
							suresave.transform.name = "PC";
						}
						if (Players.p1Control == 1) {
							suresave.transform.name = "PS4";
						}
						if (Players.p1Control == 2) {
							suresave.transform.name = "XBOX";
						}
						sure = true;
					}
					if (save == 2 && file3 && !sure) {
						Instantiate(toneA, transform.position, transform.rotation);
						suresave = Instantiate (areyousure, slot3.transform.position, slot3.transform.rotation);
						suresave.transform.parent = slot3.transform;
						if (Players.p1Control == 0) {
							suresave.transform.name = "PC";
						}
						if (Players.p1Control == 1) {
							suresave.transform.name = "PS4";
						}
						if (Players.p1Control == 2) {
							suresave.transform.name = "XBOX";
						}
						sure = true;
					}
				}
			}
			// With the delete popup open, this removes both of the slot's files, Slot_X and SaveX.
			// It clears the file flag so the slot shows empty and a later confirm starts a new
			// game, then closes the popup.
			if (device.Action4.WasPressed) {
				if (saveselect) {
					if (save == 0 && file1 && sure) {
						Instantiate(toneA, transform.position, transform.rotation);
						File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_Slot_A.sav");
						File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_SaveA.sav");
						file1 = false;
						if (suresave) {
							Destroy (suresave);
						}
						sure = false;
						Instantiate(toneB, transform.position, transform.rotation);
					}
					if (save == 1 && file2 && sure) {
						Instantiate(toneA, transform.position, transform.rotation);
						File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_Slot_B.sav");
						File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_SaveB.sav");
						file2 = false;
						if (suresave) {
							Destroy (suresave);
						}
						sure = false;
					}
					if (save == 2 && file3 && sure) {
						Instantiate(toneA, transform.position, transform.rotation);
						File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_Slot_C.sav");
						File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_SaveC.sav");
						file3 = false;
						if (suresave) {
							Destroy (suresave);
						}
						sure = false;
					}
				}
			}
		}
		// Legacy vertical axis scrolls credits the same way as the device: positive moves the
		// scroll down and negative moves it up.
		if (Input.GetAxis ("P1_Vertical") > 0 && creditselect) {
			scroll.transform.localPosition = new Vector3 (scroll.transform.localPosition.x, scroll.transform.localPosition.y - (scrollSpeed * 10f * Time.deltaTime), scroll.transform.localPosition.z);
		} 
		if(Input.GetAxis ("P1_Vertical") < 0 && creditselect) {
			scroll.transform.localPosition = new Vector3 (scroll.transform.localPosition.x, scroll.transform.localPosition.y + (scrollSpeed * 10f * Time.deltaTime), scroll.transform.localPosition.z);
		}
		// Legacy steps mirror the device steps but use movedKey. For example, a keyboard and a pad
		// pushed together on the same frame can step the cursor twice.
		if(Input.GetAxis ("P1_Vertical") > 0 && !movedKey && !sure) {
			if (!langselected) {
				lang--;
				Instantiate(toneA, transform.position, transform.rotation);
			} else {
				if (saveselect) {
					save--;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (optionselect && !creditselect) {
					option--;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (!saveselect && !optionselect && !creditselect) {
					menu--;
					Instantiate(toneA, transform.position, transform.rotation);
				}
			}
			movedKey = true;
		}
		// Right on the legacy axis changes option values exactly as device right does, with music
		// and sfx kept within 0 to 9.
		if(Input.GetAxis ("P1_Horizontal") > 0 && !movedKey && !sure) {
			if (optionselect) {
				if (option == 0 && SaveOptions.music <9) {
					SaveOptions.music++;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (option == 1 && SaveOptions.sfx <9) {
					SaveOptions.sfx++;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (option == 2) {
					SaveOptions.shake = !SaveOptions.shake;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (option == 3) {
					SaveOptions.blur = !SaveOptions.blur;
					Instantiate(toneA, transform.position, transform.rotation);
				}					
				if (option == 4) {
					SaveOptions.blood = !SaveOptions.blood;
					Instantiate(toneA, transform.position, transform.rotation);
				}
			}
			movedKey = true;
		}
		if(Input.GetAxis ("P1_Horizontal") < 0 && !movedKey && !sure) {
			if (optionselect) {
				if (option == 0 && SaveOptions.music >0) {
					SaveOptions.music--;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (option == 1 && SaveOptions.sfx >0) {
					SaveOptions.sfx--;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (option == 2) {
					SaveOptions.shake = !SaveOptions.shake;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (option == 3) {
					SaveOptions.blur = !SaveOptions.blur;
					Instantiate(toneA, transform.position, transform.rotation);
				}					
				if (option == 4) {
					SaveOptions.blood = !SaveOptions.blood;
					Instantiate(toneA, transform.position, transform.rotation);
				}
			}
			movedKey = true;
		}
		// movedKey releases only when both legacy axes read exactly 0.
		if (Input.GetAxis ("P1_Vertical") == 0 && Input.GetAxis ("P1_Horizontal") == 0) {
			movedKey = false;
		}
		if(Input.GetAxis ("P1_Vertical") < 0  && !movedKey && !sure) {
			if (!langselected) {
				lang++;
				Instantiate(toneA, transform.position, transform.rotation);
			} else {
				if (saveselect) {
					save++;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (optionselect && !creditselect) {
					option++;
					Instantiate(toneA, transform.position, transform.rotation);
				}
				if (!saveselect && !optionselect && !creditselect) {
					menu++;
					Instantiate(toneA, transform.position, transform.rotation);
				}
			}
			movedKey = true;
		}
		// Legacy Square opens the same delete popup as device Action3, under the same filled-slot
		// and no-popup conditions.
		if (Input.GetButtonDown("P1_Square") && saveselect) {
			if (save == 0 && file1 && !sure) {
				Instantiate(toneA, transform.position, transform.rotation);
				suresave = Instantiate (areyousure, slot1.transform.position, slot1.transform.rotation);
				suresave.transform.parent = slot1.transform;
				if (Players.p1Control == 0) {
					suresave.transform.name = "PC";
				}
				if (Players.p1Control == 1) {
					suresave.transform.name = "PS4";
				}
				if (Players.p1Control == 2) {
					suresave.transform.name = "XBOX";
				}
				sure = true;
			}
			if (save == 1 && file2 && !sure) {
				Instantiate(toneA, transform.position, transform.rotation);
				suresave = Instantiate (areyousure, slot2.transform.position, slot2.transform.rotation);
				suresave.transform.parent = slot2.transform;
				if (Players.p1Control == 0) {
					suresave.transform.name = "PC";
				}
				if (Players.p1Control == 1) {
					suresave.transform.name = "PS4";
				}
				if (Players.p1Control == 2) {
					suresave.transform.name = "XBOX";
				}
				sure = true;
			}
			if (save == 2 && file3 && !sure) {
				Instantiate(toneA, transform.position, transform.rotation);
				suresave = Instantiate (areyousure, slot3.transform.position, slot3.transform.rotation);
				suresave.transform.parent = slot3.transform;
				if (Players.p1Control == 0) {
					suresave.transform.name = "PC";
				}
				if (Players.p1Control == 1) {
					suresave.transform.name = "PS4";
				}
				if (Players.p1Control == 2) {
					suresave.transform.name = "XBOX";
				}
				sure = true;
			}
		}
		// Legacy Triangle acts as yes for both popups: quit from options, or deleting the selected
		// slot's files.
		if (Input.GetButtonDown("P1_Triangle")) {
			if (sure && !saveselect && optionselect && option == 6) {
				print ("Quit");
				Application.Quit ();
			}
			if (saveselect) {
				if (save == 0 && file1 && sure) {
					Instantiate(toneA, transform.position, transform.rotation);
					File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_Slot_A.sav");
					File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_SaveA.sav");
					file1 = false;
					if (suresave) {
						Destroy (suresave);
					}
					sure = false;
				}
				if (save == 1 && file2 && sure) {
					Instantiate(toneA, transform.position, transform.rotation);
					File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_Slot_B.sav");
					File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_SaveB.sav");
					file2 = false;
					if (suresave) {
						Destroy (suresave);
					}
					sure = false;
				}
				if (save == 2 && file3 && sure) {
					Instantiate(toneA, transform.position, transform.rotation);
					File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_Slot_C.sav");
					File.Delete(Application.persistentDataPath + "/Saved Games/DBMB_SaveC.sav");
					file3 = false;
					if (suresave) {
						Destroy (suresave);
					}
					sure = false;
				}
			}
		}
		// && binds tighter than ||, so each of the three buttons is blocked separately while a
		// popup is open.
		if (Input.GetButtonDown("P1_Start") && !sure|| Input.GetButtonDown("P1_X") && !sure || Input.GetButtonDown("P1_Action") && !sure) {
			// Off PS4, a legacy confirm switches player 1 to mode 0, which Update shows as "PC"
			// prompts. On PS4 the control modes are left as they were.
			if (!Platform.PS4) {
				Players.p1Control = 0;
				Players.p2Control = 1;
				Players.p3Control = 1;
				Players.p4Control = 1;
			}
			Instantiate(toneB, transform.position, transform.rotation);
			if (!langselected) {
				if (lang == 0) {
					Game.language = 1;
				} else if (lang == 1) {
					Game.language = 2;
				}
				langselected = true;
			} else {
				if (saveselect) {
					if (save == 0) {
						loading = true;
						load.SetActive(true);
						if(Game.language == 1) {
							eng.SetActive(true);
						}
						else if(Game.language == 2) {
							spa.SetActive(true);
						}
						if (!file1) {
							Game.newGame = true;
							Cutscene.started = false;
							Game.saveA = true;
							saveselect = false;
							StartCoroutine(LoadALevel(16));
						} else {
							Cutscene.started = true;
							Game.saveA = true;
							saveselect = false;
							StartCoroutine(LoadALevel(2));
						}
					}
					if (save == 1) {
						loading = true;
						load.SetActive(true);
						if(Game.language == 1) {
							eng.SetActive(true);
						}
						else if(Game.language == 2) {
							spa.SetActive(true);
						}
						if (!file2) {
							Game.newGame = true;
							Cutscene.started = false;
							Game.saveB = true;
							saveselect = false;
							StartCoroutine(LoadALevel(16));
						} else {
							Cutscene.started = true;
							Game.saveB = true;
							saveselect = false;
							StartCoroutine(LoadALevel(2));
						}
					}
					if (save == 2) {
						loading = true;
						load.SetActive(true);
						if(Game.language == 1) {
							eng.SetActive(true);
						}
						else if(Game.language == 2) {
							spa.SetActive(true);
						}
						if (!file3) {
							Game.newGame = true;
							Cutscene.started = false;
							Game.saveC = true;
							saveselect = false;
							StartCoroutine(LoadALevel(16));
						} else {
							Cutscene.started = true;
							Game.saveC = true;
							saveselect = false;
							StartCoroutine(LoadALevel(2));
						}
					}
				}
				if (optionselect) {
					if (option == 0) {							
					}
					if (option == 1) {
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
						creditselect = true;
					}
					if (option == 6 && !sure) {
						suresave = Instantiate(quitsure, slot2.transform.position, slot2.transform.rotation);
						suresave.transform.parent = slot2.transform.parent;
						if (Players.p1Control == 0) {
							suresave.transform.name = "PC";
						}
						if (Players.p1Control == 1) {
							suresave.transform.name = "PS4";
						}
						if (Players.p1Control == 2) {
							suresave.transform.name = "XBOX";
						}
						sure = true;
					}
				}
				// Unlike the device path, this main-menu confirm plays no extra tone. The one
				// toneB above already played for every legacy confirm.
				if (!saveselect && !optionselect && !creditselect) {
					if (menu == 0) {
						saveselect = true;
					}
					if (menu == 1) {
						optionselect = true;
					}
				}
			}
		}
		// toneA plays on every legacy back press, even when no mode is open to close.
		if(Input.GetButtonDown("P1_Circle") || Input.GetButtonDown("Cancel")) {
			Instantiate(toneA, transform.position, transform.rotation);
			if (sure) {
				if (suresave) {
					Destroy (suresave);
				}
				sure = false;
			}else if (saveselect) {
				saveselect = false;
			}else if (optionselect && !creditselect) {
				optionselect = false;
			}else if (creditselect) {
				creditselect = false;
			}else if (langselected && !optionselect && !creditselect) {
				langselected = false;
			}
		}
	}

	/// <summary>
	/// A slot counts as saved only if its Slot file exists and deserializes. Otherwise its flag
	/// stays false and its fields keep their current values. Only the Slot_A, Slot_B and Slot_C
	/// files are read here.
	/// </summary>
	void LoadSlots() {
		if (File.Exists(Application.persistentDataPath + "/Saved Games/DBMB_Slot_A.sav")) {
			SaveData data = ReadSlot (Application.persistentDataPath + "/Saved Games/DBMB_Slot_A.sav");
			if (data != null) {
			file1 = true;
			Aresource = data.resource;
			Afood = data.food;
			Abones = data.bones;
			Atime = data.time;
			Aherd = data.herd;
			Asurvivor = data.survivor;
			Asheriff = data.sheriff;
			Afarmer = data.farmer;
			Acounselor = data.counselor;
			Adrunk = data.drunk;
			Ahousewife = data.housewife;
			Ajock = data.jock;
			Anurse = data.nurse;
			Agirlscout = data.girlscout;
			Agravedigger = data.gravedigger;
			Amountainman = data.mountainman;
			Agrimkey = data.grimkey;
			Acave = data.cave;
			Acrypt = data.crypt;
			Ahospital = data.hospital;
			Agas1 = data.gas1;
			Agas2 = data.gas2;
			Agas3 = data.gas3;
			Agas4 = data.gas4;
			Acar = data.car;
			}
		}
		if (File.Exists(Application.persistentDataPath + "/Saved Games/DBMB_Slot_B.sav")) {
			SaveData data = ReadSlot (Application.persistentDataPath + "/Saved Games/DBMB_Slot_B.sav");
			if (data != null) {
			file2 = true;
			Bresource = data.resource;
			Bfood = data.food;
			Bbones = data.bones;
			Btime = data.time;
			Bherd = data.herd;
			Bsurvivor = data.survivor;
			Bsheriff = data.sheriff;
			Bfarmer = data.farmer;
			Bcounselor = data.counselor;
			Bdrunk = data.drunk;
			Bhousewife = data.housewife;
			Bjock = data.jock;
			Bnurse = data.nurse;
			Bgirlscout = data.girlscout;
			Bgravedigger = data.gravedigger;
			Bmountainman = data.mountainman;
			Bgrimkey = data.grimkey;
			Bcave = data.cave;
			Bcrypt = data.crypt;
			Bhospital = data.hospital;
			Bgas1 = data.gas1;
			Bgas2 = data.gas2;
			Bgas3 = data.gas3;
			Bgas4 = data.gas4;
			Bcar = data.car;
			}
		}
		if (File.Exists(Application.persistentDataPath + "/Saved Games/DBMB_Slot_C.sav")) {
			SaveData data = ReadSlot (Application.persistentDataPath + "/Saved Games/DBMB_Slot_C.sav");
			if (data != null) {
			file3 = true;
			Cresource = data.resource;
			Cfood = data.food;
			Cbones = data.bones;
			Ctime = data.time;
			Cherd = data.herd;
			Csurvivor = data.survivor;
			Csheriff = data.sheriff;
			Cfarmer = data.farmer;
			Ccounselor = data.counselor;
			Cdrunk = data.drunk;
			Chousewife = data.housewife;
			Cjock = data.jock;
			Cnurse = data.nurse;
			Cgirlscout = data.girlscout;
			Cgravedigger = data.gravedigger;
			Cmountainman = data.mountainman;
			Cgrimkey = data.grimkey;
			Ccave = data.cave;
			Ccrypt = data.crypt;
			Chospital = data.hospital;
			Cgas1 = data.gas1;
			Cgas2 = data.gas2;
			Cgas3 = data.gas3;
			Cgas4 = data.gas4;
			Ccar = data.car;
			}
		}
	}

	// A slot file that can't be read counts as no save.
	SaveData ReadSlot(string path) {
		BinaryFormatter bf = new BinaryFormatter();
		// The file is opened before the try, so a failure to open it is not caught or logged here
		// and propagates to LoadSlots. The finally block closes the stream on both the success and
		// the error path.
		FileStream file = File.Open (path, FileMode.Open);
		try {
			return (SaveData)bf.Deserialize (file);
		} catch (System.Exception e) {
			Debug.LogWarning (e);
			return null;
		} finally {
			file.Close ();
		}
	}
}
