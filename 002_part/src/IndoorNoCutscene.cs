/*
 * With inside set, Start marks the cutscene and tutorial finished at objective 50; otherwise
 * nothing happens.
 */
using UnityEngine;

public class IndoorNoCutscene : MonoBehaviour {

    public bool inside;

	// Use this for initialization
	void Start () {
		if(inside) {
	    	Cutscene.started = true;
	        TutorialQuest.started = true;
	        TutorialQuest.objective = 50;
	        TutorialQuest.finished = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
