/*
 * Runs a jock's tackle while TheHerd.started or practice is set. An Action press shows the tackle
 * object and raises speed to runSpeed, which Jock uses for movement. TackleTime drops back to
 * walkspeed after tackleLength and re-arms canTackle after coolDown more seconds.
 */
using UnityEngine;
using System.Collections;

public class Tackle : MonoBehaviour
{
    public TackleHUD hud;
    public GameObject tackle;
    
    bool fill;
    public float tackleLength = 5;
    public float coolDown = 20;
    public int player = 1;
    public float speed = 350;
    public float walkspeed = 350;
    public float runSpeed = 560;
    public bool canTackle = true;

    void Start()
    {
        speed = walkspeed;

        // The cycle also runs once from start without a press, keeping fill on for 5 + 20 = 25 s
        // by default, while canTackle stays true.
        StartCoroutine("TackleTime");
    }

    void Update()
    {
        if (TheHerd.started == true || TheHerd.practice == true)
        {
            if (Input.GetButtonDown("P" + player + "_Action"))
            {
                if (canTackle == true)
                {
                    Tackle_();
                    // Stopping the running cycle first, including the one from Start, keeps its
                    // timers from cutting this tackle short.
                    StopCoroutine("TackleTime");
                    StartCoroutine("TackleTime");
                    canTackle = false;
                }
            }

            HUD();
        }
    }

    void HUD()
    {
        if (fill == true)
        {
            hud.coolDown += 0.5f * Time.deltaTime;
        }

        else
        {
            hud.coolDown = 1;
        }
    }

    void Tackle_()
    {
        tackle.SetActive(true);
        speed = runSpeed;
    }
    
    IEnumerator TackleTime()
    {
        fill = true;
        hud.coolDown = 0;

        yield return new WaitForSeconds(tackleLength);

        tackle.SetActive(false);
        speed = walkspeed;

        yield return new WaitForSeconds(coolDown);

        canTackle = true;
        fill = false;
    }

}
