/*
 * Destroys a built structure after wait seconds. With a CSVTable attached, the set flag picks the
 * table delay; if several flags are set, the last one wins (trap over tower over fence over home).
 * ReadCSV runs before the timer starts.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class TimedDelete : MonoBehaviour {
	public float wait;
	public bool home;
	public bool fence;
	public bool tower;
	public bool trap;
	// Use this for initialization
	void Start () {
		ReadCSV ();
		StartCoroutine ("Delete");
	}
	void ReadCSV(){
		CSVTable data = transform.GetComponent<CSVTable>();
		if (data) {
			if (home == true) {
				wait = float.Parse(data.Find_id("Home_Destroy_Time").value, CultureInfo.InvariantCulture);
			}
			if (fence == true) {
				wait = float.Parse(data.Find_id("Fence_Destroy_Time").value, CultureInfo.InvariantCulture);
			}
			if (tower == true) {
				wait = float.Parse(data.Find_id("Tower_Destroy_Time").value, CultureInfo.InvariantCulture);
			}
			if (trap == true) {
				wait = float.Parse(data.Find_id("Trap_Destroy_Time").value, CultureInfo.InvariantCulture);
			}
		}
	}
	IEnumerator Delete () {
		yield return new WaitForSeconds (wait);
		Destroy (this.gameObject);
	}
}
