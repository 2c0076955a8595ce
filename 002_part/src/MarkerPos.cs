/*
 * In scenes other than build index 2, copies HerdSystem's static marker height, scale, level and
 * wave size onto this marker and hides its arrows. In build index 2 it only shows the arrows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MarkerPos : MonoBehaviour
{
    public GameObject Arrows;
    public TextMesh level;
    public TextMesh zom;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (SceneManager.GetActiveScene().buildIndex != 2)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, HerdSystem.markerpos, transform.localPosition.z);

            transform.localScale = HerdSystem.markersize;
            level.text = HerdSystem.level.ToString();
            zom.text = HerdSystem.zomAmount.ToString();

            if (Arrows && Arrows.activeSelf == true)
            {
                Arrows.SetActive(false);
            }
        }
        else
        {
            if (Arrows && Arrows.activeSelf == false)
            {
                Arrows.SetActive(true);
            }
        }
    }
}
