/*
 * Resets the static task to 0 and reads the camp name from a CSVTable on this object, using
 * Game.language 0, 1 or 2. The title shows that name on map 0 and a fixed demo label elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class Objective : MonoBehaviour {

	public TextMesh title;
	public static int task;
	string campName;
	
	// Use this for initialization
	void Start () {
		task = 0;
		ReadCSV();
	}

	void ReadCSV() {
		CSVTable file = transform.GetComponent<CSVTable>();

		// Without a table or with another language value, campName stays null.
		if(file) {
			if(Game.language == 0) {
				campName = file.Find_id("Dev_Name").value;
			} else if (Game.language == 1) {
				campName = file.Find_id("Camp_Name_EN").value;
			} else if (Game.language == 2) {
				campName = file.Find_id("Camp_Name_SP").value;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(MapManager.currentMap == 0) {
			title.text = campName;
		} else {
			title.text = "EXPLORATION\nDEMO";
		}
	}
}
