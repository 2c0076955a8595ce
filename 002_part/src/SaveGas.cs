/*
 * Reparents this object under WorldConstant/Hide/Gas when it starts.
 */
using UnityEngine;

public class SaveGas : MonoBehaviour
{
	GameObject hide;
	
	void Start () 
	{
		if (!hide)
		{
			hide = GameObject.Find("WorldConstant/Hide/Gas");
			transform.parent = hide.transform;
		}
	}
}
