/*
 * Runs single-player character selection across three characters. Navigate cycles choice with the
 * horizontal axis. Action or Start then commits it to Choose.choice and sets the static selected
 * flag, which Selector reads. A further Start sets TheHerd.started, which swaps cameras, hides the
 * grid and fades the overlay. Cancel either backs out of a selection or returns to scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SinglePlayer : MonoBehaviour {

	public static int choice;
	int prev, next;
	bool moved;
	public Image bg;
	public Image title;
	public Image pressStart;
	public GameObject grid;
	public Image chosenChar;
	public GameObject SceneCam;
	public GameObject CharacterCam;
	public Sprite [] characters;
	float alpha;
	public static bool selected;
	float readyAlpha;
	bool ready;
	public GameObject loading;
	AudioSource sound;
	public AudioClip toneA;
	public AudioClip toneB;
	
	// Use this for initialization
	void Start () {
		sound = GetComponent<AudioSource>();
		alpha = bg.color.a;
		readyAlpha = 0;
		// The statics persist across scene loads, so they are reset here.
		choice = 0;
		selected = false;
	}
	
	// Update is called once per frame
	void Update () {
		//backout
		if(Input.GetButtonDown("Cancel")) {
			if(selected == false) {
				loading.SetActive(true);
				
				sound.clip = toneB;
				sound.Play();
				
				SceneManager.LoadScene(1);
			} else {
				Choose.choice = 0;
				selected = false;

				sound.clip = toneB;
				sound.Play();
			}
		}
		
		//character select
		if(selected == false) {
			Navigate();
		} else {
			// On the frame a character is first confirmed, selected is still false at this point.
			// A second Start press is therefore needed to begin.
			if(Input.GetButtonDown("Start")) {
				sound.clip = toneB;
				sound.Play();
				
				TheHerd.started = true;
			}
			
			// While waiting, readyAlpha climbs at 0.5 per second, taking 2 s to reach 1. It then
			// hovers around 1, dipping and climbing again. After the start it only falls.
			if(readyAlpha < 1 && TheHerd.started == false) {
				readyAlpha += 0.5f * Time.deltaTime;
			} else {
				readyAlpha -= 0.5f * Time.deltaTime;
			}
		}
		
		//character choose
		if(( Input.GetButtonDown("P1_Action") && !selected ) || ( Input.GetButtonDown("Start") && !selected )) {
			Choose.choice = choice;
			selected = true;

			sound.clip = toneB;
			sound.Play();
		}
		
		//begin level
		if(TheHerd.started) {
			SceneCam.SetActive(false);
			CharacterCam.SetActive(true);

			if(alpha > 0) {
				// Starting from an alpha of 1, the background, portrait and title are gone after 2
				// s.
				alpha -= 0.5f * Time.deltaTime;
			}

			grid.SetActive(false);
		} else {
			SceneCam.SetActive(true);
			CharacterCam.SetActive(false);

			grid.SetActive(true);
		}

		bg.color = new Color(0, 0, 0, alpha);
		chosenChar.color = new Color(1, 1, 1, alpha);
		title.color = new Color(1, 1, 1, alpha);
		pressStart.color = new Color(1, 1, 1, readyAlpha);
	}

	/// <summary>
	/// The three ifs form a ring with wraparound. For example, choice 2 pressed right goes to next,
	/// which is 0.
	/// </summary>
	void Navigate() {
		if(choice == 0) {
			prev = 2;
			next = 1;
			chosenChar.sprite = characters[0];
		} if(choice == 1) {
			prev = 0;
			next = 2;
			chosenChar.sprite = characters[1];
		} if(choice == 2) {
			prev = 1;
			next = 0;
			chosenChar.sprite = characters[2];
		}

		if(Input.GetAxis("P1_Horizontal") < 0 && moved == false) {	
			choice = prev;
			moved = true;
			
			sound.clip = toneA;
			sound.Play();
		}
		
		// The stick must return to exactly 0 before another move registers, so holding it steps
		// only once.
		if(Input.GetAxis("P1_Horizontal") == 0 && moved == true) {
			moved = false;
		}
		
		if(Input.GetAxis("P1_Horizontal") > 0 && moved == false) {		
			choice = next;
			moved = true;
			
			sound.clip = toneA;
			sound.Play();
		}
	}
}
