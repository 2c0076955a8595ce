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
		
		if(hit.gameObject.CompareTag("Attack_Max") && landed == false) //If the incoming object has a tag of Attack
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
		if(hit.gameObject.CompareTag("Attack_High") && landed == false) //If the incoming object has a tag of Attack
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
		if(hit.gameObject.CompareTag("Attack_Medium") && landed == false) //If the incoming object has a tag of Attack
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
		if(hit.gameObject.CompareTag("Attack_Low") && landed == false) //If the incoming object has a tag of Attack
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
	 }
}
