/*
 * Gives a cloud a random size, a spot inside the X/Z box within 3 units of its start height, and a
 * speed, then drifts it along its right axis.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	public float minX;
	public float maxX;
	public float minZ;
	public float maxZ;
	private float speed;
	private float y =0;
	// Use this for initialization
	void Start () {
		y = transform.position.y;
		//randomize size
		transform.localScale = new Vector3 (Random.Range(3,9), Random.Range(0.3f, 0.7f), Random.Range(3,6));
		transform.position = new Vector3 (Random.Range (minX, maxX), Random.Range (y - 3, y + 3), Random.Range (minZ, maxZ));
		speed = Random.Range (0.2f, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		// Wrapping tests world x while the drift follows transform.right, so right must point
		// along +x. After a wrap the cloud restarts at minX with a new z and a speed of 1 to 2.
		if (transform.position.x > maxX) {
			transform.position = new Vector3 (minX, transform.position.y, Random.Range (minZ, maxZ));
			speed = Random.Range (1f, 2f);
		}
		transform.position = transform.position + (transform.right * Time.deltaTime * speed);
	}
}
