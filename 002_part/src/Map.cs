/*
 * In build index 2, shows the map while player one's pad flag is set and the game is not paused.
 * Once the tutorial passes objective 32, it also sets the static started flag after three seconds.
 * Otherwise the map is hidden, except past objective 32 before started is set, when it is left as
 * it is.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Map : MonoBehaviour {

    public GameObject map;
    public static bool started;
    
	void Start ()
    {
	
	}
	
	void Update ()
    {
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            if (Players.p1Pad && PauseScreen.paused == false)
            {
                if (!map.activeSelf)
                {
                    map.SetActive(true);
                }

                if (started == false)
                {
                    if (TutorialQuest.objective > 32)
                    {
                        // started stays false during the wait, so a new Starter begins each frame
                        // until one finishes. Each only sets the same flag.
                        StartCoroutine("Starter");
                    }
                }
            }

            else
            {
                if (TutorialQuest.objective > 32)
                {
                    if (started == true)
                    {          
                        if (map.activeSelf)
                        {
                            map.SetActive(false);
                        }
                    }                    
                }

                else
                {
                    if (map.activeSelf)
                    {
                        map.SetActive(false);
                    }
                }
            }
        }
    }

    IEnumerator Starter()
    {
        yield return new WaitForSeconds(3);

        if (started == false)
        {
            started = true;
        }
    }
}
