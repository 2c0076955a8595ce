/*
 * Keeps on-screen widgets in step with static game state by polling it in every Update and
 * switching GameObjects, object names, materials, sprites and text to match. The state comes from
 * static fields on other classes: home health, gas, the herd timer, each player's control scheme,
 * trigger flag and loaded bullets, the current driver and the current map. No component needs
 * calls from outside, so each frame's result depends only on those values at that moment. Most
 * components choose between paired objects or strings by Game.language, with 0 or 1 picking the
 * first of each pair and 2 the second. Flashing and blinking use InvokeRepeating, with a flag that
 * stops the repeat from being registered twice. Labels re-reads its text on start, when it is
 * re-enabled and while the shared static reset flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Shows a warning object while the BuildHealth on the scene object named "Home" has health below
/// 3, and hides it again at 3 or more.
/// </summary>
public class HouseDanger : MonoBehaviour
{
	/// <summary>
	/// Used when Game.language is 0 or 1; peligro is the object used when it is 2.
	/// </summary>
	public GameObject danger;
	public GameObject peligro;
    public BuildHealth home;

	void Start ()
    {

    }
	
	void Update ()
    {
        // The lookup is done lazily here because Start is empty. It runs only while the reference
        // is unset, so GameObject.Find normally runs once; if the BuildHealth is destroyed,
        // Unity's overloaded null check reports it as null and it is looked up again.
        if (home == null)
        {
            GameObject theHome = GameObject.Find("Home");
            home = theHome.GetComponent<BuildHealth>();
        }
        // The test is strict: health 2 shows the warning, health 3 hides it.
        if (home.health < 3)
        {
            // The activeSelf check means SetActive is called only when the state really changes. A
            // language value above 2 matches neither test, so neither object is touched.
            if (Game.language <= 1 && danger.activeSelf == false)
            {
                danger.SetActive(true);
            }
            if (Game.language == 2 && peligro.activeSelf == false)
            {
                peligro.SetActive(true);
            }
        }
        else
        {
            // Only the object for the current language is hidden here, mirroring the show branch
            // above.
            if (Game.language <= 1 && danger.activeSelf == true)
            {
                danger.SetActive(false);
            }
            if (Game.language == 2 && peligro.activeSelf == true)
            {
                peligro.SetActive(false);
            }
        }
    }
}

/// <summary>
/// Drives a health bar from the static Home.health. Its X scale shows the amount, its material
/// shows a colour band, and the renderer flashes at health 1 or less. A danger object is shown when
/// health is low while the herd timer is running down.
/// </summary>
public class HouseHealth : MonoBehaviour
{
    /// <summary>
    /// The bar's local X scale for this frame, capped at 0.07.
    /// </summary>
    private float scale;
    public Renderer healthbarcolor;
    public Material zero;
    public Material one;
    public Material two;
    public Material three;
    public Material four;
    public GameObject health;
	public GameObject danger;
	public GameObject peligro;
    /// <summary>
    /// True while the FlashOn/FlashOff repeats are registered; it stops a new pair from being added
    /// every frame.
    /// </summary>
    private bool flash;

    void Start ()
    {

	}
	
	void Update ()
    {
        // The result is capped at 0.07 on the next line, so the bar's X scale never goes above
        // that even if Remap returns more.
        scale = Home.health.Remap(0f, Home.healthMax, 0f, 0.07f);
        if (scale > 0.07f) scale = 0.07f;
        // ColorCode, which also toggles the danger objects, runs only when a renderer is assigned.
        // The width update below runs either way.
        if (healthbarcolor)
        {
            ColorCode();
        }
        // Only X is replaced; Y and Z are copied from the current scale so the bar keeps its
        // height and depth.
        health.transform.localScale = new Vector3(scale, health.transform.localScale.y, health.transform.localScale.z);
    }

    /// <summary>
    /// FlashOff and FlashOn are called by name through InvokeRepeating, so they must keep these
    /// names.
    /// </summary>
    void FlashOff()
    {
        healthbarcolor.enabled = false;
    }

    void FlashOn()
    {
        healthbarcolor.enabled = true;
    }

    /// <summary>
    /// Handles three separate jobs in turn: the flash timers, the danger objects and the colour
    /// band. All three read Home.health independently.
    /// </summary>
    void ColorCode()
    {
        // At health 1 or less, FlashOn fires at 0, 0.5, 1.0 s and so on, and FlashOff fires at
        // 0.25, 0.75 s and so on. This leaves the renderer visible for a quarter second, then
        // hidden for a quarter second.
        if (Home.health <= 1)
        {
            if (flash == false)
            {
                InvokeRepeating("FlashOn", 0f, 0.5f);
                InvokeRepeating("FlashOff", 0.25f, 0.5f);
                flash = true;
            }
        }
        else
        {
            // CancelInvoke with no arguments stops every Invoke on this component, so both flash
            // repeats end. The renderer is re-enabled because the cancel can land during a hidden
            // half and would otherwise leave the bar invisible.
            CancelInvoke();
            flash = false;
            healthbarcolor.enabled = true;
        }
		// All three conditions must hold. For example, health 2 with HerdSystem.time 10 on map 3
		// shows the warning, but the same health on map 0, or with a time of 15 or more, hides it.
		if (Home.health <= 2 && HerdSystem.time < 15f && MapManager.currentMap != 0)
        {
            if (Game.language <= 1 && danger.activeSelf == false)
            {
                danger.SetActive(true);
            }
            if (Game.language == 2 && peligro.activeSelf == false)
            {
                peligro.SetActive(true);
            }
        }
        else
        {
            if (Game.language <= 1 && danger.activeSelf == true)
            {
                danger.SetActive(false);
            }
            if (Game.language == 2 && peligro.activeSelf == true)
            {
                peligro.SetActive(false);
            }
        }
        // The bands are checked lowest first, so the first match wins. For example, health 1 gives
        // zero, 2 gives one, 3 gives two, 5 gives three and 8 gives four. Health above 9 matches
        // no branch and keeps whatever material was set last.
        if (Home.health <= 1)
        {
            healthbarcolor.material = zero;
        }
        else if (Home.health <= 2)
        {
            healthbarcolor.material = one;
        }
        else if (Home.health <= 3)
        {
            healthbarcolor.material = two;
        }
        else if (Home.health <= 6)
        {
            healthbarcolor.material = three;
        }
        else if (Home.health <= 9)
        {
            healthbarcolor.material = four;
        }
    }
}

/// <summary>
/// Shows one warning object whenever Car.gas is zero or below.
/// </summary>
public class NoGas : MonoBehaviour
{
    public GameObject danger;

    void Start ()
    {
	
	}
	
	void Update ()
    {
        // The test uses <= so a negative gas value also counts as empty.
        if (Car.gas <= 0)
        {
            // Language values 0, 1 and 2 all share this single object; a higher value leaves it
            // unchanged.
            if (Game.language <= 2 && danger.activeSelf == false)
            {
                danger.SetActive(true);
            }
        }
        else
        {
            if (Game.language <= 2 && danger.activeSelf == true)
            {
                danger.SetActive(false);
            }
        }
    }
}

/// <summary>
/// While the herd timer is at 15 or below, shows a language-specific attack warning. During the
/// same window it shows a box that follows one player's trigger flag; otherwise it hides
/// everything.
/// </summary>
public class UnderAttack : MonoBehaviour
{
	public GameObject attack;
	public GameObject ataque;
    public GameObject box;
    /// <summary>
    /// The player number read from this PlayerHUD, 1 to 4, selects which Players.pNL2 flag controls
    /// box.
    /// </summary>
    public PlayerHUD player;

    void Start ()
    {
	
	}
	
	void Update ()
    {
        // The window includes 15 itself, so HerdSystem.time of exactly 15 still shows the warning.
        if (HerdSystem.time <= 15f)
        {
            // Only the block matching the player number runs. A number outside 1 to 4 leaves box
            // as it was during the window.
            if (player.player == 1)
            {
                if (Players.p1L2 == true)
                {
                    if (box.activeSelf == false)
                    {
                        box.SetActive(true);
                    }
                }
                else
                {
                    if (box.activeSelf == true)
                    {
                        box.SetActive(false);
                    }
                }
            }
            if (player.player == 2)
            {
                if (Players.p2L2 == true)
                {
                    if (box.activeSelf == false)
                    {
                        box.SetActive(true);
                    }
                }
                else
                {
                    if (box.activeSelf == true)
                    {
                        box.SetActive(false);
                    }
                }
            }
            if (player.player == 3)
            {
                if (Players.p3L2 == true)
                {
                    if (box.activeSelf == false)
                    {
                        box.SetActive(true);
                    }
                }
                else
                {
                    if (box.activeSelf == true)
                    {
                        box.SetActive(false);
                    }
                }
            }
            if (player.player == 4)
            {
                if (Players.p4L2 == true)
                {
                    if (box.activeSelf == false)
                    {
                        box.SetActive(true);
                    }
                }
                else
                {
                    if (box.activeSelf == true)
                    {
                        box.SetActive(false);
                    }
                }
            }
            // These toggles are independent of box, so the text warning shows even when the
            // player's flag is off.
            if (Game.language <= 1 && attack.activeSelf == false)
            {
                attack.SetActive(true);
            }
            if (Game.language == 2 && ataque.activeSelf == false)
            {
                ataque.SetActive(true);
            }
        }
        else
        {
            // Outside the window box is hidden whatever the player's flag says.
            if (box.activeSelf == true)
            {
                box.SetActive(false);
            }
            if (Game.language <= 1 && attack.activeSelf == true)
            {
                attack.SetActive(false);
            }
            if (Game.language == 2 && ataque.activeSelf == true)
            {
                ataque.SetActive(false);
            }
        }
    }
}

public class Warning : MonoBehaviour
{
	void Start () {
		
	}
	
	void Update () {
		
	}
}

public class Credits : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

}

/// <summary>
/// Keeps exactly one of two objects active by language. Unlike the other components, any value
/// above 1 picks Sp, not only 2.
/// </summary>
public class HerdApproach : MonoBehaviour
{
	public GameObject En;
	public GameObject Sp;

	void Start () {
		
	}
	
	void Update ()
	{
		// Both objects are set in each branch, so switching language swaps them within one frame.
		if(Game.language<=1)
		{
			if (En.activeSelf == false)
			{
				En.SetActive(true);
			}
			if (Sp.activeSelf == true)
			{
				Sp.SetActive(false);
			}
		}
		else
		{
			if (En.activeSelf == true)
			{
				En.SetActive(false);
			}
			if (Sp.activeSelf == false)
			{
				Sp.SetActive(true);
			}
		}
	}
}

/// <summary>
/// Sets eight button objects for one player. Each frame it renames them after that player's control
/// scheme, then picks which of them are visible from the map, scene, ammo and driver state.
/// </summary>
public class HudButtons : MonoBehaviour
{
    public GameObject build;
    public GameObject attack;
    public GameObject opt;
    public GameObject compass;
    public GameObject drive;
    public GameObject reverse;
    public GameObject aim;
    public GameObject shoot;
    /// <summary>
    /// Player number 1 to 4. It selects which Players.pNControl and
    /// PlayerResources.playerNloadedbullet are read, and it is compared with Car.driver.
    /// </summary>
    public int player;

    void Start()
    {

    }

    void Update()
    {
        // Control value 0 names every button "PC", 1 names them "PS4" and 2 names them "XBOX". Any
        // other value leaves the names unchanged. The names are rewritten every frame.
        if (player == 1)
        {
            if (Players.p1Control == 0)
            {
                build.transform.name = "PC";
                attack.transform.name = "PC";
                opt.transform.name = "PC";
                compass.transform.name = "PC";
                drive.transform.name = "PC";
                reverse.transform.name = "PC";
                aim.transform.name = "PC";
                shoot.transform.name = "PC";
            }
            else if (Players.p1Control == 1)
            {
                build.transform.name = "PS4";
                attack.transform.name = "PS4";
                opt.transform.name = "PS4";
                compass.transform.name = "PS4";
                drive.transform.name = "PS4";
                reverse.transform.name = "PS4";
                aim.transform.name = "PS4";
                shoot.transform.name = "PS4";
            }
            else if (Players.p1Control == 2)
            {
                build.transform.name = "XBOX";
                attack.transform.name = "XBOX";
                opt.transform.name = "XBOX";
                compass.transform.name = "XBOX";
                drive.transform.name = "XBOX";
                reverse.transform.name = "XBOX";
                aim.transform.name = "XBOX";
                shoot.transform.name = "XBOX";
            }
        }
        if (player == 2)
        {
            if (Players.p2Control == 0)
            {
                build.transform.name = "PC";
                attack.transform.name = "PC";
                opt.transform.name = "PC";
                compass.transform.name = "PC";
                drive.transform.name = "PC";
                reverse.transform.name = "PC";
                aim.transform.name = "PC";
                shoot.transform.name = "PC";
            }
            else if (Players.p2Control == 1)
            {
                build.transform.name = "PS4";
                attack.transform.name = "PS4";
                opt.transform.name = "PS4";
                compass.transform.name = "PS4";
                drive.transform.name = "PS4";
                reverse.transform.name = "PS4";
                aim.transform.name = "PS4";
                shoot.transform.name = "PS4";
            }
            else if (Players.p2Control == 2)
            {
                build.transform.name = "XBOX";
                attack.transform.name = "XBOX";
                opt.transform.name = "XBOX";
                compass.transform.name = "XBOX";
                drive.transform.name = "XBOX";
                reverse.transform.name = "XBOX";
                aim.transform.name = "XBOX";
                shoot.transform.name = "XBOX";
            }
        }
        if (player == 3)
        {
            if (Players.p3Control == 0)
            {
                build.transform.name = "PC";
                attack.transform.name = "PC";
                opt.transform.name = "PC";
                compass.transform.name = "PC";
                drive.transform.name = "PC";
                reverse.transform.name = "PC";
                aim.transform.name = "PC";
                shoot.transform.name = "PC";
            }
            else if (Players.p3Control == 1)
            {
                build.transform.name = "PS4";
                attack.transform.name = "PS4";
                opt.transform.name = "PS4";
                compass.transform.name = "PS4";
                drive.transform.name = "PS4";
                reverse.transform.name = "PS4";
                aim.transform.name = "PS4";
                shoot.transform.name = "PS4";
            }
            else if (Players.p3Control == 2)
            {
                build.transform.name = "XBOX";
                attack.transform.name = "XBOX";
                opt.transform.name = "XBOX";
                compass.transform.name = "XBOX";
                drive.transform.name = "XBOX";
                reverse.transform.name = "XBOX";
                aim.transform.name = "XBOX";
                shoot.transform.name = "XBOX";
            }
        }
        if (player == 4)
        {
            if (Players.p4Control == 0)
            {
                build.transform.name = "PC";
                attack.transform.name = "PC";
                opt.transform.name = "PC";
                compass.transform.name = "PC";
                drive.transform.name = "PC";
                reverse.transform.name = "PC";
                aim.transform.name = "PC";
                shoot.transform.name = "PC";
            }
            else if (Players.p4Control == 1)
            {
                build.transform.name = "PS4";
                attack.transform.name = "PS4";
                opt.transform.name = "PS4";
                compass.transform.name = "PS4";
                drive.transform.name = "PS4";
                reverse.transform.name = "PS4";
                aim.transform.name = "PS4";
                shoot.transform.name = "PS4";
            }
            else if (Players.p4Control == 2)
            {
                build.transform.name = "XBOX";
                attack.transform.name = "XBOX";
                opt.transform.name = "XBOX";
                compass.transform.name = "XBOX";
                drive.transform.name = "XBOX";
                reverse.transform.name = "XBOX";
                aim.transform.name = "XBOX";
                shoot.transform.name = "XBOX";
            }
        }
        // Base layout: build and attack show when the map index is below 9, the active scene has
        // build index 2 and Monolith.endgame is false. Otherwise opt and compass show. Drive,
        // reverse, aim and shoot are hidden in both cases.
        if (MapManager.currentMap < 9 && SceneManager.GetActiveScene().buildIndex == 2 && !Monolith.endgame)
        {
            if (build.activeSelf == false) build.SetActive(true);
            if (opt.activeSelf == true) opt.SetActive(false);
            if (attack.activeSelf == false) attack.SetActive(true);
            if (compass.activeSelf == true) compass.SetActive(false);
            if (drive.activeSelf == true) drive.SetActive(false);
            if (reverse.activeSelf == true) reverse.SetActive(false);
            if (aim.activeSelf == true) aim.SetActive(false);
            if (shoot.activeSelf == true) shoot.SetActive(false);
        }
        else
        {
            if (build.activeSelf == true) build.SetActive(false);
            if (opt.activeSelf == false) opt.SetActive(true);
            if (attack.activeSelf == true) attack.SetActive(false);
            if (compass.activeSelf == false) compass.SetActive(true);
            if (drive.activeSelf == true) drive.SetActive(false);
            if (reverse.activeSelf == true) reverse.SetActive(false);
            if (aim.activeSelf == true) aim.SetActive(false);
            if (shoot.activeSelf == true) shoot.SetActive(false);
        }
        // This override and the driver override below run after the base layout, so the last
        // matching block wins. A loaded bullet swaps the base buttons for aim and shoot.
        if ((player == 1 && PlayerResources.player1loadedbullet > 0) || (player == 2 && PlayerResources.player2loadedbullet > 0) || (player == 3 && PlayerResources.player3loadedbullet > 0) || (player == 4 && PlayerResources.player4loadedbullet > 0))
        {
            if (build.activeSelf == true) build.SetActive(false);
            if (opt.activeSelf == true) opt.SetActive(false);
            if (attack.activeSelf == true) attack.SetActive(false);
            if (compass.activeSelf == true) compass.SetActive(false);
            if (drive.activeSelf == true) drive.SetActive(false);
            if (reverse.activeSelf == true) reverse.SetActive(false);
            if (aim.activeSelf == false) aim.SetActive(true);
            if (shoot.activeSelf == false) shoot.SetActive(true);
        }
        // The driver check comes last and beats the bullet check. For example, player 2 driving
        // with a loaded bullet first gets build and attack, then aim and shoot, and ends the frame
        // showing only drive and reverse.
        if (player == Car.driver)
        {
            if (build.activeSelf == true) build.SetActive(false);
            if (opt.activeSelf == true) opt.SetActive(false);
            if (attack.activeSelf == true) attack.SetActive(false);
            if (compass.activeSelf == true) compass.SetActive(false);
            if (drive.activeSelf == false) drive.SetActive(true);
            if (reverse.activeSelf == false) reverse.SetActive(true);
            if (aim.activeSelf == true) aim.SetActive(false);
            if (shoot.activeSelf == true) shoot.SetActive(false);
        }
    }
}

/// <summary>
/// Shows the instruct object only while MapManager.currentMap is 0, and hides it on every other
/// map.
/// </summary>
public class Instructions : MonoBehaviour
{
    public GameObject instruct;

    void Start()
    {

    }

    void Update()
    {
        if (MapManager.currentMap == 0)
        {
            if (instruct.activeSelf == false)
            {
                instruct.SetActive(true);
            }
        }
        else
        {
            if (instruct.activeSelf == true)
            {
                instruct.SetActive(false);
            }
        }
    }
}

/// <summary>
/// Animates the object's Euler angles. Each axis either ping-pongs between its min and max, or,
/// with dontflip, Y alone spins without limit. The angles are applied in local or world space.
/// </summary>
public class InterfaceRotate : MonoBehaviour
{
    /// <summary>
    /// The step added per frame or per second, depending on ignoretime. A negative value makes the
    /// ping-pong branches step away from their targets.
    /// </summary>
    public float rotateSpeed;
    /// <summary>
    /// By default min, max and current are equal on each axis, so no axis moves unless these are
    /// changed or dontflip is set.
    /// </summary>
    public float maxX = 370.0f;
    public float maxY = 150.0f;
    public float maxZ = -10.0f;
    public float currentX = 370.0f;
    public float currentY = 150.0f;
    public float currentZ = -10.0f;
    public float minX = 370.0f;
    public float minY = 150.0f;
    public float minZ = -10.0f;
    /// <summary>
    /// The flip flags are false while an axis is stepping up toward its max, and true while it
    /// steps down toward its min.
    /// </summary>
    private bool flipX;
    private bool flipY;
    private bool flipZ;
    /// <summary>
    /// When set, only currentY changes, and X and Z hold their current values.
    /// </summary>
    public bool dontflip;
    public bool local;
    /// <summary>
    /// When set, each frame adds rotateSpeed as it is, instead of scaling it by Time.deltaTime.
    /// </summary>
    public bool ignoretime;

    void Start()
    {
        // A world-space setup starts from identity rotation; the angles from the current fields
        // are then applied on the first Update.
        if (local == false)
        {
            transform.rotation = Quaternion.identity;
        }
    }

    void Update()
    {
        // In this branch the step is rotateSpeed degrees per frame and ignores Time.timeScale. For
        // example, a speed of 2 at 60 frames per second turns about 120 degrees a second.
        if (ignoretime == true)
        {
            if (dontflip == true)
            {
                currentY += rotateSpeed * 1f;
            }
            else
            {
                // For example, with minX 0, maxX 10, currentX 0 and a step of 4, X goes 0, 4, 8,
                // 12. It can overshoot max by up to one step. Next frame it only flips, then it
                // goes 8, 4, 0, -4, flips again and climbs. Each turn costs one frame with no
                // movement.
                if (flipX == false)
                {
                    if (currentX < maxX)
                    {
                        currentX += rotateSpeed * 1f;
                    }
                    else
                    {
                        flipX = !flipX;
                    }

                }
                else if (currentX > minX)
                {
                    currentX += -rotateSpeed * 1f;
                }
                else
                {
                    flipX = !flipX;
                }
                if (flipY == false)
                {
                    if (currentY < maxY)
                    {
                        currentY += rotateSpeed * 1f;
                    }
                    else
                    {
                        flipY = !flipY;
                    }

                }
                else if (currentY > minY)
                {
                    currentY += -rotateSpeed * 1f;
                }
                else
                {
                    flipY = !flipY;
                }
                if (flipZ == false)
                {
                    if (currentZ < maxZ)
                    {
                        currentZ += rotateSpeed * 1f;
                    }
                    else
                    {
                        flipZ = !flipZ;
                    }

                }
                else if (currentZ > minZ)
                {
                    currentZ += -rotateSpeed * 1f;
                }
                else
                {
                    flipZ = !flipZ;
                }
            }
        }

        else
        {
            // Here the step is rotateSpeed degrees per second. Time.deltaTime is 0 when
            // Time.timeScale is 0, so this branch stops moving while time is frozen.
            if (dontflip == true)
            {
                currentY += rotateSpeed * Time.deltaTime;
            }
            else
            {
                if (flipX == false)
                {
                    if (currentX < maxX)
                    {
                        currentX += rotateSpeed * Time.deltaTime;
                    }
                    else
                    {
                        flipX = !flipX;
                    }

                }
                else if (currentX > minX)
                {
                    currentX += -rotateSpeed * Time.deltaTime;
                }
                else
                {
                    flipX = !flipX;
                }
                if (flipY == false)
                {
                    if (currentY < maxY)
                    {
                        currentY += rotateSpeed * Time.deltaTime;
                    }
                    else
                    {
                        flipY = !flipY;
                    }

                }
                else if (currentY > minY)
                {
                    currentY += -rotateSpeed * Time.deltaTime;
                }
                else
                {
                    flipY = !flipY;
                }
                if (flipZ == false)
                {
                    if (currentZ < maxZ)
                    {
                        currentZ += rotateSpeed * Time.deltaTime;
                    }
                    else
                    {
                        flipZ = !flipZ;
                    }

                }
                else if (currentZ > minZ)
                {
                    currentZ += -rotateSpeed * Time.deltaTime;
                }
                else
                {
                    flipZ = !flipZ;
                }
            }
        }
        // The angles are written every frame, which overrides any other rotation set on this
        // transform.
        if (local == true)
        {
            transform.localEulerAngles = new Vector3(currentX, currentY, currentZ);
        }
        else
        {
            transform.eulerAngles = new Vector3(currentX, currentY, currentZ);
        }
    }
}

/// <summary>
/// Renames its own object after one player's control scheme: 0 gives "PC", 1 gives "PS4" and 2
/// gives "XBOX". Other values keep the current name.
/// </summary>
public class JoinButton : MonoBehaviour
{
    public int player = 1;

    void Start()
    {

    }

    void Update()
    {
        // The ifs are separate, not chained, but a control value can match only one of them.
        if (player == 1)
        {
            if (Players.p1Control == 0)
            {
                transform.name = "PC";
            }
            if (Players.p1Control == 1)
            {
                transform.name = "PS4";
            }
            if (Players.p1Control == 2)
            {
                transform.name = "XBOX";
            }
        }
        if (player == 2)
        {
            if (Players.p2Control == 0)
            {
                transform.name = "PC";
            }
            if (Players.p2Control == 1)
            {
                transform.name = "PS4";
            }
            if (Players.p2Control == 2)
            {
                transform.name = "XBOX";
            }
        }
        if (player == 3)
        {
            if (Players.p3Control == 0)
            {
                transform.name = "PC";
            }
            if (Players.p3Control == 1)
            {
                transform.name = "PS4";
            }
            if (Players.p3Control == 2)
            {
                transform.name = "XBOX";
            }
        }
        if (player == 4)
        {
            if (Players.p4Control == 0)
            {
                transform.name = "PC";
            }
            if (Players.p4Control == 1)
            {
                transform.name = "PS4";
            }
            if (Players.p4Control == 2)
            {
                transform.name = "XBOX";
            }
        }
    }
}

/// <summary>
/// Fills the TextMesh on this object with one label in the current language. The text comes from
/// CSVTable keys ending in _EN or _SP, or from built-in strings.
/// </summary>
public class Labels : MonoBehaviour
{
    /// <summary>
    /// Each flag selects one label. If several are set, the one checked last in ReadCSV wins.
    /// </summary>
    public bool move;
    public bool upgrade;
    public bool food;
    public bool resource;
    public bool drive;
    public bool herd;
    public bool join;
	public bool gas;
	public bool eat;
    public bool character;
    public bool select;
    public bool cancel;
    public bool quit;
    public bool attack;
    public bool opt;
    public bool build;
    public bool compass;
    public bool reverse;
    public bool aim;
    public bool shoot;
    public bool delete;
    public bool saving;
    public bool place;
    public bool empty;
    public bool look;
    public bool map;
    public bool dash;
    public bool obj;
    public bool deleteSure;
    public bool quitSure;
    /// <summary>
    /// The TextMesh on this same object that ReadCSV writes into.
    /// </summary>
    TextMesh text;
    /// <summary>
    /// Stays false until Start has run, so OnEnable's first call, which Unity makes before Start,
    /// does not read labels twice.
    /// </summary>
    bool started;
    /// <summary>
    /// Static, so setting it true makes every Labels instance re-read its text.
    /// </summary>
    public static bool reset;
    /// <summary>
    /// Set and cleared within the same Update, so ReadCSV runs once for each frame that reset is
    /// true.
    /// </summary>
    bool load;

    void Start()
    {
        text = GetComponent<TextMesh>();
        ReadCSV();
        started = true;
    }

    /// <summary>
    /// Refreshes the label each time the object is re-enabled after Start, so it shows the language
    /// current at that moment.
    /// </summary>
    private void OnEnable()
    {
        if (started == true)
        {
            text = GetComponent<TextMesh>();
            ReadCSV();
        }
    }

    /// <summary>
    /// Game.language 0 or 1 picks the _EN key and 2 picks the _SP key. Any higher value leaves the
    /// text as it was.
    /// </summary>
    void ReadCSV()
    {
        // The CSV-backed labels work only when a CSVTable sits on this same object. Without one,
        // only the built-in strings further down can set text.
        CSVTable csvtable = transform.GetComponent<CSVTable>();
        if (csvtable)
        {
            // Every flag is tested independently, so a later matching block overwrites text
            // written by an earlier one. For example, move and shoot both set ends with the shoot
            // label.
            if (move == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Move_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Move_Label_SP").value;
                }
            }
            if (upgrade == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Upgrade_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Upgrade_Label_SP").value;
                }
            }
            if (food == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Food_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Food_Label_SP").value;
                }
            }
            if (resource == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Resource_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Resource_Label_SP").value;
                }
            }
            if (drive == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Drive_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Drive_Label_SP").value;
                }
            }
            if (join == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Join_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Join_Label_SP").value;
                }
            }
            if (herd == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Herd_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Herd_Label_SP").value;
                }
            }
            if (gas == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Gas_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Gas_Label_SP").value;
                }
            }
            if (eat == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Eat_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Eat_Label_SP").value;
                }
            }
            if (character == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Survivor_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Survivor_Label_SP").value;
                }
            }
            if (select == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Select_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Select_Label_SP").value;
                }
            }
            if (cancel == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Cancel_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Cancel_Label_SP").value;
                }
            }
            if (quit == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Quit_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Quit_Label_SP").value;
                }
            }
            if (opt == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Opt_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Opt_Label_SP").value;
                }
            }
            if (build == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Build_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Build_Label_SP").value;
                }
            }
            if (attack == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Attack_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Attack_Label_SP").value;
                }
            }
            if (compass == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Compass_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Compass_Label_SP").value;
                }
            }
            if (reverse == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Reverse_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Reverse_Label_SP").value;
                }
            }
            if (aim == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Aim_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Aim_Label_SP").value;
                }
            }
            if (shoot == true)
            {
                if (Game.language <= 1)
                {
                    text.text = csvtable.Find_id("Shoot_Label_EN").value;
                }
                if (Game.language == 2)
                {
                    text.text = csvtable.Find_id("Shoot_Label_SP").value;
                }
            }
        }
        // These built-in labels are outside the CSVTable check. They apply even without a table,
        // and they override any CSV text set above if both kinds of flag are set.
        if (look == true)
        {
            if (Game.language <= 1)
            {
                text.text = "LOOK";
            }
            if (Game.language == 2)
            {
                text.text = "MIRAR";
            }
        }
        if (dash == true)
        {
            if (Game.language <= 1)
            {
                text.text = "SELECT/DASH";
            }
            if (Game.language == 2)
            {
                text.text = "ELEGIR/CORRER";
            }
        }
        if (obj == true)
        {
            if (Game.language <= 1)
            {
                text.text = "MOVE PIECE";
            }
            if (Game.language == 2)
            {
                text.text = "MOVER PIEZA";
            }
        }
        if (map == true)
        {
            if (Game.language <= 1)
            {
                text.text = "MAP";
            }
            if (Game.language == 2)
            {
                text.text = "MAPA";
            }
        }
        if (delete == true)
        {
            if (Game.language <= 1)
            {
                text.text = "Delete";
            }
            if (Game.language == 2)
            {
                text.text = "Borrar";
            }
        }
        if (saving == true)
        {
            if (Game.language <= 1)
            {
                text.text = "Saving";
            }
            if (Game.language == 2)
            {
                text.text = "Grabando";
            }
        }
        if (place == true)
        {
            if (Game.language <= 1)
            {
                text.text = "Place";
            }
            if (Game.language == 2)
            {
                text.text = "Poner";
            }
        }
        if (empty == true)
        {
            if (Game.language <= 1)
            {
                text.text = "Empty";
            }
            if (Game.language == 2)
            {
                text.text = "Vacio";
            }
        }
        if (deleteSure == true)
        {
            if (Game.language <= 1)
            {
                text.text = "ARE YOU SURE YOU WANT TO DELETE";
            }
            if (Game.language == 2)
            {
                text.text = "ESTAS SEGURO BORRAR";
            }
        }
        if (quitSure == true)
        {
            if (Game.language <= 1)
            {
                text.text = "ARE YOU SURE YOU WANT TO QUIT";
            }
            if (Game.language == 2)
            {
                text.text = "ESTAS SEGURO SALIR";
            }
        }
    }

    void Update()
    {
        // While reset stays true, every frame re-reads the label and starts another Load
        // coroutine. The first coroutine to finish, about a second later, clears the flag for all
        // instances. Language changes made in that window are picked up.
        if (reset)
        {
            load = true;
            StartCoroutine("Load");
        }
        if (load)
        {
            ReadCSV();
            load = false;
        }
    }

    /// <summary>
    /// Runs as a coroutine; it waits one second of scaled time before clearing the shared reset
    /// flag.
    /// </summary>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(1f);
        reset = false;
    }
}

/// <summary>
/// One map marker, whose object name must be an integer map index. It blinks between active and
/// visited sprites while that map is current, and afterwards shows visited or notvisited. Its
/// visibility follows the first player's pad flag in scene build index 2.
/// </summary>
public class MapBlink : MonoBehaviour
{
    private SpriteRenderer sprite;
    public Sprite active;
    public Sprite visited;
    public Sprite notvisited;
    private bool visit;
    private bool on;
    private bool blinking;
    /// <summary>
    /// Seconds between Blinker calls, so a full on-off cycle takes 0.6 s.
    /// </summary>
    private float rate = 0.3f;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Visibility is managed only in the scene with build index 2. In other scenes the renderer
        // keeps whatever state it has.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            if (Players.p1Pad == true && PauseScreen.paused == false)
            {
                if (!sprite.enabled) sprite.enabled = true;
            }
            else 
            {
                // Up to objective 32 the marker is hidden whenever the pad or pause test fails.
                // Past 32 it is hidden only once Map.started is true, and it otherwise stays as it
                // was.
                if (TutorialQuest.objective <= 32)
                {
                    if (sprite.enabled) sprite.enabled = false;
                }
                else
                {
                    if (Map.started == true && sprite.enabled)
                    {
                        sprite.enabled = false;
                    }
                }
            }
        }
        // int.Parse throws a FormatException if the object's name is not an integer string, so
        // each marker must be named by its map index.
        if (MapManager.currentMap != int.Parse(transform.name))
        {
            on = false;
            // Leaving the map stops the blink and forces on off. From the next check the marker
            // shows visited if it was ever active, or notvisited if it never was.
            CancelInvoke();
            blinking = false;
        }
        else
        {
            // The guard registers Blinker once per visit. The first call comes at zero delay and
            // turns on to true.
            if (blinking == false)
            {
                InvokeRepeating("Blinker", 0f, rate);
                blinking = true;
            }
        }
        // Once on has been true, visit stays true for this instance. For example, a marker named
        // "3" blinks while map 3 is current and shows the visited sprite after the map changes to
        // 4.
        if (on == true)
        {
            if (visit == false)
            {
                visit = true;
            }
            sprite.sprite = active;
        }
        else
        {
            if (visit == true)
            {
                sprite.sprite = visited;
            }
            else sprite.sprite = notvisited;
        }
    }

    /// <summary>
    /// Called by name from InvokeRepeating every rate seconds; each call flips the sprite between
    /// active and the resting sprite.
    /// </summary>
    void Blinker()
    {
        on = !on;
    }
}
