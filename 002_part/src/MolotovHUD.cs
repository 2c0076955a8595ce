using UnityEngine;

public class MolotovHUD : MonoBehaviour {

	float scale;

	public GameObject cooldown;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		scale = DrunkHUD.coolDown.Remap (0, 1, 0, 1.5f);
		cooldown.transform.localScale = new Vector3 (scale, cooldown.transform.localScale.y, cooldown.transform.localScale.z);
		transform.rotation = Quaternion.identity;
	}
}
