using UnityEngine;

public class DestroyZombies : MonoBehaviour {
	
	public int map;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if(MapManager.currentMap != map)
        {
			Destroy (this.gameObject);
			MapZombie.zombiePlaced = false;
        }
	}
	
}
