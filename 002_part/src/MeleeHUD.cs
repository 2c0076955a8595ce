/*
 * Draws the cooldown bar from the coolDown value Melee writes: the bar's width follows it, capped
 * at 1.5, and the bar turns opaque white when full and translucent red otherwise.
 */
using UnityEngine;

public class MeleeHUD : MonoBehaviour
{
    public GameObject coolBar;
    public float coolDown;
    private float scale;
    
    // Use this for initialization
    void Start()
    {
    }
    

    // Update is called once per frame
    void Update()
    {
        scale = coolDown.Remap(0, 1, 0, 1.5f);
        if (scale >= 1.5f)
        {
            scale = 1.5f;
            coolBar.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        } else 
        {
            coolBar.GetComponent<Renderer>().material.color = new Color(1, 0, 0, 0.25f);
        }
        coolBar.transform.localScale = new Vector3(scale, coolBar.transform.localScale.y, coolBar.transform.localScale.z);
        // Resetting the world rotation every frame keeps the bar level however its parent turns.
        transform.rotation = Quaternion.identity;
    }
}
