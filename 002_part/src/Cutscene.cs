/*
 * Sets up the tutorial's opening or skips it. In a tutorial scene that has not yet started, Start
 * hides the herd, fuel gauge, HUD and cast, and a coroutine brings back the survivor, bounds and
 * mountainman. In any other scene, Start and every Update mark the tutorial finished at objective
 * 50. Update then swaps in the HUD, picks the play-area bounds by objective, and shows the arrow,
 * herd and gauge as fuel and progress allow.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cutscene : MonoBehaviour
{

    /// <summary>
    /// Static, so it survives scene loads: once true, reloading the tutorial scene skips the hiding
    /// in Start.
    /// </summary>
    public static bool started;
    public GameObject cutscenesurvivor;
    public GameObject bounds;
    public GameObject bigbounds;
    public GameObject mountainman;
    public GameObject hud;
    public GameObject herd;
    public GameObject gas;
    public GameObject arrow;

    public bool tutorial;

    // Use this for initialization
    void Start()
    {
        if (tutorial)
        {
            if (!started)
            {
                // Renamed so code that matches object names, as StreetCar does, sees it as
                // Player1.
                cutscenesurvivor.transform.name = "Player1";
                herd.transform.localPosition = new Vector3(0, -0.02302897f , 0.8459999f);
                herd.SetActive(false);
                gas.SetActive(false);
                hud.SetActive(false);
                    cutscenesurvivor.SetActive(false);
                    bounds.SetActive(false);
                    mountainman.SetActive(false);
                    StartCoroutine("Cinematic");
                }
        }
        else
        {
            started = true;
            TutorialQuest.started = true;
            TutorialQuest.objective = 50;
            TutorialQuest.finished = true;
            if (!herd.activeSelf)
            {
                herd.SetActive(true);
                gas.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The arrow appears once there is fuel and is destroyed when someone drives; after that
        // arrow tests false and the check skips it.
        if (Car.gas > 0)
        {
            if (arrow && !arrow.activeSelf)
            {
                arrow.SetActive(true);
            }
            if (Car.driver > 0 && Car.gas > 0 && Car.driver > 0)
            {
                Destroy(arrow);
            }
        }


        if (!tutorial)
        {
            started = true;
            TutorialQuest.started = true;
            TutorialQuest.objective = 50;
            TutorialQuest.finished = true;
            if (!herd.activeSelf)
            {
                herd.SetActive(true);
            }
        }
        if (started)
        {
            if (!hud.activeSelf)
            {
                hud.SetActive(true);
                Destroy(cutscenesurvivor);
            }

            // bigbounds applies before objective 28 and bounds from then on; each swap runs only
            // on a change.
            if (TutorialQuest.objective < 28)
            {
                if (!bigbounds.activeSelf)
                {
                    bounds.SetActive(false);
                    bigbounds.SetActive(true);
                }
            }
            else
            {
                if (bigbounds.activeSelf)
                {
                    bounds.SetActive(true);
                    bigbounds.SetActive(false);
                }
            }
        }


        if (TutorialQuest.objective > 26 && HerdSystem.time < 100 && !herd.activeSelf)
        {
            herd.SetActive(true);
        }

        if (Car.gas > 0 && !gas.activeSelf)
        {
            gas.SetActive(true);
        }
    }

    IEnumerator Cinematic()
    {
        yield return new WaitForSeconds(0f);
        cutscenesurvivor.SetActive(true);
        bounds.SetActive(true);
        mountainman.SetActive(true);
    }
}
