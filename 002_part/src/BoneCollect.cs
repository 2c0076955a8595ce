using UnityEngine;

public class BoneCollect : MonoBehaviour {

    public GameObject npc;
    public GameObject shopkeeper;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "BigBone" && shopkeeper != null)
        {
            Instantiate(npc, shopkeeper.transform.position, Quaternion.identity);
            transform.parent = null;
            Destroy(shopkeeper);

        }


    }

}
