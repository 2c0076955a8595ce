/*
 * Plays its sound once on start with the trigger sphere enabled. It sends this transform to the
 * ZombieController of each Zombie-tagged object that enters. The object is destroyed coolDown
 * seconds after playback ends.
 */
using UnityEngine;

public class SoundAttract : MonoBehaviour {

    private SphereCollider colider;
    private AudioSource sound;
    private GameObject z;
    public float coolDown;


	// Use this for initialization
	void Start () {
        colider = GetComponent<SphereCollider>();
        sound = GetComponent<AudioSource>();
        sound.Play();
        colider.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
        // isPlaying turns false once the clip has finished, which starts the delayed Destroy.
        if (!sound.isPlaying)
        {
            Destroy(this.gameObject, coolDown);
        }

    }

    void OnTriggerEnter(Collider zom)
    {
        if (zom.CompareTag("Zombie"))
        {
            z = zom.gameObject;
            z.GetComponent<ZombieController>().SetSoundTarget( this.transform );
        }
    }
}
