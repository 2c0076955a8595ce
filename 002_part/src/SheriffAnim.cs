/*
 * Animates a character's legacy Animation component from input. Update latches the action button;
 * FixedUpdate consumes the latch, rereads the player number from the parent's name, plays the clip
 * for the current animState, and then picks the next state from the movement axes or zombie
 * walking plus the latched press. animState is a SyncVar, so the server's value is copied to
 * clients. While that player's settings box is open, it stops the audio and idles instead.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SheriffAnim : NetworkBehaviour
{	
	public int player;
	
	public float speed;
	
	public Gun gun;
	
	[SyncVar]
	public int animState; 
	
	public Zombie zom;
	
	public bool zombie;
	public bool isZombie;
	
	public bool npc;

	AudioSource aud;

	bool actionPressed;
		
	// Use this for initialization
	void Start () 
	{
		aud = GetComponent<AudioSource>();
		//Faz o layering. Idle e walk mudam as pernas, attack os braços
 	 	GetComponent<Animation>()["idle"].layer = 0;
   		GetComponent<Animation>()["walk"].layer = 0;
   		GetComponent<Animation>()["attack"].layer = 1;
		
		//Parte do corpo afetada pelas animações
		Transform shootableTransform = transform.Find("Root2/Spine");
		// With its default recursive flag, AddMixingTransform also includes every child of Spine.
		GetComponent<Animation>()["attack"].AddMixingTransform(shootableTransform);
	}
	
	void Update ()
	{
		if (Input.GetButtonDown("P" + player + "_Action"))
		{
			actionPressed = true;
		}
	}
	
	void FixedUpdate () 
	{
		// Copying and clearing the flag means a press caught in Update survives until the next
		// physics step and is used exactly once.
		bool pressed = actionPressed;
		actionPressed = false;
	
	if ((player == 1 && PlayerManager.p1SettingsBox == false) ||
	    (player == 2 && PlayerManager.p2SettingsBox == false) ||
	    (player == 3 && PlayerManager.p3SettingsBox == false) ||
	    (player == 4 && PlayerManager.p4SettingsBox == false))
	{
		if (transform.parent.name == "Player1")
		{
			player = 1;
		}
		if (transform.parent.name == "Player2")
		{
			player = 2;
		}
		if (transform.parent.name == "Player3")
		{
			player = 3;
		}
		if (transform.parent.name == "Player4")
		{
			player = 4;
		}
		// The clip played here reflects the state chosen in the previous FixedUpdate, because the
		// new animState is only set further down.
		if (animState == 0)
		{
			//Idle
			GetComponent<Animation>()["idle"].speed = 1;
        	GetComponent<Animation>().CrossFade("idle");
		}
		if (animState == 1)
		{
			//Walk
			GetComponent<Animation>()["walk"].speed = speed;
	        GetComponent<Animation>().CrossFade("walk");
		}
		if (animState == 2)
		{
			//Attack
			GetComponent<Animation>().Play ("attack");
		}
		
		//// ANIMATION STATES SETUP
		/// Sheriff Gun Animation and Sound
        if (isZombie == false)
        {
            if (Input.GetAxis("P" + player + "_Vertical") != 0 || Input.GetAxis("P" + player + "_Horizontal") != 0)
            {
                //walk animation when moving
                animState = 1;
            }
            else
            {
                //stop sound and idle
                if (aud.isPlaying)
                {
                    aud.Stop();
                }
                animState = 0;
            }
        }
        else
        {
            // For zombies, a true zom.walk forces walking; axis input counts only when npc is
            // false.
            if (zom.walk == true || ((Input.GetAxis("P" + player + "_Vertical") != 0 && npc == false) || (Input.GetAxis("P" + player + "_Horizontal") != 0 && npc == false)))
            {
                //walk animation when moving
                animState = 1;
            }
            else
            {
                //stop sound and idle
                if (aud.isPlaying)
                {
                    aud.Stop();
                }
                animState = 0;
            }
        }
        // A latched press overrides the walk or idle choice with attack, but only while
        // gun.canShoot is true.
        if (pressed)
        {
            if (gun.canShoot)
            {
                animState = 2;
            }
        }
	}	
	else
	{
		if (aud.isPlaying)
		{
			aud.Stop();
		}
		animState = 0;
		//Idle
		GetComponent<Animation>()["idle"].speed = 1;
		GetComponent<Animation>().CrossFade("idle");
	}
	}
	
}
