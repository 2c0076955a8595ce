/*
 * A component with no behaviour; Start and Update are empty.
 */
using UnityEngine;

public class UnlockRoom : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
