/*
 * Reparents this object under WorldConstant/Hide/Trash when it starts.
 */
using UnityEngine;

public class SaveTrash : MonoBehaviour
{
 
	GameObject hide;

	
	void Start () 
	{
		if (!hide){
		    hide = GameObject.Find("WorldConstant/Hide/Trash");
		    transform.parent = hide.transform;
 	     }
	}


}
