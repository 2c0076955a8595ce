using UnityEngine;

public class RandomZ : MonoBehaviour
{
    int num;
	// Use this for initialization
	void Start ()
    {
        num = Random.Range(0, 20);
        transform.name = "Zombie" + num;
    }
	
	// Update is called once per frame
	void Update ()
    {




    }




}
