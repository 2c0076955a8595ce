using UnityEngine;

/// <summary>
/// Ends practice once colliders named Sheriff, Farmer and Camp are all inside this trigger at the
/// same time. Leaving clears a flag again, but once the game has started this script never resets
/// it.
/// </summary>
public class PracticeEnd : MonoBehaviour {

	bool sheriff;
	bool farmer;
	bool camp;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(sheriff && farmer && camp) {
			TheHerd.practice = false;
			TheHerd.started = true;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.name == "Sheriff") {
			sheriff = true;
		}
		
		if(other.name == "Farmer") {
			farmer = true;
		}
		
		if(other.name == "Camp") {
			camp = true;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.name == "Sheriff") {
			sheriff = false;
		}
		
		if(other.name == "Farmer") {
			farmer = false;
		}
		
		if(other.name == "Camp") {
			camp = false;
		}
	}
}
