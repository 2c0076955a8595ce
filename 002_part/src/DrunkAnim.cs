/*
 * Plays legacy Animation clips: walk when either movement axis is nonzero and idle otherwise, with
 * attack on the action button only while the Molotov allows a toss. Attack runs on layer 1, mixed
 * from Root8/Spine down, so it plays over the layer-0 legs.
 */
using UnityEngine;

public class DrunkAnim : MonoBehaviour {

	public int player;
	public float speed;
	public Molotov molotov;
	
	void Start () {
		GetComponent<Animation> () ["idle"].layer = 0;
		GetComponent<Animation> () ["walk"].layer = 0;
		GetComponent<Animation> () ["attack"].layer = 1;
		
		Transform attack = transform.Find ("Root8/Spine");
		GetComponent<Animation> () ["attack"].AddMixingTransform (attack);
		
	}
	
	void Update () {
		if (Input.GetAxis ("P" + player.ToString () + "_Vertical") != 0 || Input.GetAxis ("P" + player.ToString () + "_Horizontal") != 0) {
			GetComponent<Animation> () ["walk"].speed = speed;
			GetComponent<Animation> ().CrossFade ("walk");
			
		} else {
			GetComponent<Animation> () ["idle"].speed = 1;
			GetComponent<Animation> ().CrossFade ("idle");
		}
		if (Input.GetButtonDown("P" + player.ToString() + "_Action") && molotov.canToss){
			GetComponent<Animation> ().Play ("attack");
		}
	}
}
