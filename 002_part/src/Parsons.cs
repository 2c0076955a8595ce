/*
 * Same logo splash as Soldera, without the flame. Alpha rises at 0.5 per second to 1, and start, X
 * or action presses are accepted only after that. lit then starts the two-second fade out that
 * ends in loading scene level. LightIt plays the sound at 0.5 s and sets lit at 5.5 s if no one
 * has pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InControl;

public class Parsons : MonoBehaviour {

	private Image logo;
	private float alphaFade = 0;
	private bool faded = false;
	private bool lit = false;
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
			// Alpha can step slightly below 0 on the last frame, so the test is <= rather than ==.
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
        yield return new WaitForSeconds(5f);
        lit = true;
    }	
}
