/*
 * Destroys this object once the shared static reset flag is raised. Every new instance's Start
 * lowers the flag again.
 */
using UnityEngine;

public class ResetBlood : MonoBehaviour
{
    public static bool reset;
    // Start is called before the first frame update
    void Start()
    {
        reset = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(reset)
        {
            Destroy(gameObject);
        }
    }
}
