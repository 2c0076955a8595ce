/*
 * Sets the light's brightness once from the scene's build index, 5 above index 9 and otherwise 1.
 * It keeps the lit object hidden in build index 2 and shown elsewhere, both at start and every
 * frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Flashlight : MonoBehaviour {

    public GameObject lit;
	void Start ()
    {
        if (SceneManager.GetActiveScene().buildIndex > 9)
        {
            lit.GetComponent<Light>().intensity = 5;
        }

        else
        {
            lit.GetComponent<Light>().intensity = 1;
        }

        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            if (lit.activeSelf)
                lit.SetActive(false);
        }

        else
        {
            if (!lit.activeSelf)
                lit.SetActive(true);
        }
    }
	
	void Update ()
    {
        // Unity's object check skips the toggle while lit is unassigned or destroyed.
        if (lit)
        {
            //turns off flashlight on the first level and shows it on others
            if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                if (lit.activeSelf)
                    lit.SetActive(false);
            }

            else
            {
                if (!lit.activeSelf)
                    lit.SetActive(true);
            }
        }
    }
}
