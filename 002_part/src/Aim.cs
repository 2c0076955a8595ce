/*
 * Draws an aiming line from this object along its backward axis (-forward) to whatever the ray
 * hits, and moves the lit light to the hit point. The material and light tint follow the tag that
 * was hit: red for Zombie, green for Player, white otherwise. Start repeats the Update logic so
 * the line is correct on the first frame.
 */
using UnityEngine;

public class Aim : MonoBehaviour {
	LineRenderer line;
	public Material aim;
	public Material red;
	public Material green;
	/// <summary>
	/// Must carry a Light component, which each hit fetches again.
	/// </summary>
	public Transform lit;
	// Use this for initialization
	void Start () {
		line = GetComponent<LineRenderer> ();
		line.material = aim;
		Vector3[] points = new Vector3[2];
		points [0] = transform.position;
		points [1] = transform.position;
		RaycastHit hit;
		if (Physics.Raycast (transform.position, -transform.forward, out hit)) {
			points [1] = hit.point;
			lit.position = hit.point;
			if (hit.transform.tag == "Zombie") {
				line.material = red;
				lit.GetComponent<Light> ().color = new Color (1f, 0.5f, 0.5f);
			} else if (hit.transform.tag == "Player") {
				line.material = green;
				lit.GetComponent<Light> ().color = new Color (0.5f, 1f, 0.5f);
			} else {
				line.material = aim;
				lit.GetComponent<Light> ().color = new Color (1f, 1f, 1f);
			}
		} 
		line.SetPositions (points);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3[] points = new Vector3[2];
		points [0] = transform.position;
		points [1] = transform.position;
		RaycastHit hit;
		if (Physics.Raycast (transform.position, -transform.forward, out hit)) {
			points [1] = hit.point;
			lit.position = hit.point;
			if (hit.transform.tag == "Zombie") {
				line.material = red;
				lit.GetComponent<Light> ().color = new Color (1f, 0.5f, 0.5f);
			} else if (hit.transform.tag == "Player") {
				line.material = green;
				lit.GetComponent<Light> ().color = new Color (0.5f, 1f, 0.5f);
			} else {
				line.material = aim;
				lit.GetComponent<Light> ().color = new Color (1f, 1f, 1f);
			}
		} 
		line.SetPositions (points);
	}
}
