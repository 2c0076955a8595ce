/*
 * On start, spawns the stump prefab at this object's pose.
 */
using UnityEngine;

public class LeaveStump : MonoBehaviour
{
    [DontSaveMember]
    public GameObject stump;
    
    private void Start()
    {
        Instantiate(stump, transform.position, transform.rotation);
    }
}
