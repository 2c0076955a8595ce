/*
 * Spawns every non-null prefab in litter at the world origin with no rotation when the object
 * starts, then marks placement done.
 */
using UnityEngine;

public class Litter : MonoBehaviour {
    
    public GameObject[] litter;
    private bool litterPlaced;
    public static bool reset;
    
    void Start()
    {
        if (!litterPlaced)
        {
            for (int i = 0; i < litter.Length; i++)
            {
               
                // Empty slots are skipped.
                if (litter[i] != null)
                    Instantiate(litter[i], Vector3.zero, Quaternion.identity);
            }
            litterPlaced = true;
        }
    }

    void Update()
    {
      
    }
}
