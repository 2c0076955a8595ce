/*
 * Each frame, while MapManager.targetMap equals targetmap and Monolith.endgame is false, sets
 * Car.driver to 0 and points the SceneTransition under the HUD camera at targetscene. The
 * SceneTransition is looked up again whenever the stored reference is null or destroyed.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour {

	private SceneTransition st;

	public int targetmap;
	public int targetscene;
	public int startmap;
	// Use this for initialization
	void Start () {
			GameObject camfade = GameObject.Find("/Cameras/HUD CAM/SceneTransition");
			st = camfade.GetComponent<SceneTransition> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(!st)
		{
	      		GameObject camfade = GameObject.Find("/Cameras/HUD CAM/SceneTransition");
	      		st = camfade.GetComponent<SceneTransition> ();
		}
	  	if(MapManager.targetMap==targetmap && Monolith.endgame==false)
	  	{
           Car.driver = 0;
   	      st.targetScene = targetscene;	
			
	  	}
	}
}
