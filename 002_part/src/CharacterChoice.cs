/*
 * Holds a choice number set in the inspector; Start and Update do nothing.
 */
using UnityEngine;

public class CharacterChoice : MonoBehaviour
{
    public int choice;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
