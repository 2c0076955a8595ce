/*
 * Runs the sheriff NPC's quest as a state machine on the static objective, checked every frame.
 * Once the NPC reports started, it spawns the partner at a random spot. It then waits in turn for
 * the badge, a donut and a tower, showing English or Spanish text at each step.
 */
using UnityEngine;

public class SheriffQuest : MonoBehaviour {

	public static int objective;
	public TextMesh text;
	public static bool badge;
	public static int donuts;
	NPCController2 npc;
	public static bool started;
	public static bool tower;
	public GameObject partner;
	public Transform[] randomspots;

	void Start () {
		npc = GetComponent<NPCController2>();
	}
	
	void Update () {
		Objectives();
	}

	void Objectives(){
		if (objective == 0 && npc.started){
			started = true;
			// Integer Random.Range excludes the maximum, so spot is always a valid index;
			// randomspots needs at least one entry.
			int spot = Random.Range(0, randomspots.Length);
			Instantiate(partner, randomspots[spot].position, randomspots[spot].rotation);
			objective = 1;
		}
		if (objective == 1){
			if (Game.language <= 1){
				text.text = "Help Find\nmy partner!";
			}
			if (Game.language == 2){
				text.text = "!Ayuda Encontrar\nmi companero!";
			}
			if (badge){
				objective = 2;		
			}

		}
		if (objective == 2){
			if (Game.language <= 1){
				text.text = "Find a donut!";
			}
			if (Game.language == 2){
				text.text = "!Encuentre una rosquilla!";
			}
			if (donuts >= 1){
				objective = 3;
			}
		}
		if (objective == 3){
			if (Game.language <= 1){
				text.text = "Build a tower!";
			}
			if (Game.language == 2){
				text.text = "!Construye una torre!";
			}
			// The tower ends the quest: the NPC is marked complete and started is cleared, so
			// SheriffObjectives stops counting badges and donuts.
			if (tower){
				objective = 4;
				npc.complete = true;
				started = false;
			}
		}
		if (objective == 4){
			if (Game.language <= 1){
				text.text = "Take me\nTo Your Camp!";
			}
			if (Game.language == 2){
				text.text = "!Llevame a\ntu Campamento!";
			}
		}
	}
}
