/*
 * Spawns zombie[3] or zombie[4] at the origin when MapManager's current map becomes 3 or 4.
 */
using UnityEngine;

public class MapZombie : MonoBehaviour {

    public GameObject[] zombie;
    public static bool zombiePlaced;
    
    void Start()
    {
       
    }

    void Update()
    {
        // The static flag is shared and never cleared here, so only the first of these maps
        // reached places a zombie.
        if (MapManager.currentMap == 3 && !zombiePlaced)
        {
            Instantiate(zombie[3], Vector3.zero, Quaternion.identity);
            zombiePlaced = true;
        }
        if (MapManager.currentMap == 4 && !zombiePlaced)
        {
            Instantiate(zombie[4], Vector3.zero, Quaternion.identity);
            zombiePlaced = true;
        }
    }
}
