/*
 * Runs a timed scythe swing for one player without a game-state gate. An Action press shows the
 * scythe and its trail, and SwingTime hides them after swingLength and re-arms canSwing after
 * coolDown more seconds. fill marks that cycle so HUD drives the ScytheHUD bar.
 */
using UnityEngine;
using System.Collections;

public class Scythe : MonoBehaviour
{
    public ScytheHUD hud;
    public GameObject scythe;
    public GameObject trail;
    bool fill;
    public float swingLength = 1;
    public float coolDown = 3;
    public int player = 2;
    public bool canSwing = true;

    void Start()
    {
        canSwing = true;
    }

    void Update()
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

    void HUD()
    {
        if (fill == true)
        {
            // At 0.9 per second over the default 4-second cycle, the value climbs from 0 to about
            // 3.6.
            hud.coolDown += 0.9f * Time.deltaTime;
        }

        else
        {
            hud.coolDown = 1;
        }
    }

    void Swing()
    {
        scythe.SetActive(true);
        trail.SetActive(true);
    }

    IEnumerator SwingTime()
    {
        fill = true;
        hud.coolDown = 0;

        yield return new WaitForSeconds(swingLength);

        scythe.SetActive(false);
        trail.SetActive(false);

        yield return new WaitForSeconds(coolDown);

        canSwing = true;
        fill = false;
    }
}
