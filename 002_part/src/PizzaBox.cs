/*
 * Turns this object into a burst of eight copies of the bullet prefab when something tagged
 * Attack_Max, Attack_High, Attack_Medium or Attack_Low collides with it, then destroys it. All
 * four tag branches run the same steps: check the prefab and the harvest flag, spawn eight copies
 * at small random offsets from this object's position, set the flag, and destroy this object. A
 * collision with any other tag does nothing, so the object survives it.
 */
using UnityEngine;

public class PizzaBox : MonoBehaviour
{
    /// <summary>
    /// The attribute attaches to bullet, the first member declared after it, and not to the fields
    /// below it.
    /// </summary>
    [DontSaveMember]
	
	public GameObject bullet;		// Prefab we are going to spawn
	/// <summary>
	/// Set once the eight bullets have spawned; Destroy takes effect at the end of the frame, so
	/// this keeps a second tagged collision arriving before then from spawning another eight.
	/// </summary>
	bool harvest = false;
	/// <summary>
	/// Reused for every spawn, so after a burst it holds only the last of the eight positions.
	/// </summary>
	Vector3 bulletPos; //Bullet Position
	
	/// <summary>
	/// Unity calls this when a new contact begins; the tag tests are chained with else, so one
	/// collision runs at most one branch.
	/// </summary>
	void OnCollisionEnter ( Collision hit )
	{
		if(hit.gameObject.CompareTag("Attack_Max")) //If the incoming object has a tag of Attack
		{
			// With no prefab assigned, nothing spawns, but the object is still destroyed below.
			if(bullet != null && harvest == false)
			{
				//Bullet 1
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				// Integer Random.Range excludes its maximum, so the x and z offsets are each -1 or
				// 0 and the y offset is always 0; a box at (5, 2, 5) spawns each copy at one of
				// (4, 2, 4), (4, 2, 5), (5, 2, 4) or (5, 2, 5), so at least two of the eight share
				// a point.
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 2
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				// Every copy is spawned with identity rotation, whatever this object's own
				// rotation is.
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 3
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 4
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 5
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 6
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 7
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 8
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				harvest = true;
			}
			// Runs whether or not bullets spawned, so a hit with this tag removes the object even
			// with a null prefab.
			Destroy (gameObject); // destroy this object
		}
		else if (hit.gameObject.CompareTag("Attack_High"))
		{
			// Same burst as the Attack_Max branch; a change to the spawn count or offsets has to
			// be repeated in all four branches.
			if(bullet != null && harvest == false)
			{
				//Bullet 1
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 2
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 3
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 4
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 5
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 6
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 7
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 8
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				// The flag is shared by the branches, so once any tag has spawned the burst, every
				// branch skips spawning.
				harvest = true;
			}
			Destroy (gameObject); // destroy this object
		}
		else if (hit.gameObject.CompareTag("Attack_Medium"))
		{
			// The tag changes nothing about how many bullets spawn or where they go.
			if(bullet != null && harvest == false)
			{
				//Bullet 1
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 2
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 3
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 4
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 5
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 6
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 7
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 8
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				harvest = true;
			}
			Destroy (gameObject); // destroy this object
		}
		else if (hit.gameObject.CompareTag("Attack_Low"))
		{
			// Last tag handled; a collision with any other tag falls through and leaves the object
			// and its flag untouched.
			if(bullet != null && harvest == false)
			{
				//Bullet 1
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 2
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 3
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 4
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 5
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 6
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 7
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				//Bullet 8
				bulletPos = new Vector3(transform.position.x + (Random.Range(-1,1)) , transform.position.y + (Random.Range(0,1)), transform.position.z + (Random.Range(-1,1)));
				Instantiate(bullet, bulletPos , Quaternion.identity);
				harvest = true;
			}
			Destroy (gameObject); // destroy this object
		}
		
	}
}
