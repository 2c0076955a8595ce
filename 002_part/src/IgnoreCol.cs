/*
 * Turns off physics contacts between col and this object's collider at start.
 */
using UnityEngine;

public class IgnoreCol : MonoBehaviour {

    public Collider col;

    void Start()
    {
        Physics.IgnoreCollision(col, GetComponent<Collider>());
    }

    void Update()
    {

    }
}
