using UnityEngine;

public class UnitCount : MonoBehaviour {

	TextMesh text;
	Renderer render;
	// Use this for initialization
	void Start () {
	
		render = GetComponent<Renderer>();

		text = GetComponent<TextMesh>();
		render.enabled = false;
	}
	
	void OnEnabled() {


        render.enabled = false;



		}
	// Update is called once per frame
	void Update () {



		if (WatcherSystem.zunits == 50) {

			render.enabled = false;

		} else {

			render.enabled = true;


		}
			text.text = WatcherSystem.zunits.ToString();

}
}
