/*
 * Keeps one music player alive across scene loads. A copy created by a later scene destroys
 * itself. The surviving player plays the theme clip in build scene 1, fades out in scene 2, and
 * removes itself in scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Audio : MonoBehaviour
{
	public AudioClip theme;
	public AudioClip bg;

	private AudioSource sound;

	private static Audio instance = null;
	public static Audio Instance { get { return instance; } }

    void Awake()
    {
        sound = GetComponent<AudioSource>();
        if (!sound.enabled)
        {
            sound.enabled = true;
        }

		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		
		DontDestroyOnLoad(this.gameObject);
	}

	void Update ()
	{
		if (SceneManager.GetActiveScene().buildIndex == 0)
		{
			instance = null;
			sound.Stop();
			Destroy(gameObject);
		}

		if (!sound.enabled)
        {
            sound.enabled = true;
        }
		
		if (SceneManager.GetActiveScene().buildIndex == 1 && sound.clip != theme)
		{
			sound.clip = theme;
			sound.Play();
		}
		
		if (SceneManager.GetActiveScene().buildIndex == 2 && sound.volume > 0)
		{
			// At 0.25 per second, a full volume of 1 reaches 0 in four seconds.
			sound.volume -= 0.25f * Time.deltaTime;
		}
	}
}
