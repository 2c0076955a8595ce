/*
 * Plays a sound and opens a trigger sphere for cooldown seconds when the input button is pressed
 * or Ring is called. Zombies entering meanwhile are sent StopF and get seesPlayer set. resetAudio
 * then stops the sound, sends stopFollow to the last zombie recorded and closes the sphere.
 */
using UnityEngine;
using System.Collections;

public class AttractZombie : MonoBehaviour
{

    private SphereCollider colider;
    private AudioSource soundSource;
    /// <summary>
    /// Only the most recent zombie to enter is kept, so earlier ones get no stopFollow.
    /// </summary>
    private GameObject z;
    public float cooldown;
    private bool playing;
    private int currentZom;
    private bool sound;
    public string button;
    private float timer;

    // Use this for initialization
    void Start()
    {
        colider = GetComponent<SphereCollider>();
        soundSource = GetComponent<AudioSource>();
    }

    void Ring()
    {
        // playing blocks a second start until resetAudio clears it, so the cooldown cannot be
        // restarted early.
        if (!playing)
        {
            soundSource.Play();
            colider.enabled = true;
            playing = true;
            StartCoroutine("resetAudio");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown(button) && !playing)
        {
            soundSource.Play();
            colider.enabled = true;
            playing = true;
            StartCoroutine("resetAudio");
        }
    }

    void OnTriggerEnter(Collider zom)
    {
        if (zom.CompareTag("Zombie"))
        {
            z = zom.gameObject;
            z.SendMessage("StopF", this.gameObject);

            Zombie zFollow = zom.GetComponent<Zombie>();

            zFollow.seesPlayer = true;
        }
    }

    IEnumerator resetAudio()
    {
        yield return new WaitForSeconds(cooldown);
        playing = false;
        soundSource.Stop();
        if (z != null)
        {
            z.SendMessage("stopFollow", this.gameObject);
        }
        colider.enabled = false;
        z = null;
    }
}
