/*
 * Chooses between walk and idle clips from the player's stick axes, and plays attack on a higher
 * layer when Action is pressed and the linked Sling can toss.
 */
using UnityEngine;

public class GirlScoutAnim : MonoBehaviour
{
    public int player;
    public float speed;
    public Sling sling;

    void Start()
    {
        GetComponent<Animation>()["idle"].layer = 0;
        GetComponent<Animation>()["walk"].layer = 0;
        GetComponent<Animation>()["attack"].layer = 1;

        // Limiting attack to the spine and its children lets the upper body throw while layer 0
        // keeps the legs walking or idle.
        Transform shoulders = transform.Find("Root8/Spine");
        GetComponent<Animation>()["attack"].AddMixingTransform(shoulders);
    }

    void Update()
    {
        if (Input.GetAxis("P" + player + "_Vertical") != 0 || Input.GetAxis("P" + player + "_Horizontal") != 0)
        {
            GetComponent<Animation>()["walk"].speed = speed;
            GetComponent<Animation>().CrossFade("walk");
        }

        else
        {
            GetComponent<Animation>()["idle"].speed = 1;
            GetComponent<Animation>().CrossFade("idle");
        }

        if (Input.GetButtonDown("P" + player + "_Action"))
        {
            if (sling.canToss == true)
                GetComponent<Animation>().Play("attack");
        }
    }
}
