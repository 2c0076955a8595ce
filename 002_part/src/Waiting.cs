using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the lobby state from the TheHerdOnline component on this object. The continue prompt
/// appears and the waiting image dims to half alpha when players is at least 0. Start or Action
/// then hides the wait panel and sets both started flags.
/// </summary>
public class Waiting : MonoBehaviour {

	/// <summary>
	/// These statics are set elsewhere; WatcherSwitch reads watcher.
	/// </summary>
	public static bool host;
	public static bool watcher;
	public GameObject wait;
	public GameObject cont;
	public Image waiting;
	TheHerdOnline game;

	// Use this for initialization
	void Start () {
		game = GetComponent<TheHerdOnline>();
	}
	
	// Update is called once per frame
	void Update () {
		if(game.players >= 0) {		
			cont.SetActive(true);
			
			waiting.color = new Color(1, 1, 1, 0.5f);
			
			if(Input.GetButtonDown("Start") || Input.GetButtonDown("P1_Action")) {
				wait.SetActive(false);
				game.started = true;
				TheHerd.started = true;
			}

			
		} else {
			waiting.color = new Color(1, 1, 1, 1);
			cont.SetActive(false);
		}
	}
}
