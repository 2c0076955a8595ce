/*
 * Gives the car 25 gas when a Player-tagged object touches it, then removes itself; reservoir
 * pickups also set the first unset of four Gas reservoir flags.
 */
using UnityEngine;

public class GasPickup : MonoBehaviour {
	 
	
	bool gas = false;
	
	[DontSaveMember]
    public GameObject vfx;

    public bool resevoir = false;

	void Start()
    {
    
    
    
    }

	
	// Update is called once per frame
	void Update () {
	
	}
	

	
	void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.tag == "Player")
		{
        if (!resevoir)
	    {
	    // gas ensures the 25 units are added once, even if the trigger fires again before Destroy
	    // runs.
	    if (gas == false)
		{
		Car.gas = Car.gas + 25;
        Instantiate(vfx, transform.position, Quaternion.identity);
        gas = true;

        other.SendMessage("Collect");
		}
	    }
	    else
	    {
            
            // Once all four reservoir flags are set, a reservoir pickup is removed without giving
            // gas.
            if (Gas.res4 == true)
            { Destroy(gameObject); return; }


		if (gas == false)
		{
		Car.gas = Car.gas + 25;
		if (Gas.res1 == false)
        { Gas.res1 = true; }
        else if (Gas.res2 == false)
        { Gas.res2 = true; }
        else if (Gas.res3 == false)
        { Gas.res3 = true; }
        else if (Gas.res4 == false)
        { Gas.res4 = true; }
        Instantiate(vfx, transform.position, Quaternion.identity);
        gas = true;

        other.SendMessage("Collect");
		}
	    }
        
        Destroy(gameObject);
        }
	}
}
