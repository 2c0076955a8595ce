using UnityEngine;

public class MapObjectives : MonoBehaviour {

	public GameObject target;
	SpriteRenderer sprite;
	// Use this for initialization
	void Start () {
		if(target == null)
		{
			target = GameObject.Find("WorldConstant/Hide/Gas/" + transform.name);
		}

		sprite = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(target ==null)
		{
			sprite.enabled = false;
			target = GameObject.Find("WorldConstant/Hide/Gas/" + transform.name);
		}
		else
		{
			sprite.enabled = true;
		}
	}
}
