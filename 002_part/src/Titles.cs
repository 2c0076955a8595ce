using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On Start, marks the game as started, then fades the black overlay and the start image together
/// at 0.5 alpha per second. From full alpha, both are gone after 2 s.
/// </summary>
public class Titles : MonoBehaviour {

	Image image;
	float alpha;
	public Text title;
	public Image start;
	
	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
		image.enabled = true;
		alpha = image.color.a;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButtonDown("Start")) {
			TheHerd.started = true;
		}
		
		if(TheHerd.started) {
			alpha -= 0.5f * Time.deltaTime;
		}
		
		image.color = new Color(0, 0, 0, alpha);
		start.color = new Color(1, 1, 1, alpha);
	}
}
