/*
 * Destroys this object when it collides with anything tagged CantPlace.
 */
using UnityEngine;

public class DeleteStump : MonoBehaviour {
   

    void OnCollisionEnter (Collision other)
    {
        if(other.gameObject.tag == "CantPlace")
        {
            Destroy(gameObject);
        }

    }
}
