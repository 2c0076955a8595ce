/*
 * Sets an AudioSource's volume from the saved music or sfx level, chosen by the sfx flag, and
 * destroys sfx sources whose level is 0. In scenes with build index below 2 it keeps the volume
 * current and pauses music while PauseScreen.paused is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundVolume : MonoBehaviour {

	AudioSource aud;

	public bool sfx;

	bool stopped;

	void Awake () {
		aud = GetComponent<AudioSource>();
		if(sfx == false){
			aud.volume = SaveOptions.music/10;
		}else{
			aud.volume = SaveOptions.sfx/10;
			if(SaveOptions.sfx == 0){
				aud.Stop();
				Destroy(gameObject);
			}
		}
	}

	void Update () {
		if(SceneManager.GetActiveScene().buildIndex < 2){
			if(sfx == false){
				aud.volume = SaveOptions.music/10;
				if(PauseScreen.paused == true){
					aud.Pause();
					stopped = true;
				}else{
					if(stopped == true){
						aud.UnPause();
						stopped = false;
					}
				}
			}else{
				aud.volume = SaveOptions.sfx/10;
			}
		}
	}
}
