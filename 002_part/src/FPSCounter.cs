/*
 * Shows a smoothed frame rate on this object's TextMesh, turns its material red below 25 fps, and
 * publishes the rate in the static fps.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {

	private TextMesh text;
	private float deltaTime = 0.0f;	

	public Material white;
	public Material red;
	private Renderer rend;
	public static float fps;

	// Use this for initialization
	void Start () {
		text = GetComponent<TextMesh>();
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!PauseScreen.paused)
		{
			// Moves the average 10% toward the latest frame time, so 0.016 s followed by a 0.026 s
			// frame becomes 0.017 s, about 59 fps.
			deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
			float msec = deltaTime * 1000.0f;
			fps = 1.0f / deltaTime;
			string text = string.Format ("[{1:0.} fps]", msec, fps);
			if (fps < 25) {
				rend.material = red;
			} else {
				rend.material = white;
			}
			this.text.text = text;
		}
	}
}
