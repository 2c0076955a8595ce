/*
 * Spawns a bone pickup at a fixed height of 3, gives it a random spin and sideways push, and adds
 * one to the shared PlayerResources.bones tally when an object named Player1 to Player4 touches
 * its trigger. Start applies the launch and, when timed is set, starts the TimeOut coroutine,
 * which blinks the renderer and then destroys the object. If a player collects it first,
 * OnTriggerEnter destroys the object, and that also ends the coroutine.
 */
using UnityEngine;
using System.Collections;

public class Bone : MonoBehaviour {

	Renderer icon;
	/// <summary>
	/// Set on the first counted touch so the tally rises only once per bone, because Destroy takes
	/// effect at the end of the frame and another trigger call can still arrive before then.
	/// </summary>
	bool picked;

	[DontSaveMember]
	public GameObject particle;

	/// <summary>
	/// Seconds from Start until blinking begins; flicker is the length of each hidden or shown
	/// step.
	/// </summary>
	public float timeOut = 10f;
	public float flicker = .2f;
	public bool timed = true;

	void Start () {
		icon = GetComponent<Renderer>();
		transform.position = new Vector3(transform.position.x, 3, transform.position.z);
		// The integer overload of Random.Range excludes the upper bound, so each angle is a whole
		// number from 0 to 359.
		transform.eulerAngles = new Vector3(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360));
		GetComponent<Rigidbody>().AddTorque(Vector3.up * Random.Range(-20,20));
        GetComponent<Rigidbody>().AddForce(Vector3.up * 20);
		GetComponent<Rigidbody>().AddForce(Vector3.right * Random.Range(-20,20));
		if(timed == true){
			StartCoroutine("TimeOut");
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "Player1"){
			other.gameObject.SendMessage("Collect");
			if(picked == false){
				PlayerResources.bones += 1;
				picked = true;
			}
			if(particle != null){
				Instantiate(particle, transform.position, Quaternion.identity);
			}
			Destroy(gameObject);
		}
		if(other.gameObject.name == "Player2"){
			other.gameObject.SendMessage("Collect");
			if(picked == false){
				PlayerResources.bones += 1;
				picked = true;
			}
			if(particle != null){
				Instantiate(particle, transform.position, Quaternion.identity);
			}
			Destroy(gameObject);
		}
		if(other.gameObject.name == "Player3"){
			other.gameObject.SendMessage("Collect");
			if(picked == false){
				PlayerResources.bones += 1;
				picked = true;
			}
			if(particle != null){
				Instantiate(particle, transform.position, Quaternion.identity);
			}
			Destroy(gameObject);
		}
		if(other.gameObject.name == "Player4"){
			other.gameObject.SendMessage("Collect");
			if(picked == false){
				PlayerResources.bones += 1;
				picked = true;
			}
			if(particle != null){
				Instantiate(particle, transform.position, Quaternion.identity);
			}
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// With the defaults, the renderer is hidden after 10 s and then toggled through 19 waits of
	/// 0.2 s, ending hidden, so the bone is destroyed about 13.8 s after Start.
	/// </summary>
	IEnumerator TimeOut(){
		yield return new WaitForSeconds(timeOut);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		icon.enabled = true;
		yield return new WaitForSeconds(flicker);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		icon.enabled = true;
		yield return new WaitForSeconds(flicker);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		icon.enabled = true;
		yield return new WaitForSeconds(flicker);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		icon.enabled = true;
		yield return new WaitForSeconds(flicker);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		icon.enabled = true;
		yield return new WaitForSeconds(flicker);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		icon.enabled = true;
		yield return new WaitForSeconds(flicker);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		icon.enabled = true;
		yield return new WaitForSeconds(flicker);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		icon.enabled = true;
		yield return new WaitForSeconds(flicker);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		icon.enabled = true;
		yield return new WaitForSeconds(flicker);
		icon.enabled = false;
		yield return new WaitForSeconds(flicker);
		Destroy(gameObject);
	}
}
