/*
 * Starts the game on a button press: the first InControl device's Command button or the "Start"
 * input button shows load and loads the scene at build index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;

public class PressStart : MonoBehaviour {

	public GameObject load;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Other connected devices are ignored.
        var inputDevice = InputManager.Devices.Count > 0 ? InputManager.Devices[0] : null;

        if (inputDevice != null)
        {
            if (inputDevice.Command.WasPressed)
            {
                load.SetActive(true);
                SceneManager.LoadScene(2);
            }
        }

        if(Input.GetButtonDown("Start") == true)
		{
			load.SetActive(true);
			SceneManager.LoadScene(2);
		}
	}
}
