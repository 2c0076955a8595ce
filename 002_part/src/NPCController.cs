using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCController : MonoBehaviour
{
    public GameObject target;
    public float npcSpeed;
    public float minDist;
    private Quaternion smoothRotate;
    private Rigidbody rb;
    public bool walk;
    public int map;
    public GameObject help;
    private bool yell;
    public GameObject letsgo;

	// Use this for initialization
	void Start ()
    {
        smoothRotate = transform.rotation;
        rb = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(MapManager.currentMap == map)
        {
            if (!yell)
            {
                StartCoroutine("Yell");
                yell = true;
            }
        }
        else
        {
            yell = false;
        }

        if(target == null)
        {
            walk = true;
        }
	}

	void FixedUpdate()
	{
        if (target != null)
        {
            FollowTarget();
        }

        if (target != null)
        {
            CheckPlayer();
        }
   
	}



    IEnumerator Yell()
    {
        yield return new WaitForSeconds(1.0f);
        Instantiate(help, transform.localPosition, Quaternion.identity);
    }

    void CheckPlayer()
    {
        if(target.name == "Player1" && MapChooser.player1Dead)
        {
            ClearTarget();
        }

        else if (target.name == "Player2" && MapChooser.player2Dead)
        {
            ClearTarget();
        }

        else if (target.name == "Player3" && MapChooser.player3Dead)
        {
            ClearTarget();
        }

        else if (target.name == "Player4" && MapChooser.player4Dead)
        {
            ClearTarget();
        }
    }


    void FollowTarget()
    {
        float distanceToEnemy = Vector3.Distance(target.transform.position, transform.position);


        if(distanceToEnemy > minDist)
        {
            //Distance is the same so we can't base npc rotation off that
            //instead set the smoothRotate equal to the npc rotation
            smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0); 
           //Get the direction of the target and calulate the rotation
            Quaternion targetRotation = Quaternion.LookRotation(transform.position - target.transform.position);
            //calculate the new rotation by blending the current rotation and the target rotation
            transform.rotation = Quaternion.Slerp(smoothRotate, targetRotation, 0.5f);

            //Apply the force in the looking direction
            rb.AddForce(-transform.forward * npcSpeed);
            walk = true;
        }
        else
        {
            walk = false;
        }
    }

    public void SetTarget(GameObject t)
    {
        target = t;
    }

    public void ClearTarget()
    {
        yell = false;
        target = null;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if(target == null)
            {
                SetTarget(other.gameObject);
                Instantiate(letsgo, other.gameObject.transform.position, Quaternion.identity);
            }
        }
        else if(other.gameObject.tag == "Zombie")
        {
        }
    }

 
}
