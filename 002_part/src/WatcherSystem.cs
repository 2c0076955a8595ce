/*
 * The watcher mode's shared counters: the units the watcher can spend (zunits, fed by the kills of the
 * zombies and special zombies), the incubators' pool (zunitGen), each special unit's cool time and whether
 * one has just been placed. reset, set when the round moves to another map, puts them back to the start.
 */
using UnityEngine;

public class WatcherSystem : MonoBehaviour
{
	public static int zunits = 0;
	public static int zunitGen = 0;
	public static bool reset = false;
	public static bool zomPlaced = false, screePlaced = false, abomPlaced = false, speedPlaced = false;
	public static float zombCoolTime = 1f, screCoolTime = 5f, abomCoolTime = 10f, speedCoolTime = 3f;

	void Update()
	{
		if (reset)
		{
			zunits = 0;
			zunitGen = 0;
			zomPlaced = false;
			screePlaced = false;
			abomPlaced = false;
			speedPlaced = false;
			reset = false;
		}
	}
}
