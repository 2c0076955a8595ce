/*
 * Runs the herd wave loop through static state that other scripts read. It counts time down to an
 * attack, spawns the herd prefab under this transform and tracks zomAmount. When zomAmount reaches
 * zero, Reset starts the next level. When another script sets fail, Failure restores the starting
 * values. Both end by raising the static reset flags for half a second and saving to each chosen
 * slot. Statics outlive scene loads, so started decides whether Start takes fresh marker values or
 * restores kept ones.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class HerdSystem : MonoBehaviour
{

    public static float cooldown = 0.5f;
    /// <summary>
    /// Seconds left before the herd arrives. AttractHerd and Home compare against it.
    /// </summary>
    public static float time = 180;

    public static int zomAmount = 2;
    public static int startZom = 2;
    /// <summary>
    /// Values loaded from the CSV, used by Reset and Failure to rebuild a wave.
    /// </summary>
    public static float startTime = 180;

    public static int startLevel = 1;
    public static int level = 1;

    bool spawned = false;
    bool flash = false;

    public TextMesh text;

    [DontSaveMember]
    public GameObject zombies;
    [DontSaveMember]
    public GameObject herd;
    [DontSaveMember]
    public GameObject start;
    [DontSaveMember]
    public GameObject empezar;

    [DontSaveMember]
    public GameObject clear;
    [DontSaveMember]
    public GameObject despejado;

    [DontSaveMember]
    public GameObject destroyed;
    [DontSaveMember]
    public GameObject destruido;

    public static bool fail = false;

    [DontSaveMember]
    public ObjectiveZoom zoom;

    bool setObj = false;

    [DontSaveMember]
    public GameObject beep;

    [DontSaveMember]
    public TextMesh wave;
    [DontSaveMember]
    public TextMesh zombiewave;
    [DontSaveMember]
    public GameObject waveMarker;

    /// <summary>
    /// Marker height and scale shared with MarkerPos, which mirrors them in other scenes.
    /// </summary>
    public static float markerpos;
    public static Vector3 markersize;

    public static int currentTime;

    public static bool started = false;
    bool enoughplayers = false;

    /// <summary>
    /// Player count that zomAmount was last scaled for. Zero forces the next rescale.
    /// </summary>
    public static int setZom = 0;

    bool approachtitle = false;

    [DontSaveMember]
    public GameObject approach;
    [DontSaveMember]
    public GameObject acerca;

    public static bool underattack = false;
    public static float attacktimer;

    [DontSaveMember]
    public GameObject uAttack;
    [DontSaveMember]
    public GameObject bAtaque;

    public SaveLoadUtility slu;
    [DontSaveMember]
    public GameObject saveicon;

    void Start()
    {
        // On the first run it takes the marker's scene values. Later runs put back the kept
        // position and scale.
        if (started == false)
        {
            markerpos = waveMarker.transform.localPosition.y;
            markersize = waveMarker.transform.localScale;

            if (Game.newGame == true)
            {
                ReadCSV();
            }
        }

        else
        {
            waveMarker.transform.localPosition = new Vector3(waveMarker.transform.localPosition.x, markerpos, waveMarker.transform.localPosition.z);
            waveMarker.transform.localScale = markersize;
        }
    }

    void ReadCSV()
    {
        CSVTable table = transform.GetComponent<CSVTable>();
        if (table)
        {
            // Decimals use the invariant culture. The two int.Parse calls use the current culture.
            time = float.Parse(table.Find_id("Herd_Time").value, CultureInfo.InvariantCulture);
            cooldown = float.Parse(table.Find_id("Herd_Speed").value, CultureInfo.InvariantCulture);
            level = int.Parse(table.Find_id("Herd_Level").value);
            zomAmount = int.Parse(table.Find_id("Herd_Zombie_Amount").value);

            startZom = zomAmount;
            startTime = time;
            startLevel = level;

            // A wave holds startZom times level zombies. For example, an amount of 2 at level 3
            // gives 6.
            zomAmount = startZom * level;
        }
    }

    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(1.5f);

        if (Game.language <= 1)
        {
            start.SetActive(true);
        }
        if (Game.language == 2)
        {
            empezar.SetActive(true);
        }

        yield return new WaitForSeconds(3);

        start.SetActive(false);
        empezar.SetActive(false);
    }

    IEnumerator HerdAproaches()
    {
        if (Game.language <= 1)
        {
            approach.SetActive(true);
        }
        if (Game.language == 2)
        {
            acerca.SetActive(true);
        }

        yield return new WaitForSeconds(3);

        approach.SetActive(false);
        acerca.SetActive(false);
    }

    IEnumerator ShowObjective()
    {
        zoom.targetXPos = 0;
        zoom.targetYPos = 0;
        zoom.targetZPos = 0.4f;
        yield return new WaitForSeconds(4);
        zoom.targetXPos = zoom.startX;
        zoom.targetYPos = zoom.startY;
        zoom.targetZPos = zoom.startZ;
    }

    void Update()
    {
        // Keeps TrackTotal.herd at the largest wave size seen.
        if(zomAmount > TrackTotal.herd)
        {
            TrackTotal.herd = zomAmount;
        }

        if (Monolith.endgame == true)
        {
            start.SetActive(false);
            empezar.SetActive(false);
            clear.SetActive(false);
            despejado.SetActive(false);
            destroyed.SetActive(false);
            destruido.SetActive(false);
            GameObject.Destroy(waveMarker);
            GameObject.Destroy(gameObject);
        }

        // The save utility and save icon are looked up lazily. The icon is looked up only in build
        // index 2.
        if (!slu)
        {
            GameObject systemObj = GameObject.Find("Game/SYSTEM");

            if (systemObj)
            {
                slu = systemObj.GetComponent<SaveLoadUtility>();
            }
        }

        if (!saveicon)
        {
            if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                GameObject iconObj = GameObject.Find("Cameras/HUD CAM/Save");

                if (iconObj)
                {
                    saveicon = iconObj;
                }
            }
        }

        wave.text = level.ToString();
        zombiewave.text = zomAmount.ToString();
        // Remap is given the range startTime..0 and the target range -0.19..0.23, so the marker
        // moves as time runs down.
        markerpos = (time.Remap(startTime, 0, -0.19f, 0.23f));

        waveMarker.transform.localPosition = new Vector3(waveMarker.transform.localPosition.x, markerpos, waveMarker.transform.localPosition.z);

        // Play needs at least one of the four players alive.
        if (!MapChooser.player1Dead || !MapChooser.player2Dead || !MapChooser.player3Dead || !MapChooser.player4Dead)
        {
            enoughplayers = true;
        }
        else
        {
            enoughplayers = false;
        }

        // The first wave waits until the tutorial objective is past 26. started stops StartGame
        // from running again.
        if (started == false && enoughplayers == true && TutorialQuest.objective > 26)
        {
            StartCoroutine("StartGame");
            started = true;
        }

        if (fail == true)
        {
            // fail is consumed here, so Failure runs once for each time it is set.
            StartCoroutine("Failure");
            fail = false;
        }

        if (time > 0 && started == true)
        {
            // Home level slows the countdown. At level 2, 180 counted seconds take 240 real
            // seconds. Any other Home.level leaves time unchanged.
            if (Home.level == 1)
            {
                time -= Time.deltaTime;
            }
            if (Home.level == 2)
            {
                time -= Time.deltaTime * 0.75f;
            }
            if (Home.level == 3)
            {
                time -= Time.deltaTime * 0.5f;
            }
            text.text = Mathf.Round(time).ToString();
            if (time > 9)
            {
                text.color = new Color(0, 0, 0);
                waveMarker.transform.localScale = markersize;
            }
            else
            {
                // In the last 9 seconds, Flash alternates the text colour and the marker size.
                Flash();
            }
            text.fontSize = 200;
        }
        else
        {
            // At zero, or before start, the marker doubles and the text shows the remaining count.
            waveMarker.transform.localScale = markersize * 2;
            if (Game.language <= 1)
            {
                text.fontSize = 80;
                text.text = "DEFEND\nTHE CAMP: " + zomAmount;
            }
            else if (Game.language == 2)
            {
                text.fontSize = 70;
                text.text = "DEFIENDE EL\nCAMPAMENTO: " + zomAmount;
            }
        }

        // Above 30 seconds, a change in active players rescales the wave. For example, startZom 2
        // with 3 players at level 2 gives 12.
        if (time > 30 && PlayerManager.playersactive != setZom && PlayerManager.playersactive > 0)
        {
            zomAmount = startZom * PlayerManager.playersactive * level;
            setZom = PlayerManager.playersactive;
        }

        if (zomAmount <= 0)
        {
            zomAmount = 0;

            // Reset raises zomAmount before its first yield. With startZom above zero, this starts
            // it only once per cleared wave.
            StartCoroutine("Reset");
        }

        if (time < 15 && spawned == false)
        {
            if (approachtitle == false)
            {
                StartCoroutine("HerdAproaches");
                approachtitle = true;
            }
            // The herd prefab is parented here so the whole wave can be removed by destroying it.
            // spawned keeps this to one herd per wave.
            herd = Instantiate(zombies, transform.localPosition, Quaternion.identity) as GameObject;
            herd.transform.parent = transform;

            if (TutorialQuest.objective < 30 || TutorialQuest.finished == true)
            {
                // The herd direction is random, except during the unfinished tutorial from
                // objective 30 on, where it is fixed at 140 degrees.
                transform.localEulerAngles = new Vector3(0, Random.Range(0, 360), 0);
            }
            else
            {
                transform.localEulerAngles = new Vector3(0, 140, 0);
            }
            spawned = true;
        }

        if (time < 10)
        {
            if (setObj == false)
            {
                StartCoroutine("ShowObjective");
                setObj = true;
            }
        }
        else
        {
            // Clearing setObj once time goes back above 10 lets the objective zoom play again next
            // wave.
            setObj = false;
        }

        // The attack banner shows only away from map 0 and before the last 15 seconds. attacktimer
        // ends the alert after 10 seconds of accumulated time.
        if (underattack == true && MapManager.currentMap != 0 && time > 15)
        {
            if (attacktimer < 10)
            {
                attacktimer += 1 * Time.deltaTime;
            }
            else
            {
                underattack = false;
            }
            if (Game.language <= 1)
            {
                if (uAttack.activeSelf == false)
                {
                    uAttack.SetActive(true);
                }
            }
            if (Game.language == 2)
            {
                if (bAtaque.activeSelf == false)
                {
                    bAtaque.SetActive(true);
                }
            }
        }
        else
        {
            uAttack.SetActive(false);
            bAtaque.SetActive(false);
        }

    }

    IEnumerator Reset()
    {
        // Sets the next level's numbers at once. started, approachtitle and the herd are handled
        // after the 3-second banner.
        level++;
        time = startTime;
        setZom = 0;
        zomAmount = startZom * level;
        spawned = false;
        underattack = false;

        if (Game.language <= 1)
        {
            clear.SetActive(true);
        }
        if (Game.language == 2)
        {
            despejado.SetActive(true);
        }

        yield return new WaitForSeconds(3);

        clear.SetActive(false);
        despejado.SetActive(false);
        // The enemy reset flags stay up for half a second, then drop, so each enemy type sees
        // them.
        DeadZombie.reset = true;
        ZombieController.reset = true;
        Incubator.reset = true;
        Screecher.reset = true;
        Abomination.reset = true;
        // started false makes Update replay StartGame and restart the countdown from startTime.
        started = false;
        approachtitle = false;

        Destroy(herd);

        yield return new WaitForSeconds(.5f);

        DeadZombie.reset = false;
        Abomination.reset = false;
        Incubator.reset = false;
        Screecher.reset = false;
        ZombieController.reset = false;

        yield return new WaitForSeconds(3);

        saveicon.SetActive(true);

        yield return new WaitForSeconds(.5f);

        // Saves each chosen slot only after the tutorial is finished and not on PS4. SaveSlot runs
        // before every SaveGame.
        if (slu && TutorialQuest.finished == true && Platform.PS4 == false)
        {
            if (Game.saveA == true)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveA);
            }
            if (Game.saveB == true)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveB);
            }
            if (Game.saveC == true)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveC);
            }
        }

        saveicon.SetActive(false);
    }

    IEnumerator Failure()
    {
        if (Game.language <= 1)
        {
            destroyed.SetActive(true);
        }
        if (Game.language == 2)
        {
            destruido.SetActive(true);
        }

        underattack = false;

        yield return new WaitForSeconds(3);

        // Unlike Reset, failure goes back to the starting level, time and wave size.
        level = startLevel;
        time = startTime;
        setZom = 0;
        zomAmount = startZom;
        spawned = false;
        destroyed.SetActive(false);
        destruido.SetActive(false);
        DeadZombie.reset = true;
        Abomination.reset = true;
        Incubator.reset = true;
        Screecher.reset = true;
        ZombieController.reset = true;

        Destroy(herd);

        underattack = false;

        PlayerManager.reset = true;
        MapManager.targetMap = 0;

        // Marking all players dead makes enoughplayers false, so no new wave starts until a player
        // is alive again.
        MapChooser.player1Dead = true;
        MapChooser.player2Dead = true;
        MapChooser.player3Dead = true;
        MapChooser.player4Dead = true;

        started = false;

        yield return new WaitForSeconds(.5f);

        DeadZombie.reset = false;
        Abomination.reset = false;
        Incubator.reset = false;
        Screecher.reset = false;
        ZombieController.reset = false;

        yield return new WaitForSeconds(3);

        saveicon.SetActive(true);

        yield return new WaitForSeconds(.5f);

        if (slu&&TutorialQuest.finished == true && Platform.PS4 == false)
        {
            if (Game.saveA == true)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveA);
            }
            if (Game.saveB == true)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveB);
            }
            if (Game.saveC == true)
            {
                slu.SaveSlot();
                slu.SaveGame(slu.saveC);
            }
        }

        saveicon.SetActive(false);
    }

    void Flash()
    {
        // The flash guard allows one Cool blink cycle at a time.
        if (flash == false)
        {
            StartCoroutine("Cool");
            flash = true;
        }
    }

    IEnumerator Cool()
    {
        yield return new WaitForSeconds(0.5f);
        // Each cycle lasts one second: red at normal size, then black at double size.
        text.color = new Color(1, 0, 0);
        waveMarker.transform.localScale = markersize * 1;
        yield return new WaitForSeconds(0.5f);
        text.color = new Color(0, 0, 0);
        waveMarker.transform.localScale = markersize * 2;
        flash = false;
    }
}
