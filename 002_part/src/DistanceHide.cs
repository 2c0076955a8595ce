/*
 * Shows the hide object only while the camera target is within max units and hides it otherwise.
 * When the target is out of range and trash is set with no Collect assigned, the whole parent
 * object is destroyed instead. The target is found by its scene path in Start, and again each
 * frame while it is missing.
 */
using UnityEngine;

public class DistanceHide : MonoBehaviour {

    public GameObject hide;
    public int max;
    public GameObject target;
    public bool trash;
    public Collect col;

	// Use this for initialization
	void Start () {
        target = GameObject.Find("/Map/CameraTarget");
        hide.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (hide)
        {
            if(target != null) {
                float pos = Vector3.Distance(target.transform.position, transform.position);
                if (pos < max)
                {
                    if (!hide.activeSelf)
                    {
                        hide.SetActive(true);
                    }
                }
                else
                {
                    if(trash && col == null)
                    {
                        Destroy(transform.parent.gameObject);
                    }
                    if (hide.activeSelf)
                    {
                        hide.SetActive(false);
                    }
                }
            }
            else {
                target = GameObject.Find("/Map/CameraTarget");
            }
        }
	}
}
