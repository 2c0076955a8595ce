/*
 * Reparents this object under WorldConstant/Hide/Trees when it starts.
 */
using UnityEngine;

public class SaveTrees : MonoBehaviour
{
	GameObject hide;
	
	void Start () 
	{
		if (!hide){
		hide = GameObject.Find("WorldConstant/Hide/Trees");
		transform.parent = hide.transform;
	}
	}
}
