using UnityEngine;

public class ShopkeeperAnim : MonoBehaviour {

	public int animState;
	Animation anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		if(animState == 0)
		{
			anim["idle"].speed = .5f;
			anim.CrossFade("idle");
		}
		
		if(animState == 1)
		{
			anim["walk"].speed = 1.0f;
			anim.CrossFade("walk");
		}

	}
}
