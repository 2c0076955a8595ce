/*
 * Fades the image from opaque black to clear at fadeSpeed per second, then destroys the object. At
 * the default 0.5 this takes about 2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour
{
    public Image image;
    float alphaFade = 1;
    public float fadeSpeed = 0.5f;

    // Update is called once per frame
    void Update()
    {
        if (alphaFade > 0)
        {
            alphaFade -= fadeSpeed * Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }

        image.color = new Color(0, 0, 0, alphaFade);
    }
}
