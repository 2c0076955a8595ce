/*
 * Stretches coolBar along x to show the tackle cooldown, capped at 1.5, and keeps this object
 * unrotated in world space each frame.
 */
using UnityEngine;

public class TackleHUD : MonoBehaviour
{
    public GameObject coolBar;
    public float coolDown;
    float scale;

    void Start()
    {
    }

    void Update()
    {
        scale = coolDown.Remap(0, 1, 0, 1.5f);
        if (scale >= 1.5f)
            scale = 1.5f;

        coolBar.transform.localScale = new Vector3(scale, coolBar.transform.localScale.y, coolBar.transform.localScale.z);

        transform.rotation = Quaternion.identity;
    }
}
