/*
 * Plays jock animations through a state number (0 idle, 1 walk or zombie walk, 2 attack) in the
 * physics step. Update only records face-button presses. FixedUpdate consumes that record, plays
 * the clip for the current state, then sets the state for the next step from stick input or the
 * zombie's walk flag and the Tackle's canTackle. With the player's settings box open it idles and
 * silences the audio.
 */
using UnityEngine;

public class JockAnim : MonoBehaviour
{
    public int player;
    public float speed;
    public Tackle tackle;
    public int animState;
    public Zombie zom;
    public bool zombie;
    public bool isZombie;
    public bool npc;
    AudioSource aud;
    bool actionPressed;

    void Start()
    {
        aud = GetComponent<AudioSource>();
        GetComponent<Animation>()["idle"].layer = 0;
        GetComponent<Animation>()["walk"].layer = 0;
        GetComponent<Animation>()["attack"].layer = 1;

        // Mixing from Root4/Spine confines the layer-1 attack to the upper body, so the legs keep
        // their layer-0 clip.
        Transform shoulders = transform.Find("Root4/Spine");
        GetComponent<Animation>()["attack"].AddMixingTransform(shoulders);
    }

    void Update()
    {
        if (Input.GetButtonDown("P" + player + "_Action") || Input.GetButtonDown("P" + player + "_X") ||
            Input.GetButtonDown("P" + player + "_Square") || Input.GetButtonDown("P" + player + "_Circle"))
        {
            // GetButtonDown is true only during one rendered frame, and FixedUpdate may run zero
            // or several times per frame, so the press is latched here until the next physics step
            // reads it.
            actionPressed = true;
        }
    }

    void FixedUpdate()
    {
        // Copying and clearing first means each press is used by one step only. A press made while
        // the settings box is open is discarded.
        bool pressed = actionPressed;
        actionPressed = false;
        if (player == 1 && PlayerManager.p1SettingsBox == false ||
            player == 2 && PlayerManager.p2SettingsBox == false ||
            player == 3 && PlayerManager.p3SettingsBox == false ||
            player == 4 && PlayerManager.p4SettingsBox == false)
        {
            // The player number follows the parent's name each step, so this object must have a
            // parent.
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

            //set values for animation state based on number
            if (animState == 0)
            {
                GetComponent<Animation>()["idle"].speed = 1;
                GetComponent<Animation>().CrossFade("idle");
            }
            if (animState == 1)
            {
                if (zombie)
                {
                    GetComponent<Animation>()["zombie"].speed = speed;
                    GetComponent<Animation>().CrossFade("zombie");
                }

                else
                {
                    GetComponent<Animation>()["walk"].speed = speed;
                    GetComponent<Animation>().CrossFade("walk");
                }
            }
            if (animState == 2)
            {
                GetComponent<Animation>().Play("attack");
            }

            if (!isZombie)
            {
                if (Input.GetAxis("P" + player + "_Vertical") != 0 || Input.GetAxis("P" + player + "_Horizontal") != 0)
                {
                    animState = 1;

                    if (!aud.isPlaying)
                    {
                    }
                }
                //else, use idle animation
                else
                {
                    if (aud.isPlaying)
                        aud.Stop();

                    animState = 0;
                }
            }

            else
            {
                // With && before ||, zom.walk alone triggers walking, while stick axes count only
                // when npc is false.
                if (zom.walk == true || Input.GetAxis("P" + player + "_Vertical") != 0 && npc == false || Input.GetAxis("P" + player + "_Horizontal") != 0 && npc == false)
                {
                    animState = 1;

                    if (!aud.isPlaying)
                    {
                    }
                }
                //else, use idle animation
                else
                {
                    if (aud.isPlaying)
                        aud.Stop();

                    animState = 0;
                }
            }
            // A latched press sets state 2 only if a Tackle is linked and ready. The attack then
            // plays at the start of the next step.
            if (pressed)
            {
                if (tackle != null)
                {
                    if (tackle.canTackle == true)
                    {
                        animState = 2;
                    }
                }
            }
        }

        else
        {
            if (aud.isPlaying)
                aud.Stop();

            GetComponent<Animation>()["idle"].speed = 1;
            GetComponent<Animation>().CrossFade("idle");
        }
    }
} 
