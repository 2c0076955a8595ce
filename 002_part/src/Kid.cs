/*
 * Moves a kid player every physics step through Players.Move, so PlayerFunctions must be assigned.
 */
using UnityEngine;

public class Kid : MonoBehaviour {

    public Players PlayerFunctions;
    public float speed;
    public int player;
    public float rotateSpeed;
    
    void Start ()
    {
    
    }

    void FixedUpdate()
    {
        PlayerFunctions.Move(player, speed, rotateSpeed);
    }
}
