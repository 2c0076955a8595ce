/*
 * Swaps an intact bottle for its shattered glass when a collider tagged with any of the four
 * attack levels enters the trigger. Every listed tag gets the same response, and any other tag is
 * ignored.
 */
using UnityEngine;

public class BottleShatter : MonoBehaviour {


    public GameObject bottle;
    public Renderer bottlerend;
    public GameObject glass;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider hit)
    {



        if (hit.gameObject.CompareTag("Attack_Max"))
        {
            // The renderer is hidden at once so the bottle vanishes this frame, while the object
            // itself is destroyed one second later.
            Destroy(bottle, 1f);
            bottlerend.enabled = false;
            glass.SetActive(true);
        }

        else if (hit.gameObject.CompareTag("Attack_High"))
        {

            Destroy(bottle, 1f);
            bottlerend.enabled = false;
            glass.SetActive(true);

        }

        else if (hit.gameObject.CompareTag("Attack_Medium"))
        {

            Destroy(bottle, 1f);
            bottlerend.enabled = false;
            glass.SetActive(true);

        }
        else if (hit.gameObject.CompareTag("Attack_Low"))
        {

            Destroy(bottle, 1f);
            bottlerend.enabled = false;
            glass.SetActive(true);

        }

    }

}
