/*
 * Mirrors four static reserve-tank flags onto their indicator objects and scales four fill bars
 * from the shared Car.gas level every frame. Each bar gets one 25-unit band of fuel: 100–125,
 * 125–150, 150–175 and 175–200. These bands match the extra capacity StreetCar allows once res1 to
 * res4 are set. Each bar's Y scale is clamped to 0..1.15 whatever Remap returns.
 */
using UnityEngine;

public class Gas : MonoBehaviour {

    /// <summary>
    /// Static, so the refuelling code in StreetCar reads the same unlock state as its fuel caps;
    /// nothing in this class sets them.
    /// </summary>
    public static bool res1;
    public static bool res2;
    public static bool res3;
    public static bool res4;

    public GameObject res1obj;
    public GameObject res2obj;
    public GameObject res3obj;
    public GameObject res4obj;

    public GameObject fill1;
    public GameObject fill2;
    public GameObject fill3;
    public GameObject fill4;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Each flag is compared with activeSelf first, so SetActive runs only when the state
        // changes.
        if (res1)
        {
            if (!res1obj.activeSelf)
            {
                res1obj.SetActive(true);
            }
        }
        else if (res1obj.activeSelf)
        {
            res1obj.SetActive(false);
        }
        if (res2)
        {
            if (!res2obj.activeSelf)
            {
                res2obj.SetActive(true);
            }
        }
        else if (res2obj.activeSelf)
        {
            res2obj.SetActive(false);
        }
        if (res3)
        {
            if (!res3obj.activeSelf)
            {
                res3obj.SetActive(true);
            }
        }
        else if (res3obj.activeSelf)
        {
            res3obj.SetActive(false);
        }
        if (res4)
        {
            if (!res4obj.activeSelf)
            {
                res4obj.SetActive(true);
            }
        }
        else if (res4obj.activeSelf)
        {
            res4obj.SetActive(false);
        }

        // Car.gas at 130 lies above the first band, inside the second, and below the third and
        // fourth; the clamps below pin any result outside 0..1.15 to those ends.
        float fill1f = Car.gas.Remap(100, 125, 0, 1.15f);
        float fill2f = Car.gas.Remap(125, 150, 0, 1.15f);
        float fill3f = Car.gas.Remap(150, 175, 0, 1.15f);
        float fill4f = Car.gas.Remap(175, 200, 0, 1.15f);

        if (fill1f < 0)
        {
            fill1f = 0;
        }
        if (fill2f < 0)
        {
            fill2f = 0;
        }
        if (fill3f < 0)
        {
            fill3f = 0;
        }
        if (fill4f < 0)
        {
            fill4f = 0;
        }
        if (fill1f > 1.15f)
        {
            fill1f = 1.15f;
        }
        if (fill2f > 1.15f)
        {
            fill2f = 1.15f;
        }
        if (fill3f > 1.15f)
        {
            fill3f = 1.15f;
        }
        if (fill4f > 1.15f)
        {
            fill4f = 1.15f;
        }

        fill1.transform.localScale = new Vector3(fill1.transform.localScale.x, fill1f, fill1.transform.localScale.z);
        fill2.transform.localScale = new Vector3(fill2.transform.localScale.x, fill2f, fill2.transform.localScale.z);
        fill3.transform.localScale = new Vector3(fill3.transform.localScale.x, fill3f, fill3.transform.localScale.z);
        fill4.transform.localScale = new Vector3(fill4.transform.localScale.x, fill4f, fill4.transform.localScale.z);
    }
}
