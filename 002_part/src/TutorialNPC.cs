/*
 * Drives the tutorial guide NPC from TutorialQuest.objective. It waits facing a fixed direction
 * until a Player-tagged collider enters its trigger. While that player is within
 * playerDetectDistance, it walks a route of Nodes, follows the player or stands facing them,
 * depending on objective and currentNode, and shows or hides its dialog. NodeMovement advances the
 * route and, at the end of the opening leg, moves the quest to objective 5 and starts the
 * cutscene. When the player is out of range, it stops, faces its last target and hides the dialog.
 */
using UnityEngine;

public class TutorialNPC : MonoBehaviour
{
    public float speed;
    
    private Quaternion smoothRotate;

    private float dist;
    public GameObject[] Nodes;
    private int currentNode;
    private GameObject target;
    public bool playerInDist;
    public GameObject player;
    private float playerDist;
    public float playerDetectDistance;
    public SurvivorAnim anim;
    public GameObject dialog;

    public bool started;


    public GameObject zombie;
	public SphereCollider col;
    
    void Start ()
    {
        smoothRotate = transform.rotation;
        currentNode = 0;

    }
    
    void Update ()
    {
        
		// Range is 100 during the cutscene before objective 27, and 15 otherwise.
		if (Cutscene.started && TutorialQuest.objective < 27)
		{
			playerDetectDistance = 100;
		}else{
			playerDetectDistance = 15;
		}

		// The trigger widens to 40 only past objective 5 while no player has been found, so one
		// can be picked up from further away.
		if (TutorialQuest.objective > 5 && !player)
		{
			col.radius = 40;
		}else{
			col.radius = 5;
		}

        if (player == null)
        {
            // With no player, the yaw is pinned to 180.
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            dist = Vector3.Distance(player.transform.position, transform.position);

            // Once a player is known, this overrides the true set by OnTriggerEnter on every
            // frame.
            if (dist > playerDetectDistance)
            {
                playerInDist = false;
            }
            else
            {
                
                playerInDist = true;
            }
        }

        if (playerInDist)
        {

            // Objective 0 latches started, which the movement branches below require.
            if (TutorialQuest.objective == 0)
            {
                started = true;
            }

			// The dialog shows unless p1L2 or the campfire is active; at objective 26, p1L1 also
			// hides it.
			if ((!Players.p1L2 && !Campfire.active && TutorialQuest.objective != 26) || (TutorialQuest.objective == 26 && !Players.p1L1 && !Players.p1L2 && !Campfire.active))
            {
                        if (dialog.activeSelf == false)
                        {
                            dialog.SetActive(true);
                        }
            }else{

                    if (dialog.activeSelf == true)
                    {
                            dialog.SetActive(false);
                    }

            }
			// && binds tighter than ||: started with objective under 5 walks the opening route,
			// objective 23 walks below node 9, and objectives above 27 except 32 walk below node
			// 15.
			if (started && TutorialQuest.objective < 5 || (started && TutorialQuest.objective == 23 && currentNode < 9) || (started && TutorialQuest.objective > 27 && currentNode < 15 && TutorialQuest.objective != 32 ))
			{
                NodeMovement();
				anim.animState = 1;

			}else{

					// A leg in progress keeps walking while a non-player target exists, the player
					// is more than 4 units away (dist as measured above) and the objective is
					// below 24.
					if (target && target != player && dist > 4 && TutorialQuest.objective < 24)
					{
						anim.animState = 1;
						NodeMovement(); 

					}else{
						anim.animState = 0;
                        target = null;

					}
                    
                    if(player)
                    {   
    					smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
    					Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position); 
    					targetRotation.eulerAngles = new Vector3(0, targetRotation.eulerAngles.y,0);
    					transform.rotation = Quaternion.Slerp(smoothRotate, targetRotation,0.08f);
                    }
					// For objectives 13–22 the guide follows the player; Follow snaps the facing
					// regardless of the eased turn above.
					if (TutorialQuest.objective > 12 && TutorialQuest.objective < 23)
					{
                    	Follow();
					}
            }
				if ((!Players.p1L2 && !Campfire.active && TutorialQuest.objective != 26) || (TutorialQuest.objective == 26 && !Players.p1L1 && !Players.p1L2 && !Campfire.active))
				{
					// The dialog is reactivated whenever the objective is not 17, even if it is
					// already active.
					if (dialog.activeSelf == false || TutorialQuest.objective != 17)
					{
								dialog.SetActive(true);
					}
							
				}else{
					if (dialog.activeSelf == true)
					{
								dialog.SetActive(false);
					}
								
				}

        }
        else
        {
			if (target)
			{
        		smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
        		Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - transform.position); 
        		targetRotation.eulerAngles = new Vector3(0, targetRotation.eulerAngles.y,0);
        		transform.rotation = Quaternion.Slerp(smoothRotate, targetRotation,0.08f);
			}
                    anim.animState = 0;
                    if (dialog.activeSelf == true)
                    {
                                dialog.SetActive(false);
                    }
        }
     
    }
    
    void Follow()
    {
        if(player)
        {

		    smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
		    Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - transform.position);
		    targetRotation.eulerAngles = new Vector3(0, targetRotation.eulerAngles.y,0);
		    transform.rotation = Quaternion.Slerp(smoothRotate, targetRotation,1);

		    // Setting the target to the player makes the node check in Update fail, so node
		    // walking does not resume while following.
		    target = player;

		    // The guide stops within 10 units of the player; otherwise it steps forward at speed
		    // units per second.
		    if (dist <= 10)
		    {
                anim.animState = 0;
		    }else{

                 anim.animState = 1;
		    	transform.position += transform.forward * Time.deltaTime * speed;
				dist = Vector3.Distance(player.transform.position, transform.position);
		    }
        }
    }
    
    void NodeMovement()
    {

        if (target)
        {
            // The guide turns toward the node from the previous call before taking the current
            // one; on the first call the target is null, so it moves along its current facing.
            smoothRotate.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - transform.position);
            targetRotation.eulerAngles = new Vector3(0, targetRotation.eulerAngles.y, 0);
            transform.rotation = Quaternion.Slerp(smoothRotate, targetRotation, 1);
        }

        // Nodes must have an entry at currentNode.
        target = Nodes[currentNode];
        transform.position += transform.forward * Time.deltaTime * speed;
        dist = Vector3.Distance(target.transform.position, transform.position);
        // Example: at node 7 with objective 3, coming within 2 units does not advance (7 is not
        // below 7) but sets objective 5 and starts the cutscene; the last node does the same.
        if (dist <= 2)
        {
            if (currentNode < Nodes.Length - 1)
            {
                // The route advances only below node 7, at objective 23 below node 9, or past
                // objective 27.
                if (currentNode < 7 || (TutorialQuest.objective == 23 && currentNode < 9) || TutorialQuest.objective > 27)
                {
                    currentNode++;
                }
                else
                {
                    if (TutorialQuest.objective < 5)
                    {
                        TutorialQuest.objective = 5;
                        Cutscene.started = true;
                    }
                }
            }
            else
            {
                if (TutorialQuest.objective < 5)
                {
                    TutorialQuest.objective = 5;
                    Cutscene.started = true;
                }
            }
        }
    }
    
  

	void healthDown()
	{

	}

    void OnTriggerEnter(Collider other)
    {
    	// Any Player-tagged collider entering becomes the tracked player, replacing any previous
    	// one.
    	if(other.gameObject.tag == "Player")
    	{
    		playerInDist = true;	
    		player = other.gameObject;
    	}
    }
}
