/*
 * Each frame syncs map icons with the static flags on Shards: each shard icon shows while its flag
 * is false, and the monolith shows only once all three are true. It also snaps car onto the map
 * entry whose name, parsed as an integer, equals MapManager.currentMap, but only while Car.driver
 * is above zero.
 */
using UnityEngine;

public class MapIcons : MonoBehaviour {

	public GameObject caveshard;
	public GameObject cryptshard;
	public GameObject hospitalshard;
	public GameObject car;
	public GameObject monolith;
	public GameObject[] map;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Shards.cave == false)
		{
			// Checking activeSelf first means SetActive runs only when the state actually changes.
			if(caveshard.activeSelf == false)
			{
				caveshard.SetActive(true);
			}
		}
		else
		{
			if(caveshard.activeSelf == true)
			{
				caveshard.SetActive(false);
			}
		}

		if (Shards.crypt == false)
		{
			if(cryptshard.activeSelf == false)
			{
				cryptshard.SetActive(true);
			}
		}
		else
		{
			if(cryptshard.activeSelf == true)
			{
				cryptshard.SetActive(false);
			}
		}

		if (Shards.hospital == false)
		{
			if(hospitalshard.activeSelf == false)
			{
				hospitalshard.SetActive(true);
			}
		}
		else
		{
			if(hospitalshard.activeSelf == true)
			{
				hospitalshard.SetActive(false);
			}
		}

		if(Shards.cave == true &&
		   Shards.crypt == true &&
		   Shards.hospital == true)
		{
			if(monolith.activeSelf == false)
			{
				monolith.SetActive(true);
			}
		}
		else
		{
			if(monolith.activeSelf == true)
			{
				monolith.SetActive(false);
			}
		}

		for (int i = 0; i < map.Length; i++)
		{
			// int.Parse throws if any map object's name is not a whole number.
			if (int.Parse(map[i].transform.name) == MapManager.currentMap)
			{
				if(Car.driver > 0)
				{
					car.transform.position = 
						new Vector3(map[i].transform.position.x,
						            map[i].transform.position.y, 
						            map[i].transform.position.z);
				}
			}
		}
	}
}
