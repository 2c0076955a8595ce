using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the title screen. Before Start, the title fades in slowly. After Start, the title fades
/// out, the mode entries fade in, and the vertical axis moves a highlight. Start or Action loads
/// the scene for the highlighted entry.
/// </summary>
public class TitleScreen : MonoBehaviour {

	Image image;
	float alpha;
	float menuAlpha;
	public Image title;
	public Image start;
	public Image single;
	public Sprite singleHLT;
	public Sprite singleDES;
	public Image split;
	public Sprite splitHLT;
	public Sprite splitDES;
	public Image mult;
	public Sprite multHLT;
	public Sprite multDES;
	bool started;
	public GameObject startGO;
	public GameObject loading;
	public AudioClip toneA;
	public AudioClip toneB;
	AudioSource sound;
	int menu;
	bool moved;
	
	// Use this for initialization
	void Start () {
		sound = GetComponent<AudioSource>();
		image = GetComponent<Image>();
		alpha = 0;
		menuAlpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Menu runs before this frame's input, so a new menu value is only wrapped and drawn on
		// the next frame.
		Menu();

		if(started) {
			if(Input.GetAxis("P1_Vertical") > 0 && moved == false) {		
				menu--;
				moved = true;

				sound.clip = toneB;
				sound.Play();
			}
			
			// Any exact zero on the axis re-arms movement, so one push moves a single entry.
			if(Input.GetAxis("P1_Vertical") == 0) {
				moved = false;
			}
			
			if(Input.GetAxis("P1_Vertical") < 0 && moved == false) {	
				menu++;
				moved = true;

				sound.clip = toneB;
				sound.Play();
			}
			
			if(Input.GetButtonDown("Start") || Input.GetButtonDown("P1_Action")) {
				alpha = 0;
				menuAlpha = 0;

				sound.clip = toneA;
				sound.Play();
				
				// Entries 0, 1 and 2 map to scenes 2, 3 and 4.
				if(menu == 0) {
					loading.SetActive(true);
					SceneManager.LoadScene(2);
				} else if(menu == 1) {
					loading.SetActive(true);
					SceneManager.LoadScene(3);
				} else if(menu == 2) {
					loading.SetActive(true);
					SceneManager.LoadScene(4);
				}
			}
			
			alpha -= 0.5f * Time.deltaTime;
			menuAlpha += 0.5f * Time.deltaTime;
			startGO.SetActive(false);
		} else {
			startGO.SetActive(true);

			if(Input.GetButtonDown("Start")) {
				started = true;

				sound.clip = toneA;
				sound.Play();
			}
			
			// The title is drawn at triple this alpha, so it reaches full opacity after about 6.7
			// s.
			alpha += 0.05f * Time.deltaTime;
			title.color = new Color(1, 1, 1, alpha * 3);
		}
		
		// Once alpha falls below 0.03, the title keeps its last colour.
		if(alpha >= 0.03f && started) {
			title.color = new Color(1, 1, 1, alpha * 3);
		}
		
		if(TheHerd.started) {
			// The background image is only recoloured after TheHerd.started is set elsewhere.
			image.color = new Color(0, 0, 0, alpha);
		}

		// The multipliers stagger the fade-in as menuAlpha rises at 0.5 per second. The first
		// entry is full after about 0.67 s, the second after 1 s and the third after 2 s.
		single.color = new Color(1, 1, 1, menuAlpha * 3);
		split.color = new Color(1, 1, 1, menuAlpha * 2);
		mult.color = new Color(1, 1, 1, menuAlpha);
	}
	
	/// <summary>
	/// Only entries 0 and 1 are ever highlighted. Values above 1 wrap to 0 and values below 0 wrap
	/// to 1.
	/// </summary>
	void Menu() {
		if(menu == 0) {
			single.sprite = singleHLT;
			split.sprite = splitDES;
			mult.sprite = multDES;
		}
		
		if(menu == 1) {
			single.sprite = singleDES;
			split.sprite = splitHLT;
			mult.sprite = multDES;
		}
		
		if(menu > 1) {
			menu = 0;
		} 
		
		if(menu < 0) {
			menu = 1;
		}
	}
}
