/*
 * A persistent loading overlay kept as a single instance across scene loads. Awake records the
 * active scene as the target, hides the cursor and destroys any duplicate. Update makes the
 * overlay opaque while the active scene differs from targetScene and clear once it matches. The
 * overlay removes itself in scenes with build index 5 or above.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Text load;
    public Transform loadSpin;
    public Image bg;
    float alpha;
    float spin;

    public static int targetScene = 0;

    private static Loading instance;
    public static Loading Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // Each new copy records its own scene before the duplicate check, so targetScene follows
        // the latest scene that contains this overlay.
        targetScene = SceneManager.GetActiveScene().buildIndex;
        Cursor.visible = false;
        // A second instance destroys itself and skips DontDestroyOnLoad, so only the first
        // survives scene changes.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if(SceneManager.GetActiveScene().buildIndex >= 5)
        {
            Destroy(gameObject);
        }
        // Other scripts set targetScene before loading, so the overlay stays up until that scene
        // is active.
        if(SceneManager.GetActiveScene().buildIndex != targetScene)
        {
            alpha = 1;
        } else
        {
            alpha -= 0.05f * Time.deltaTime;
            alpha = 0;
        }
        bg.color = new Color(0,0,0, alpha);
        load.color = new Color(1, 1, 1, alpha);
    }
}
