/*
 * Turns this needle about Z by up to 162 degrees from the shared Car.gas level each frame, except
 * in the scene with build index 2, where it is left alone.
 */
using UnityEngine;

public class NeedlePos : MonoBehaviour {

    private float needlePos;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex != 2)
        {
	        needlePos = Car.gas.Remap(0, 100, 0, 162);
            if (needlePos > 162)
            {
                needlePos = 162;
            }
	        transform.localEulerAngles = new Vector3(0, 0, needlePos);
        }
	}
}
