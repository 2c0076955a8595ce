/*
 * Marks a tutorial item and reports to TutorialQuest's static flags. A fence-named collider
 * entering its trigger reports a fence and destroys the parent. Destruction reports kills and
 * bottle smashes, and spawning reports spikes or, for trap, the bins.
 */
using UnityEngine;

public class TutorialObjectives : MonoBehaviour {

	public bool fence;
	public bool killed;
	public bool feral;
	public bool spike;
	public bool trap;
	public bool bottles;

	void OnTriggerEnter(Collider other){
		if (other.transform.name == "Wood_Fence_Build(Clone)" || other.transform.name == "Wood_Fence_Build" || other.transform.name == "Item5" || other.transform.name == "Item6"){
			TutorialQuest.fence = true;
			Destroy(transform.parent.gameObject);
		}
	}

	void OnDestroy(){
		if (killed){
			TutorialQuest.killed = true;
		}
		if (feral){
			TutorialQuest.feralkilled = true;
		}
		if (bottles){
			TutorialQuest.smash += 1;
		}
	}
	void Start () {
		if (spike){
			TutorialQuest.spike = true;
		}
		if (trap){
			TutorialQuest.trash = true;
		}
	}


}
