/*
 * Runs a defensive NPC posted on a tower. Its sphere trigger takes the first zombie to enter as
 * the target, Update turns the body toward it and stores a pitch that LateUpdate applies to a
 * joint, and a repeating Shoot fires the bullet, sound and flash prefabs from the gun while a
 * target exists. Once the tower reference is gone, it clears that character's BuildHealth flag,
 * leaves a body prefab unless nobody is set, and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerNPC : MonoBehaviour {


	public float cooldown;
	private SphereCollider detectTrigger;
    public float detectDistance;
    [DontSaveMember]
	public GameObject target;
    [DontSaveMember]
    public GameObject bullet;
    [DontSaveMember]
    public GameObject sound;
    [DontSaveMember]
    public GameObject flash;
    [DontSaveMember]
    public GameObject gun;
    [DontSaveMember]
    public GameObject body;
    public GameObject tower;
    [DontSaveMember]
	public SurvivorAnim anim;
	private bool idle;
	public int character;
	public Transform joint;
	private float jointRot;
	private float startRot;
	private bool refresh;

	private Quaternion smoothRotate;
	private Quaternion newRot;
	public bool nobody;

	void Start ()
	{
		smoothRotate = transform.rotation;
		startRot = jointRot;
		detectTrigger = gameObject.GetComponent<SphereCollider>();
		target = null;
		// Shoot runs at once and then every cooldown seconds; it does nothing while there is no
		// target.
		InvokeRepeating("Shoot",0f,cooldown);
	}
	
	void Update ()
	{
		if (tower) {
			
			// The radius is copied every frame, so changes to detectDistance apply at once.
			detectTrigger.radius = detectDistance;
			
			// Under Unity's object equality a destroyed zombie compares equal to null, which drops
			// the tower back to the idle branch.
			if (target != null)
			{
				smoothRotate.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
				Quaternion targetRotation = Quaternion.LookRotation(transform.position - target.transform.position);
				// The aim's pitch plus a 5 degree offset is kept for LateUpdate, while the body
				// itself only yaws.
				jointRot = targetRotation.eulerAngles.x + 5;
				targetRotation.eulerAngles = new Vector3(0, targetRotation.eulerAngles.y, 0);
				transform.rotation = Quaternion.Slerp(smoothRotate, targetRotation,1);
				idle = false;
			}
			else
			{
				if (!idle)
				{
					anim.animState = 20;
					idle = true;			
				}

				jointRot = startRot;

				// The refresh guard keeps only one Refresh coroutine running at a time.
				if( !refresh)
				{
					StartCoroutine("Refresh");
					refresh = true;
				}
			}
		}

		if (!tower)
		{
			// character values 1–11 select which flag to clear; any other value clears none.
			if (character == 1)
			{
				BuildHealth.sheriff = false;
			}

			if (character == 2)
			{
				BuildHealth.farmer = false;
			}

			if (character == 3)
			{
				BuildHealth.counselor = false;
			}

			if (character == 4)
			{
				BuildHealth.drunk = false;
			}

			if (character == 5)
			{
				BuildHealth.housewife = false;
			}

			if (character == 6)
			{
				BuildHealth.jock = false;
			}

			if (character == 7)
			{
				BuildHealth.nurse = false;
			}

			if (character == 8)
			{
				BuildHealth.girlscout = false;
			}

			if (character == 9)
			{
				BuildHealth.gravedigger = false;
			}

			if (character == 10)
			{
				BuildHealth.mountainman = false;
			}

			if (character == 11)
			{
				BuildHealth.grimkey = false;
			}

			if (!nobody)
			{
				Instantiate(body, transform.position, transform.rotation);
			}
			Destroy(gameObject);
		}
	}

	void LateUpdate()
	{
		if (joint != null) 
		{
			// This runs in LateUpdate, after animation, so the stored aim pitch overrides the
			// animated joint.
			joint.localEulerAngles = new Vector3 (joint.localEulerAngles.x, joint.localEulerAngles.y, jointRot);
		}
	}

	IEnumerator Refresh()
	{
		yield return new WaitForSeconds(1f);

		// Turning the trigger off and on lets OnTriggerEnter fire again for zombies already inside
		// it, which would otherwise not be reported again.
		detectTrigger.enabled = false;

		yield return new WaitForSeconds(1f);

		detectTrigger.enabled = true;

		refresh = false;
	}



	void OnTriggerEnter(Collider zom)
	{
		if (zom.gameObject.CompareTag("Zombie"))
		{
			// The current target is kept until it is gone, and later entrants are ignored.
			if (target == null)
			{
				target = zom.gameObject;
			}
		}
	}

	void Shoot ()
	{
		
		if (target != null)
		{
			anim.animState = 22;
			GameObject shotBullet = Instantiate (bullet, gun.transform.position, gun.transform.rotation);
			GameObject shotSound = Instantiate (sound, gun.transform.position, gun.transform.rotation);
			GameObject shotflash = Instantiate (flash, gun.transform.position, gun.transform.rotation);				
			// Only the flash is destroyed here.
			Destroy (shotflash, 1f);
			anim.animState = 20;
		}
	}
	

}
