/*
 * Lowers this object at speed units per second until its local Y reaches 41. It then pins it there
 * and, once only, shakes the camera for 0.3 s with shakeAmount 1 and turns on fx.
 */
using UnityEngine;

public class Land : MonoBehaviour {

    public GameObject fx;
    public float speed = 20;
    private bool landed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.localPosition.y > 41)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - speed * Time.deltaTime, transform.localPosition.z);
        }
        else
        {
            // Snapping to 41 removes the overshoot of the last step.
            transform.localPosition = new Vector3(transform.localPosition.x, 41, transform.localPosition.z);

            if (!landed)
            {
                CameraShake.shakeDuration = .3f;
                CameraShake.shakeAmount = 1;
                fx.SetActive(true);
                landed = true;
            }
        }
	}
}
