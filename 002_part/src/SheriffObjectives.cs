/*
 * Marks a sheriff-quest item and feeds SheriffQuest's static state. A tower reports on spawn. A
 * badge or donut reports on destruction, only while the quest is started. A donut detaches its
 * arrow so the arrow survives the donut.
 */
using UnityEngine;

public class SheriffObjectives : MonoBehaviour {

	public bool badge;
	public bool donut;
	public bool tower;
	public bool cop;
	public GameObject arrow;

	void Awake(){
		transform.rotation = Quaternion.identity;
		if(donut){
			arrow.transform.parent = null;
			arrow.transform.rotation = Quaternion.identity;
		}
	}
	void Start () {
		if (tower){
			SheriffQuest.tower = true;
		}
		if (SheriffQuest.started && donut && !arrow.activeSelf){
			arrow.SetActive(true);
		}
	}
	
	void OnDestroy () {
		if (badge && SheriffQuest.started){
			SheriffQuest.badge = true;
		}
		if(donut && SheriffQuest.started){
			SheriffQuest.donuts += 1;
		}
	}
}
