/*
 * Opens a boss level's exit once its shard is collected. If Shards already holds the matching
 * shard at Start, the boss is disabled and the exit shown. During play, only the exit is switched
 * on when the flag becomes set.
 */
using UnityEngine;

public class ShardUnlocked : MonoBehaviour {

	public bool cave;
	public bool crypt;
	public bool hospital;
	public GameObject boss;
	public GameObject exit;

	// Use this for initialization
	void Start () {
		if (cave && Shards.cave) {
			boss.SetActive (false);
			exit.SetActive (true);
		}
		if (crypt && Shards.crypt) {
			boss.SetActive (false);
			exit.SetActive (true);
		}
		if (hospital && Shards.hospital) {
			boss.SetActive (false);
			exit.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (cave && Shards.cave) {
			exit.SetActive (true);
		}
		if (crypt && Shards.crypt) {
			exit.SetActive (true);
		}
		if (hospital && Shards.hospital) {
			exit.SetActive (true);
		}
	}
}
