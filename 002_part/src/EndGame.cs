/*
 * Drives the end screen. It shows the winner text from the static survived flag, and the first
 * player's vertical axis moves between restart (0) and quit (1) with a tone. Start or Action
 * confirms: restart reloads scene 2 or 3 depending on single, and quit loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{
    int menu;
    bool moved;
    public AudioClip toneA;
    public AudioClip toneB;
    AudioSource sound;
    public Text winner;
    public Text restart;
    public Text quit;
    /// <summary>
    /// Set true by GameManager when the escape is complete, and cleared each time this screen
    /// starts.
    /// </summary>
    public static bool survived;
    public GameObject loading;
    /// <summary>
    /// Chooses the singular win text and makes restart load scene 2 instead of scene 3.
    /// </summary>
    public bool single;

    public static bool end;
    // Start is called before the first frame update
    void Start()
    {
        survived = false;
        sound = GetComponent<AudioSource>();
        end = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (survived)
        {
            if(single)
            {
                winner.text = "SURVIVOR WIN";
            } else
            {
                winner.text = "SURVIVORS WIN";
            }
        } else
        {
            winner.text = "THE HERD WINS";
        }

        // The moved latch allows one step per push. The axis must return to exactly 0 before
        // another step is taken.
        if (Input.GetAxis("P1_Vertical") > 0 && !moved)
        {
            menu--;
            moved = true;
            sound.clip = toneB;
            sound.Play();
        }
        if (Input.GetAxis("P1_Vertical") == 0)
        {
            moved = false;
        }
        if (Input.GetAxis("P1_Vertical") < 0 && !moved)
        {
            menu++;
            moved = true;
            sound.clip = toneB;
            sound.Play();
        }

        // Before either scene load, TheHerd.started is cleared and the loading overlay is shown.
        if (Input.GetButtonDown("Start") || Input.GetButtonDown("P1_Action"))
        {
            sound.clip = toneA;
            sound.Play();
            if (menu == 0)
            {
                
                loading.SetActive(true);
                TheHerd.started = false;
                if(single)
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene(2);
                }
                else
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene(3);
                }
            }
            else if (menu == 1)
            {
                TheHerd.started = false;
                loading.SetActive(true);
                UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            }
            
        }
        Menu();
    }

    /// <summary>
    /// Applies the highlight, then wraps the index. For example, pressing down at 1 gives 2, which
    /// nothing highlights until it wraps to 0 at the end of this call.
    /// </summary>
    void Menu()
    {
        if (menu == 0)
        {

            restart.fontSize = 30;
            restart.color = new Color(1, 1, 1);
            quit.fontSize = 20;
            quit.color = new Color(0.3f, 0.3f, 0.3f);
        }
        if (menu == 1)
        {

            quit.fontSize = 30;
            quit.color = new Color(1, 1, 1);
            restart.fontSize = 20;
            restart.color = new Color(0.3f, 0.3f, 0.3f);
        }
        if (menu > 1)
        {
            menu = 0;
        }
        if (menu < 0)
        {
            menu = 1;
        }
    }
}
