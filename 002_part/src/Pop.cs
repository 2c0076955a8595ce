/*
 * Spawns its sound prefab at its own pose on start and removes itself life seconds later.
 */
using UnityEngine;

public class Pop : MonoBehaviour {

    public GameObject sound;
    public float life = 0.4f;
	
	void Start ()
    {
        Instantiate(sound, transform.position, transform.rotation);
    }

    void Update()
    {
        Destroy(gameObject, life);
    }

}
