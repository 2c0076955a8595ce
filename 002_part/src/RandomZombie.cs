using UnityEngine;

public class RandomZombie : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {

        transform.name = "Zombie" + Random.Range(0, 20);
	}
	
	// Update is called once per frame
	void Update () {
	
	}




}
