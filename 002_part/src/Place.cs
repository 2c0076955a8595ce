/*
 * On a built item while its player positions it (the "Item<n>" that BuildSystem.Place, BuildHealth and Trap
 * spawn). placing is true while such an item is in the world. It follows its player; X sets it down where
 * nothing tagged CantPlace touches it, paying its cost (carried stock first, then Home's), and goes.
 */
using UnityEngine;

public class Place : MonoBehaviour
{
	public static bool placing = false;
	private static int count = 0;

	//what is set down, and its index in the build menu (for its cost)
	public GameObject build;
	public int item;

	int player;
	Transform follow;
	Vector3 offset;
	int blocked;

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

	void Start()
	{
		player = int.Parse(transform.name.Substring(4));
		GameObject p = GameObject.Find("/Players/Player" + player);
		if (p)
		{
			follow = p.transform;
			offset = transform.position - follow.position;
		}
	}

	void Update()
	{
		if (follow)
			transform.position = follow.position + offset;

		if (player == 1 && Players.p1X)
		{
			if (blocked == 0 && Pay(ref PlayerResources.player1resource, ref PlayerResources.player1rawfood)) Set();
			Players.p1X = false;
		}
		if (player == 2 && Players.p2X)
		{
			if (blocked == 0 && Pay(ref PlayerResources.player2resource, ref PlayerResources.player2rawfood)) Set();
			Players.p2X = false;
		}
		if (player == 3 && Players.p3X)
		{
			if (blocked == 0 && Pay(ref PlayerResources.player3resource, ref PlayerResources.player3rawfood)) Set();
			Players.p3X = false;
		}
		if (player == 4 && Players.p4X)
		{
			if (blocked == 0 && Pay(ref PlayerResources.player4resource, ref PlayerResources.player4rawfood)) Set();
			Players.p4X = false;
		}
	}

	void Set()
	{
		Instantiate(build, transform.position, transform.rotation);
		Destroy(gameObject);
	}

	//corn is paid in food, the rest in resource
	bool Pay(ref int resource, ref int rawfood)
	{
		int cost = Cost();
		if (item == 0)
			return Take(ref rawfood, ref Home.food, cost);
		return Take(ref resource, ref Home.resource, cost);
	}

	bool Take(ref int carried, ref int stock, int cost)
	{
		if (carried + stock < cost)
			return false;
		if (carried >= cost)
			carried -= cost;
		else
		{
			stock += carried;
			carried = 0;
			stock -= cost;
		}
		return true;
	}

	int Cost()
	{
		if (item == 0) return BuildSystem.corn;
		if (item == 1) return BuildSystem.tree;
		if (item == 2 || item == 3) return BuildSystem.woodFence;
		if (item == 4 || item == 12) return BuildSystem.woodTower01;
		if (item == 5) return BuildSystem.woodSpikes;
		if (item == 6) return BuildSystem.trap;
		if (item == 7) return BuildSystem.mine;
		if (item == 8 || item == 9) return BuildSystem.metalChainlink;
		if (item == 10 || item == 11) return BuildSystem.metalWall;
		if (item == 13) return BuildSystem.woodTower02;
		if (item == 14) return BuildSystem.woodTower03;
		if (item == 15) return BuildSystem.metalTower01;
		if (item == 16) return BuildSystem.metalTower02;
		if (item == 17) return BuildSystem.metalTower03;
		return 0;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("CantPlace"))
			blocked++;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag("CantPlace"))
			blocked--;
	}
}
