/*
 * On a built item while its player positions it (the "Item<n>" that BuildSystem.Place spawns). placing is
 * true while such an item is in the world.
 */
using UnityEngine;

public class Place : MonoBehaviour
{
	public static bool placing = false;
	private static int count = 0;

	void OnEnable()
	{
		count++;
		placing = true;
	}

	void OnDisable()
	{
		count--;
		placing = count > 0;
	}
}
