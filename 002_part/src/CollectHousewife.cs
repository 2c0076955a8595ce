/*
 * Removes this NPC at once if the housewife flag is already set. Otherwise, once the current map
 * is 0 and its NPCController has a target, it spawns the saved prefab at its local position, sets
 * the flag and destroys itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class CollectHousewife : MonoBehaviour {
    private NPCController npc;
    public  GameObject saved;

	// Use this for initialization
	void Start () {
		if(CharacterSelect.housewife)
		{
			Destroy (this.gameObject);
		}
        npc = GetComponent<NPCController>();
	}

    private void Update()
    {
            if (MapManager.currentMap == 0 && npc.target != null)
            {
                Instantiate(saved, transform.localPosition, Quaternion.identity);
            CharacterSelect.housewife = true;
            Destroy(this.gameObject);
             }
        
    }
}
