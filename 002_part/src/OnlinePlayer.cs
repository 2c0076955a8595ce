/*
 * Online character select. Before a pick, the first player's horizontal axis cycles through four
 * characters, Cancel returns to scene 0, and Action or Start stores the choice on player's
 * ChosenOnline. After a pick, Start sets the started flags and the "press start" image fades in.
 * Once TheHerd.started is true, the overlay fades out and the grid is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
public class OnlinePlayer : MonoBehaviour
{
    /// <summary>
    /// Static so OnlineSelector can highlight the matching slot.
    /// </summary>
    public static int choice = 0;
    int prev;
    int next;
    bool moved;
    public Image bg;
    public Image title;
    public Image pressStart;
    public GameObject grid;
    public Image chosenChar;
    public GameObject[] players;

    public Sprite[] characters;
    float alpha;
    /// <summary>
    /// Static so OnlineSelector knows when to switch from the moving cursor to the fixed mark.
    /// </summary>
    public static bool selected;
    float readyAlpha = 0f;
    bool ready;
    public GameObject player;
    TheHerdOnline game;

    // Start is called before the first frame update
    void Start()
    {
        // TheHerdOnline must be on this same object.
        game = GetComponent<TheHerdOnline>();
        alpha = bg.color.a;
        readyAlpha = 0f;
        choice = 0;
        selected = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The branch is chosen before the select check below. A Start press that selects a
        // character therefore cannot also start the game in the same frame.
        if (!selected)
        {
            Navigate();
            if (Input.GetButtonDown("Cancel"))
            {
                Loading.targetScene = 0;
                SceneManager.LoadScene(0);
            }
        }
        else
        {
            if (Input.GetButtonDown("Start"))
            {
                game.started = true;
                TheHerd.started = true;
            }
            // Fades in at 0.5 per second, reaching 1 in about 2 seconds, and only until the game
            // starts.
            if (readyAlpha < 1 && !TheHerd.started)
            {
                readyAlpha += 0.5f * Time.deltaTime;
            }
        }
        if (TheHerd.started)
        {
            readyAlpha -= 0.5f * Time.deltaTime;
        }
        // Runs after Navigate in the same frame, so the character picked is the one just navigated
        // to.
        if (Input.GetButtonDown("P1_Action") && !selected || Input.GetButtonDown("Start") && !selected)
        {
            player.GetComponent<ChosenOnline>().choice = choice;
            selected = true;
        }
        if (TheHerd.started)
        {
            // The background, portrait and title fade at 0.5 per second after the start.
            if (alpha > 0)
            {
                alpha -= 0.5f * Time.deltaTime;
            }
            grid.SetActive(false);
        }
        else
        {
            grid.SetActive(true);
        }
        bg.color = new Color(0, 0, 0, alpha);
        chosenChar.color = new Color(1, 1, 1, alpha);
        title.color = new Color(1, 1, 1, alpha);
        pressStart.color = new Color(1, 1, 1, readyAlpha);
    }

    /// <summary>
    /// Treats the four characters as a ring: each choice sets its prev and next neighbours and
    /// shows its sprite. For example, choice 0 with left pressed becomes 3. characters needs at
    /// least four sprites.
    /// </summary>
    void Navigate()
    {
        if (choice == 0 )
        {
            prev = 3;
            next = 1;
            chosenChar.sprite = characters[0];
        }
        if (choice == 1 )
        {
            prev = 0;
            next = 2;
            chosenChar.sprite = characters[1];
        }
        if (choice == 2 )
        {
            prev = 1;
            next = 3;
            chosenChar.sprite = characters[2];
        }
        if (choice == 3)
        {
            prev = 2;
            next = 0;
            chosenChar.sprite = characters[3];
        }

        // move across characters
        if (Input.GetAxis("P1_Horizontal") < 0 && !moved)
        {
            choice = prev;
            moved = true;
        }
        // The latch opens only when the axis reads exactly 0, so one push moves one step.
        if (Input.GetAxis("P1_Horizontal") == 0 && moved)
        {
            moved = false;
        }
        if (Input.GetAxis("P1_Horizontal") > 0 && !moved)
        {
            choice = next;
            moved = true;
        }
    }
}
