/*
 * Logs the Sound_Volume value of this object's CSVTable as a float; a missing id makes Find_id
 * return null, so reading value throws.
 */
using System.Globalization;
using UnityEngine;

public class CSVTest : MonoBehaviour {

    // Use this for initialization
    void Start () {
        ReadCSV();
    }

    private void ReadCSV() {
        CSVTable csvt = transform.GetComponent<CSVTable>();

        if(csvt) {
            Debug.Log(float.Parse(csvt.Find_id("Sound_Volume").value, CultureInfo.InvariantCulture));
        }
    }

    // Update is called once per frame
    void Update () {
		
    }
}
