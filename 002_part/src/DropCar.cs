using UnityEngine;

/// <summary>
/// Destroys itself on colliding with anything tagged "Obj".
/// </summary>
public class DropCar : MonoBehaviour {

	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag == "Obj") {
			Destroy(this.gameObject);
		}
	}
}
