/*
 * Sends healthDown by name to any Player-tagged collider entering this trigger.
 */
using UnityEngine;

public class TestBite : MonoBehaviour
{
	
	void OnTriggerEnter (Collider player)
    {
		if (player.CompareTag("Player"))
        {
			player.SendMessage("healthDown");
		}
	}
}
