/*
 * Shows the lit material while HerdSystem.time is above 9 and the unlit one otherwise, checked
 * every frame.
 */
using UnityEngine;

public class CantMove : MonoBehaviour {

    public Material lit;
    public Material unlit;
    Renderer rend;
	// Use this for initialization
	void Start () {
        rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
        if(HerdSystem.time > 9)
        {
            // Assigns only on change; sharedMaterial avoids creating a per-renderer material copy.
            if(rend.sharedMaterial != lit)
            {
                rend.sharedMaterial = lit;
            }
        } else
        {
            if(rend.sharedMaterial != unlit)
            {
                rend.sharedMaterial = unlit;
            }
        }

    }


}
