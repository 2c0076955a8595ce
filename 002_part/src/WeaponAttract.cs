/*
 * Turns its object into a short-lived lure. The trigger sphere is on from Start, and any
 * Zombie-tagged object with a ZombieController that enters gets this transform as its sound
 * target.
 */
using UnityEngine;
using System.Collections;

public class WeaponAttract : MonoBehaviour {

	private SphereCollider colider;
	private GameObject z;
	private int currentZom;
	public bool stay;
	private bool wait;
	public float coolDown;

	// Use this for initialization
	void Start () {
		colider = GetComponent<SphereCollider> ();
        colider.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
        // With stay set, Cool starts only once because wait blocks repeats, and it destroys the
        // object after coolDown seconds. With stay unset, the sphere stays on and nothing here
        // removes the object.
        if (stay && !wait)
        {
		    StartCoroutine("Cool");
		    wait = true;
	    }
	}

	IEnumerator Cool(){
        colider.enabled = true;
        yield return new WaitForSeconds (coolDown);
        colider.enabled = false;
        wait = false;
		Destroy (this.gameObject);
	}

	void OnTriggerEnter(Collider zom)
	{
		if (zom.CompareTag ("Zombie")) 
		{		
			z = zom.gameObject;
			if (z.GetComponent<ZombieController> ()) {
				z.GetComponent<ZombieController> ().SetSoundTarget (this.transform);
				
			} 
		}
	}
}
