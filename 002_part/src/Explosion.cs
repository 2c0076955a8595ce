/*
 * Spawns its sound and grows the sphere collider by one radius per frame until it reaches 5, then
 * removes itself after life seconds.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	[DontSaveMember]
	public GameObject sound;
	SphereCollider col;
	public float life = 0.4f;

	void Start () {
		col = GetComponent<SphereCollider> ();
		Instantiate (sound, transform.position, transform.rotation);
	}

	void Update () {
		if (col.radius < 5) {
			col.radius += 1;
		}
		Destroy (gameObject, life);
	}
}
