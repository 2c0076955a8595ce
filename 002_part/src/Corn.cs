using UnityEngine;

public class Corn : MonoBehaviour {

    [DontSaveMember]
    public GameObject corn1;
    [DontSaveMember]
    public GameObject corn2;
    [DontSaveMember]
    public GameObject corn3;
    [DontSaveMember]
    public GameObject corn4;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(!corn1 && !corn2 && !corn3 && !corn4)
        {
            Destroy(this.gameObject);
        }
	}

}
