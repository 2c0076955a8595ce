using UnityEngine;
using UnityEngine.SceneManagement;

public class TreeLog : MonoBehaviour
{
    [DontSaveMember] 
	
	public GameObject tree;		// Prefab we are going to spawn
	bool landed = false; // a boolean to see if the log is on the floor
	
	void OnCollisionEnter ( Collision hit )
	 {
		if(hit.gameObject.CompareTag("Floor") && landed == false) //If the incoming object is floor, then spawn a tree and destroy the log.
		{
			landed = true;
			if(tree != null)
			{
				Instantiate(tree, transform.position , transform.rotation);
			}
			if (SceneManager.GetActiveScene().buildIndex != 2)
			{
				Destroy (gameObject); // destroy this object
			}
			else
			{
				Destroy (transform.parent.gameObject); // destroy the parent object
			}
		} 
		
		if(hit.gameObject.CompareTag("Attack_Max")) //If the incoming object has a tag of Attack
		{
			if(tree != null)
			{
				Instantiate(tree, transform.position , transform.rotation);
			}
			if (SceneManager.GetActiveScene().buildIndex != 2)
			{
				Destroy (gameObject); // destroy this object
			}
			else
			{
				Destroy (transform.parent.gameObject); // destroy the parent object
			}
		}
		if(hit.gameObject.CompareTag("Attack_High")) //If the incoming object has a tag of Attack
		{
			if(tree != null)
			{
				Instantiate(tree, transform.position , transform.rotation);
			}
			if (SceneManager.GetActiveScene().buildIndex != 2)
			{
				Destroy (gameObject); // destroy this object
			}
			else
			{
				Destroy (transform.parent.gameObject); // destroy the parent object
			}
		}
		if(hit.gameObject.CompareTag("Attack_Medium")) //If the incoming object has a tag of Attack
		{
			if(tree != null)
			{
				Instantiate(tree, transform.position , transform.rotation);
			}
			if (SceneManager.GetActiveScene().buildIndex != 2)
			{
				Destroy (gameObject); // destroy this object
			}
			else
			{
				Destroy (transform.parent.gameObject); // destroy the parent object
			}
		}
		if(hit.gameObject.CompareTag("Attack_Low")) //If the incoming object has a tag of Attack
		{
			if(tree != null)
			{
				Instantiate(tree, transform.position , transform.rotation);
			}
			if (SceneManager.GetActiveScene().buildIndex != 2)
			{
				Destroy (gameObject); // destroy this object
			}
			else
			{
				Destroy (transform.parent.gameObject); // destroy the parent object
			}
		}
	 }
}
