/*
 * Moves the player through the shared Players movement each physics step and publishes this
 * character's health to the static GirlScoutHUD.lowhealth.
 */
using UnityEngine;

public class GirlScout : MonoBehaviour {

    public Players PlayerFunctions;
    public float speed;
    public int player;
    public float rotateSpeed;
    public Death deathScript;
    
	void Start ()
    {
    
	}

    void FixedUpdate()
    {
        if (PlayerFunctions != null)
        {
            PlayerFunctions.Move(player, speed, rotateSpeed);
        }

        //turn the sides red when hurt
        GirlScoutHUD.lowhealth = deathScript.health.Remap(4, 0, 0, 0.5f);
    }
}
