/*
 * Shows one of the four prompt objects for certain TutorialQuest objectives and hides the other
 * three: attack at 12, build at 16 or 17, shoot at 26, and map from 33 on. When player one presses
 * the matching Players input, it deactivates the grandparent object and hides the prompt. It also
 * clears TutorialQuest.talking, or TutorialQuest.shoot for the shoot step. Other objectives leave
 * the prompts as they are.
 */
using UnityEngine;

public class ButtonOverlay : MonoBehaviour 
{
	public GameObject attack, shoot, build, map;

	// Update is called once per frame
	void Update () 
	{
		if (TutorialQuest.objective == 12)
		{
			if (build.activeSelf)
			{
				build.SetActive(false);
			}
			
			if (shoot.activeSelf)
			{
				shoot.SetActive(false);
			}
			
			if (!attack.activeSelf)
			{
				attack.SetActive(true);
			}
			
			if (map.activeSelf)
			{
				map.SetActive(false);
			}
			
			if (Players.p1R2)
			{
				// The grandparent contains this object, so deactivating it stops this Update from
				// running until it is activated again.
				transform.parent.parent.gameObject.SetActive(false);
				
				TutorialQuest.talking = false;
				
				if (attack.activeSelf)
				{
					attack.SetActive(false);
				}
			}
		}
		
		if (TutorialQuest.objective == 16 || TutorialQuest.objective == 17)
		{
			if (!build.activeSelf)
			{
				build.SetActive(true);
			}
			
			if (shoot.activeSelf)
			{
				shoot.SetActive(false);
			}
			
			if (attack.activeSelf)
			{
				attack.SetActive(false);
			}
			
			if (map.activeSelf)
			{
				map.SetActive(false);
			}
			
			if (Players.p1L2)
			{
				transform.parent.parent.gameObject.SetActive(false);
				
				TutorialQuest.talking = false;
				
				if (build.activeSelf)
				{
					build.SetActive(false);
				}
			}
		}
		
		if (TutorialQuest.objective == 26)
		{
			if (build.activeSelf)
			{
				build.SetActive(false);
			}
			
			if (!shoot.activeSelf)
			{
				shoot.SetActive(true);
			}
			
			if (attack.activeSelf)
			{
				attack.SetActive(false);
			}
			
			if (map.activeSelf)
			{
				map.SetActive(false);
			}
			
			if (Players.p1L1)
			{
				transform.parent.parent.gameObject.SetActive(false);
				
				TutorialQuest.shoot = false;
				
				if (shoot.activeSelf)
				{
					shoot.SetActive(false);
				}
			}
		}
			
		// The test is >= 33, so this branch stays in force for every later objective.
		if (TutorialQuest.objective >= 33)
		{
			if (build.activeSelf)
			{
				build.SetActive(false);
			}
			
			if (shoot.activeSelf)
			{
				shoot.SetActive(false);
			}
			
			if (attack.activeSelf)
			{
				attack.SetActive(false);
			}
			
			if (!map.activeSelf)
			{
				map.SetActive(true);
			}
			
			if (Players.p1Pad)
			{
				transform.parent.parent.gameObject.SetActive(false);
				
				TutorialQuest.talking = false;
				
				if (map.activeSelf)
				{
					map.SetActive(false);
				}
			}
		}
	}
}
