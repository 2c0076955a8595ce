using UnityEngine;

/// <summary>
/// Enables the objective trigger and lights the map marker once the push car object has been
/// destroyed. The object removes itself while Objective.task is 0.
/// </summary>
public class ClearTheWay : MonoBehaviour {

	public GameObject pushCar;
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
		
		if(pushCar == null) {
			trigger.enabled = true;
			map.lit = true;
		} else {
			trigger.enabled = false;
			map.lit = false;
		}
	}
}
