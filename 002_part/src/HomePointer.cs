/*
 * Turns this object each frame about the vertical axis to face away from a home point. That point
 * is the world origin in build index 2 and (0,0,-11) elsewhere.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomePointer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            // The direction runs from the home point to this object, and only yaw is kept. Slerp
            // at 0.5 closes half the gap each frame.
            Quaternion lookRotation = Quaternion.LookRotation(transform.position - Vector3.zero);
            lookRotation.eulerAngles = new Vector3(0, lookRotation.eulerAngles.y, 0);
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, 0.5f);
        }
        else
        {
            Vector3 whp = new Vector3(0, 0, -11);

            Quaternion lookRotation = Quaternion.LookRotation(transform.position - whp);
            lookRotation.eulerAngles = new Vector3(0, lookRotation.eulerAngles.y, 0);
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, 0.5f);
        }
    }
}
