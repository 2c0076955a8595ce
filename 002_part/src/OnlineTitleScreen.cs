/*
 * Online title menu that fades in its title and two buttons. The first player's vertical axis
 * toggles between host (0) and join (1) with a tone. Confirming sets Waiting.host and loads scene
 * 5, while Cancel loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class OnlineTitleScreen : MonoBehaviour
{
    float alpha;
    float menuAlpha;
    public Image title;
    public Image startG;
    public Sprite startGHLT;
    public Sprite startGDES;

    public Image join;
    public Sprite joinHLT;
    public Sprite joinDes;
    
    int menu;
    bool moved;
    public GameObject loading;
    public AudioClip toneA;
    public AudioClip toneB;
    AudioSource sound;

    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();
        alpha = 0.0f;
        menuAlpha = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Called before input is read, so an index stepped to -1 or 2 this frame is wrapped only
        // on the next frame. A confirm in that same frame matches neither option.
        Menu();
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

        if (Input.GetButtonDown("Start") || Input.GetButtonDown("P1_Action"))
        {
            // The fades restart from zero before the new scene is loaded.
            alpha = 0;
            menuAlpha = 0;
            sound.clip = toneA;
            sound.Play();
            if (menu == 0)
            {
                
                // Host and join load the same scene 5, and Waiting.host tells that scene which
                // role was chosen.
                Waiting.host = true;
                loading.SetActive(true);
                SceneManager.LoadScene(5);
            }
            else if (menu == 1)
            {
                Waiting.host = false;
                loading.SetActive(true);
                SceneManager.LoadScene(5);
            }
            
        }

        if (Input.GetButtonDown("Cancel"))
        {
            loading.SetActive(true);
            sound.clip = toneA;
            sound.Play();
            SceneManager.LoadScene(1);
        }

        menuAlpha += 0.5f * Time.deltaTime;
        alpha += 0.05f * Time.deltaTime;
        menuAlpha += 0.5f * Time.deltaTime;
        // The multipliers speed up each fade. alpha grows by 0.05 per second, so with ×3 the title
        // is fully visible after about 6.7 seconds.
        title.color = new Color(1, 1, 1, alpha * 3);
        startG.color = new Color(1, 1, 1, menuAlpha * 3);
        // Join uses ×2 and start uses ×3, so the start button becomes opaque before join.
        join.color = new Color(1, 1, 1, menuAlpha * 2);
    }

    /// <summary>
    /// Swaps the highlighted and plain sprites for the current index, then wraps out-of-range
    /// values: 2 becomes 0 and -1 becomes 1.
    /// </summary>
    void Menu()
    {
        if (menu == 0)
        {

            startG.sprite = startGHLT;
            join.sprite = joinDes;
        }
        if (menu == 1)
        {


            startG.sprite = startGDES;
            join.sprite = joinHLT;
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
