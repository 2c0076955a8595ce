using UnityEngine;

/// <summary>
/// Enables the objective trigger and lights the map marker once all three part objects have been
/// destroyed. The whole object removes itself while Objective.task is 0.
/// </summary>
public class CarParts : MonoBehaviour {

	public GameObject partOne;
	public GameObject partTwo;
	public GameObject partThree;
	public Collider trigger;
	public MapChooser map;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Objective.task == 0) {
			Destroy(this.gameObject);
		}

		// Destroyed parts compare equal to null, so this checks that every part has been
		// collected.
		if(partOne == null && partTwo == null && partThree == null) {
			trigger.enabled = true;
			map.lit = true;
		} else {
			trigger.enabled = false;
			map.lit = false;
		}
	}
}
