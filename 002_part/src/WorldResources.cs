/*
 * Handles a wood or metal pickup. When it spawns it pops up with a random spin and a sideways
 * push. When one of Player1–Player4 touches it, it sends Add and Collect to that player and
 * credits the player's shared resource total: 1 for wood or 10 for metal. Wood also counts toward
 * the counselor quest up to 5. It then spawns the matching particle and destroys itself. When
 * timed is set and the tutorial quest is finished, an uncollected pickup blinks and vanishes after
 * a delay.
 */
using UnityEngine;
using System.Collections;

public class WorldResources : MonoBehaviour {
	
	Renderer rend;
	private bool picked;

	public GameObject woodParticle;
	public GameObject metalParticle;
	public bool wood;
	public bool metal;
	/// <summary>
	/// Seconds before the blinking starts.
	/// </summary>
	public float timeOut=10;
	/// <summary>
	/// Seconds that each hidden or visible blink phase lasts.
	/// </summary>
	public float flicker = 0.2f;
	public bool timed = true;

	void Start (){
		rend = GetComponent<Renderer>();	
		// Metal is lifted to y = 3 with a random orientation and gets twice the upward push of
		// wood, 40 against 20.
		if(metal){
			transform.position = new Vector3(transform.position.x,3,transform.position.z);
			// Integer Random.Range excludes its upper bound, so the angles are whole degrees from
			// 0 to 359, and the spin and side push are whole values from -20 to 19.
			transform.eulerAngles = new Vector3(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360));
			GetComponent<Rigidbody>().AddTorque(Vector3.up * Random.Range(-20, 20));
			GetComponent<Rigidbody>().AddForce(Vector3.up * 40);
			GetComponent<Rigidbody>().AddForce(Vector3.right * Random.Range(-20, 20));
		}else{
			GetComponent<Rigidbody>().AddTorque(Vector3.up * Random.Range(-20, 20));
			GetComponent<Rigidbody>().AddForce(Vector3.up * 20);
			GetComponent<Rigidbody>().AddForce(Vector3.right * Random.Range(-20, 20));
		}
		// Without both conditions no coroutine runs, and the pickup stays until a player collects
		// it.
		if(timed&&TutorialQuest.finished){
			StartCoroutine ("TimeOut");
	}
	}
	
	void Update () {
		
	}
	
	void OnCollisionEnter (Collision other){
		if(other.gameObject.name == "Player1"){
			// With default options, SendMessage reports an error if no component on the player has
			// an Add or Collect method.
			other.gameObject.SendMessage ("Add");
			other.gameObject.SendMessage ("Collect");
			// If both wood and metal are set, only the wood credit applies because picked is
			// already true, but both particles still spawn.
			if(wood){
				if(!picked){
					// The quest count stops at 5, so a sixth wood pickup still adds 1 to the
					// player's total but leaves CounselorQuest.wood at 5.
					if(CounselorQuest.started && CounselorQuest.wood < 5){
						CounselorQuest.wood+=1;
					}
					PlayerResources.player1resource+= 1;
					picked = true;
				}
				if(woodParticle!=null){
					Instantiate(woodParticle, transform.position, Quaternion.identity);	
				}
			}
			if(metal){
				if(!picked){
					PlayerResources.player1resource+=10;
					picked = true;
				}
				if(metalParticle!=null){
					Instantiate(metalParticle, transform.position, Quaternion.identity);	
				}
			}
			// Destroy takes effect after the current frame, and picked stops a second collision
			// callback before then from crediting again.
			Destroy(this.gameObject);
		}
		if(other.gameObject.name == "Player2"){
			other.gameObject.SendMessage ("Add");
			other.gameObject.SendMessage ("Collect");
			if(wood){
				if(!picked){
					if(CounselorQuest.started && CounselorQuest.wood < 5){
						CounselorQuest.wood+=1;
					}
					PlayerResources.player2resource+= 1;
					picked = true;
				}
				if(woodParticle!=null){
					Instantiate(woodParticle, transform.position, Quaternion.identity);	
				}
			}
			if(metal){
				if(!picked){
					PlayerResources.player2resource+=10;
					picked = true;
				}
				if(metalParticle!=null){
					Instantiate(metalParticle, transform.position, Quaternion.identity);	
				}
			}
			Destroy(this.gameObject);
		}
		if(other.gameObject.name == "Player3"){
			other.gameObject.SendMessage ("Add");
			other.gameObject.SendMessage ("Collect");
			if(wood){
				if(!picked){
					if(CounselorQuest.started && CounselorQuest.wood < 5){
						CounselorQuest.wood+=1;
					}
					PlayerResources.player3resource+= 1;
					picked = true;
				}
				if(woodParticle!=null){
					Instantiate(woodParticle, transform.position, Quaternion.identity);	
				}
			}
			if(metal){
				if(!picked){
					PlayerResources.player3resource+=10;
					picked = true;
				}
				if(metalParticle!=null){
					Instantiate(metalParticle, transform.position, Quaternion.identity);	
				}
			}
			Destroy(this.gameObject);
		}
		if(other.gameObject.name == "Player4"){
			other.gameObject.SendMessage ("Add");
			other.gameObject.SendMessage ("Collect");
			if(wood){
				if(!picked){
					if(CounselorQuest.started && CounselorQuest.wood < 5){
						CounselorQuest.wood+=1;
					}
					PlayerResources.player4resource+= 1;
					picked = true;
				}
				if(woodParticle!=null){
					Instantiate(woodParticle, transform.position, Quaternion.identity);	
				}
			}
			if(metal){
				if(!picked){
					PlayerResources.player4resource+=10;
					picked = true;
				}
				if(metalParticle!=null){
					Instantiate(metalParticle, transform.position, Quaternion.identity);	
				}
			}
			Destroy(this.gameObject);
		}
	}
	/// <summary>
	/// After timeOut seconds the renderer alternates every flicker seconds, 10 hidden phases and 9
	/// visible ones over 19 waits. With the defaults the object is destroyed 10 + 19 × 0.2 = 13.8
	/// seconds after Start, hidden at that moment. A pickup collected meanwhile is destroyed first,
	/// which stops this coroutine.
	/// </summary>
	IEnumerator TimeOut (){
		yield return new WaitForSeconds (timeOut);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		rend.enabled = true;
		yield return new WaitForSeconds (flicker);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		rend.enabled = true;
		yield return new WaitForSeconds (flicker);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		rend.enabled = true;
		yield return new WaitForSeconds (flicker);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		rend.enabled = true;
		yield return new WaitForSeconds (flicker);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		rend.enabled = true;
		yield return new WaitForSeconds (flicker);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		rend.enabled = true;
		yield return new WaitForSeconds (flicker);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		rend.enabled = true;
		yield return new WaitForSeconds (flicker);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		rend.enabled = true;
		yield return new WaitForSeconds (flicker);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		rend.enabled = true;
		yield return new WaitForSeconds (flicker);
		rend.enabled = false;
		yield return new WaitForSeconds (flicker);
		Destroy(this.gameObject);
	}	
}
