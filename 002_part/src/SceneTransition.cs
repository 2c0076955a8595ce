/*
 * Runs a loading-screen transition between scenes. When targetScene differs from the active
 * scene's build index, it slides the load and overlay Transitions in, autosaves to the selected
 * slot when leaving scene 2, starts an async load and scales bar by its progress. Once the scenes
 * match, it slides both out (target -3) and collapses bar once load.currentPos passes -2; in rogue
 * mode this waits for MapManager.started and the Generate coroutine. It also toggles eng/spa from
 * Game.language, and LateUpdate autosaves once per shard, recording each in a static flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour
{
    public GameObject cam;
    public SaveLoadUtility slu;
    public GameObject bar;
    public GameObject eng, spa;
    /// <summary>
    /// Set together with starting LoadALevel so the load begins only once, and it turns on
    /// progress-driven bar scaling.
    /// </summary>
    bool loading = false;
    bool started = false;
    /// <summary>
    /// LateUpdate clears this each frame, so at most one shard autosave runs per LateUpdate; any
    /// others follow on later frames.
    /// </summary>
    bool saved = false;
    public Transition load;
    public Transition overlay;
    public int targetScene = 2;
    public bool rogue = false;

    /// <summary>
    /// Static, so they survive scene loads and stop a shard's autosave from repeating.
    /// </summary>
    public static bool cave;
    public static bool crypt;
    public static bool hospital;

    AsyncOperation async;
    public GameObject saveicon;


    /// <summary>
    /// StartCoroutine runs this synchronously up to the yield, so async is assigned before loading
    /// becomes true and Update reads async.progress.
    /// </summary>
    IEnumerator LoadALevel(int levelName)
    {
        async = SceneManager.LoadSceneAsync(levelName);

        yield return async;
    }

	// Use this for initialization
	void Awake () {
        // Matching the active scene keeps the transition idle until targetScene is changed
        // elsewhere.
        targetScene = SceneManager.GetActiveScene().buildIndex;
	}


    IEnumerator SaveIcon()
    {
        saveicon.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        saveicon.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        //LANGUAGE SWITCH
        if (Game.language <= 1)
        {
            // Language values of 1 or below show eng and hide spa, 2 does the reverse, and any
            // other value leaves both unchanged.
            if (!eng.activeSelf)
            {
                eng.SetActive(true);
            }
            
            if (spa.activeSelf)
            {
                spa.SetActive(false);
            }
        }
        else if (Game.language == 2)
        {
            if (eng.activeSelf)
            {
                eng.SetActive(false);
            }

            if (!spa.activeSelf)
            {
                spa.SetActive(true);
            }
        }

        if (SceneManager.GetActiveScene().buildIndex != targetScene)
        {   
            //Make loading screen
            load.targetPos = 0.0f;
            overlay.targetPos = 0.0f;

            // Waits until the load screen has slid fully in (currentPos about 0, with a 0.001
            // tolerance) so saving and the scene switch happen behind it.
            if (!loading && load.currentPos >= -0.001f)
            {

                // Saves only when leaving build index 2, with slu assigned and not on PS4; the
                // first set flag among saveA, saveB and saveC picks the slot.
                if (SceneManager.GetActiveScene().buildIndex == 2 && slu && !saved && !Platform.PS4)
                {
                    StartCoroutine("SaveIcon");

                    if (Game.saveA)
                    {
                        slu.SaveSlot();
                        slu.SaveGame(slu.saveA);
                    }
                    else if (Game.saveB)
                    {
                        slu.SaveSlot();
                        slu.SaveGame(slu.saveB);
                    }
                    else if (Game.saveC)
                    {
                        slu.SaveSlot();
                        slu.SaveGame(slu.saveC);
                    }

                    saved = true;
                }



                StartCoroutine("LoadALevel", targetScene);
                loading = true;
            }


            MapChooser.loading = true;
        }

        else if (!rogue)
        {
            // started stays false outside rogue mode, so the bar is reset to full width every
            // frame and then zeroed once the screen has passed -2.
            if (!started) bar.transform.localScale = new Vector3(1, bar.transform.localScale.y, bar.transform.localScale.z);
            loading = false;

            load.targetPos = -3;
            overlay.targetPos = -3;
            if (load.currentPos <= -2.0f) bar.transform.localScale = new Vector3(0, bar.transform.localScale.y, bar.transform.localScale.z);
        }

        else
        {
            if (!started) bar.transform.localScale = new Vector3(1, bar.transform.localScale.y, bar.transform.localScale.z);

            // started latches so Generate starts only once after the map reports it has started.
            if (MapManager.started && !started)
            {
                StartCoroutine("Generate");
                started = true;
            }

            if (load.currentPos <= -2.0f) bar.transform.localScale = new Vector3(0, bar.transform.localScale.y, bar.transform.localScale.z);
        }
        

        if (loading)
        {
            // Progress stops at 0.9 until activation, so adding 0.1 lets the bar reach full width;
            // progress 0.45 gives a scale of 0.55.
            bar.transform.localScale = new Vector3(async.progress + 0.1f, bar.transform.localScale.y, bar.transform.localScale.z);
        }		
	}

    void LateUpdate()
    {
        saved = false;

        //AUTOSAVE ON SHARD GRAB
        if (SceneManager.GetActiveScene().buildIndex == 2 && Shards.cave && !cave && slu && !saved && !Platform.PS4)
        {
            StartCoroutine("SaveIcon");

            if (Game.saveA)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveA);
            }
            else if (Game.saveB)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveB);
            }
            else if (Game.saveC)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveC);
            }

            saved = true;

            cave = true;
        }

        if (SceneManager.GetActiveScene().buildIndex == 2 && Shards.crypt && !crypt && slu && !saved && !Platform.PS4)
        {
            StartCoroutine("SaveIcon");

            if (Game.saveA)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveA);
            }
            else if (Game.saveB)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveB);
            }
            else if (Game.saveC)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveC);
            }

            saved = true;

            crypt = true;
        }

        if (SceneManager.GetActiveScene().buildIndex == 2 && Shards.hospital && !hospital && slu && !saved && !Platform.PS4)
        {
            StartCoroutine("SaveIcon");

            if (Game.saveA)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveA);
            }
            else if (Game.saveB)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveB);
            }
            else if (Game.saveC)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveC);
            }

            saved = true;

            hospital = true;
        }
    }

    /// <summary>
    /// After half a second it sends the screens out; bar collapse here is checked once, and the
    /// rogue branch of Update keeps checking on later frames.
    /// </summary>
    IEnumerator Generate()
    {
        yield return new WaitForSeconds(0.5f);

        loading = false;

        load.targetPos = -3;
        overlay.targetPos = -3;
        if (load.currentPos <= -2.0f) bar.transform.localScale = new Vector3(0, bar.transform.localScale.y, bar.transform.localScale.z);
        
    }
}
