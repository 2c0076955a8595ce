/*
 * Draws the girl scout cooldown and low-health overlays from static fields that Sling and
 * GirlScout write, so every instance shows the same values. Start attaches it to its player's
 * camera HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class GirlScoutHUD : MonoBehaviour {

    public static float coolDown;
    public static float color;
    public static float lowhealth;
    public Image health;
    public Image image;
    public int player = 1;
    public bool split;
    GameObject Cam;

	void Start ()
    {
        Cam = GameObject.Find("Cam" + player + "HUD");
        transform.SetParent(Cam.transform);
        if(split == false)
            transform.localPosition = new Vector3(-160, -85, -180);

        else
            transform.localPosition = new Vector3(-160, -85, 0);

        transform.localScale = new Vector3(1, 1, 1);
    }
	
	void Update ()
    {
        health.color = new Color(health.color.r, health.color.g, health.color.b, lowhealth);

        image.fillAmount = coolDown;
        // Halving color gives 0.25 alpha while Sling reports 0.5 during cooldown, and 0.5 alpha
        // when it reports 1.
        image.color = new Color(image.color.r, image.color.g, image.color.b, color / 2);
	}
}
