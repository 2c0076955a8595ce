/*
 * Runs a timed bag swing for one player while TheHerd.started or TheHerd.practice is set. An
 * Action press shows the bag and starts SwingTime, and canSwing stays false until that coroutine
 * re-arms it. Meanwhile fill tells HUD to drive the BagHUD bar.
 */
using UnityEngine;
using System.Collections;

public class Bag : MonoBehaviour
{
    public BagHUD hud;
    public GameObject bag;

    bool fill;
    public float swingLength = 1;
    public float coolDown = 3;
    public int player = 2;
    public bool canSwing = true;

    void Start()
    {
    }

    void Update()
    {
        if (TheHerd.started == true || TheHerd.practice == true)
        {
            if (Input.GetButtonDown("P" + player + "_Action"))
            {
                if (canSwing == true)
                {
                    Swing();
                    StartCoroutine("SwingTime");
                    canSwing = false;
                }
            }

            HUD();
        }
    }

    void HUD()
    {
        if (fill == true)
        {
            // Rises 2 per second from the 0 set in SwingTime. With the defaults the cycle lasts 1
            // + 3 = 4 s and ends near 8, so only the HUD's cap keeps the bar full.
            hud.coolDown += 2 * Time.deltaTime;
        }

        else
        {
            hud.coolDown = 1;
        }
    }

    void Swing()
    {
        bag.SetActive(true);
    }
    IEnumerator SwingTime()
    {
        fill = true;
        hud.coolDown = 0;

        yield return new WaitForSeconds(swingLength);

        bag.SetActive(false);

        yield return new WaitForSeconds(coolDown);

        canSwing = true;
        fill = false;
    }
}
