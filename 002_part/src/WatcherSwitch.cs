using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// For a watcher, switches the display to the full view and hides the four per-player cameras, the
/// border and the zombies. The check runs only in Start, so Waiting.watcher must be set before this
/// object starts.
/// </summary>
public class WatcherSwitch : NetworkBehaviour {

	public GameObject full;
	public GameObject cam1;
	public GameObject cam2;
	public GameObject cam3;
	public GameObject cam4;
	public GameObject border;
	public GameObject zombies;

	// Use this for initialization
	void Start () {
		if(Waiting.watcher == true) {
			full.SetActive(true);
			cam1.SetActive(false);
			cam2.SetActive(false);
			cam3.SetActive(false);
			cam4.SetActive(false);
			border.SetActive(false);
			zombies.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
