/*
 * Logo splash that fades the image in over two seconds, at 0.5 alpha per second. It then waits for
 * a start, X or action press, or for LightIt's timer, before fading out over two seconds and
 * loading the scene numbered level. LightIt plays the sound at 0.5 s, hides flame 0.545 s later
 * and forces the exit about 6 s in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InControl;

public class Soldera : MonoBehaviour {

	private Image logo;
	private float alphaFade = 0;
	private bool faded = false;
	private bool lit = false;
	public Image flame;
	private float fadeSpeed = .5f;
	private AudioSource aud;
	public int level = 1;

	// Use this for initialization
	void Awake () {
		alphaFade = 0;
		faded = false;
		lit = false;
		aud = GetComponent<AudioSource>();
		logo = GetComponent<Image>();
		StartCoroutine("LightIt");
	}
	
	// Update is called once per frame
	void Update () {
		// Presses are ignored until alpha reaches 1, but LightIt can set lit at any time.
		if(!this.faded) {
			FadeIn();
			if(this.alphaFade >= 1) {
				this.faded = true;
			}
		}
		else {
			if(Input.GetButtonDown("P1_Start") || Input.GetButtonDown("P1_X") || Input.GetButtonDown("P1_Action")){
				lit = true;
			}
			var device = InputManager.ActiveDevice;
			if(device != null) {
				if(device.Action1.WasPressed || device.Command.WasPressed){
					lit = true;
				}
			}
		}
		if(lit) {
			FadeOut();
			if(alphaFade <= 0) {
				SceneManager.LoadScene(level);
			}
		}

		logo.color = new Color(1,1,1,alphaFade);
	}

	void FadeIn() {
		if(this.alphaFade < 1) {
			this.alphaFade += fadeSpeed * Time.deltaTime;
		}
	}

	void FadeOut() {
		if(this.alphaFade > 0) {
			this.alphaFade -= fadeSpeed * Time.deltaTime;
		}
	}
	
    IEnumerator LightIt() {
        yield return new WaitForSeconds(.5f);
        aud.Play();
        yield return new WaitForSeconds(.545f);
        flame.enabled = false;
        yield return new WaitForSeconds(5f);
        lit = true;
    }	
}
