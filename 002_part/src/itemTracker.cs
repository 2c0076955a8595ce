/*
 * Holds the three escape items as static flags. It shows a HUD icon, plus an optional map icon,
 * for each item still missing, and shows the car icon when all three are held. A Player entering
 * this object's trigger with all three sets GameManager.endGame.
 */
using UnityEngine;

public class itemTracker : MonoBehaviour
{
    /// <summary>
    /// Static so every instance sees the same items; each Start clears them.
    /// </summary>
    public static bool keys;
    public static bool gas;
    public static bool wrench;

    /// <summary>
    /// The HUD icons are used without null checks and must be assigned. The map icons and car icon
    /// are optional.
    /// </summary>
    public GameObject keyIcon;
    public GameObject gasIcon;
    public GameObject wrenchIcon;

    public GameObject keyMapIcon;
    public GameObject gasMapIcon;
    public GameObject wrenchMapIcon;

    public GameObject carIcon;
    // Start is called before the first frame update
    void Start()
    {
        keys = false;
        gas = false;
        wrench = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The car icon follows the flags every frame, so it also hides again if a flag is cleared.
        if(keys && gas && wrench)
        {
            if(carIcon != null)
            {
                carIcon.SetActive(true);
            }
           
        } else
        {
            if (carIcon != null)
            {
                carIcon.SetActive(false);
            }
        }
        
        // Each item's icons are shown while the item is missing and hidden once it is held.
        if(!keys)
        {
            keyIcon.SetActive(true);
            if(keyMapIcon != null)
            {
                keyMapIcon.SetActive(true);
            }
        } else
        {
            keyIcon.SetActive(false);
            if(keyMapIcon != null)
            {
                keyMapIcon.SetActive(false);
            }
        }

        if (!gas)
        {
            gasIcon.SetActive(true);
            if(gasMapIcon != null)
            {
                gasMapIcon.SetActive(true);
            }
        }
        else
        {
            gasIcon.SetActive(false);
            if (gasMapIcon != null)
            {
                gasMapIcon.SetActive(false);
            }
        }

        if (!wrench)
        {
            wrenchIcon.SetActive(true);
            if(wrenchMapIcon != null)
            {
                wrenchMapIcon.SetActive(true);
            }
        }
        else
        {
            wrenchIcon.SetActive(false);
            if (wrenchMapIcon != null)
            {
                wrenchMapIcon.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Codes 1, 2 and 3 set key, gas and wrench. Other values and repeated pickups change nothing.
    /// </summary>
    void pickUp(int item)
    {
        if(item == 1)
        {
            keys = true;
        }
        if (item == 2)
        {
            gas = true;
        }
        if (item == 3)
        {
            wrench = true;
        }

        // Shows the car icon at once instead of waiting for the next Update.
        if(keys && gas && wrench && carIcon != null)
        {
            carIcon.SetActive(true);
        }
    }

    /// <summary>
    /// The escape only happens when the player reaches this trigger with all three items.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if(keys && gas && wrench)
            {
                GameManager.endGame = true;
            }
        }
    }
}
