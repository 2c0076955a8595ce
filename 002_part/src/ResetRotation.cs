/*
 * While the map field differs from MapManager.targetMap, pins the object to identity local
 * rotation and zero Rigidbody velocity.
 */
using UnityEngine;

public class ResetRotation : MonoBehaviour
{
    public int map;
    Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if(map != MapManager.targetMap)
        {
            transform.localRotation = Quaternion.identity;
            rb.velocity = Vector3.zero;
        }
    }
}
