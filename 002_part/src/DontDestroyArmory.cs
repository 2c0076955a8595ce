/*
 * Holds a single armory object that survives scene loads. The first Start to run stores itself in
 * the static instance and calls DontDestroyOnLoad; any later copy destroys its own GameObject.
 * Each frame the object destroys itself when the active build index is 1 or lower. With hide set,
 * hidden is active only while the build index equals activeScene; without it, hidden is forced
 * active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroyArmory : MonoBehaviour
{
    public GameObject hidden;

    public bool hide;
    public int activeScene;
    public static DontDestroyArmory instance = null;

	public static DontDestroyArmory Instance
	{
		get { return instance; }
	}

	void Start()
	{	
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(gameObject);
	
	}

    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex <= 1)
        {
            // The destruction waits until the end of the frame, so the visibility checks below
            // still run this frame.
            Destroy(gameObject);
        }
        if(hide == true)
        {
            if(SceneManager.GetActiveScene().buildIndex != activeScene)
            {
                if (hidden.activeSelf == true)
                {
                    hidden.SetActive(false);
                }
            }
            else
            {
                if (hidden.activeSelf == false)
                {
                    hidden.SetActive(true);
                }
            }
        }
        else
        {
            if (hidden.activeSelf == false)
                {
                    hidden.SetActive(true);
                }
        }
    }
}
