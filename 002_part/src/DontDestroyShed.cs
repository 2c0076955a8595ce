/*
 * Keeps one persistent object across scene loads, removes it while build index 0 or 1 is active,
 * and toggles the hidden object according to the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroyShed : MonoBehaviour
{
    
    public static DontDestroyShed instance = null;
    public GameObject hidden;

    public bool hide;
    public int activeScene;
    public static DontDestroyShed Instance
    {
        get
        {
            return instance;
        }
    }
   

    void Start()
    {
        // Only the first instance to start keeps the static slot; a later copy destroys its own
        // object and returns before DontDestroyOnLoad.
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

    void Update()
    {
        
        if (SceneManager.GetActiveScene().buildIndex <= 1)
        {
            
            Destroy(this.gameObject);
        }

        // When hide is set, hidden stays active only while the active build index equals
        // activeScene; otherwise it is always switched back on.
        if (hide)
        {
            if (SceneManager.GetActiveScene().buildIndex != activeScene)
            {
               
                if (hidden.activeSelf)
                    hidden.SetActive(false);
                return;
            }
        }
       
        if (!hidden.activeSelf)
            hidden.SetActive(true);
      
    }
}
