/*
 * Serializable record of one save: resource, food and bone counts, time, herd, character unlock
 * flags, area flags, gas flags and an integer car value.
 */
using UnityEngine;

[System.Serializable]
internal class SaveData
{
	public int resource;
	public int food;
	public int bones;

	public float time;
	public int herd;

	public bool survivor;
	public bool sheriff;
	public bool farmer;
	public bool counselor;
	public bool drunk;
	public bool housewife;
	public bool jock;
	public bool nurse;
	public bool girlscout;
	public bool gravedigger;
	public bool mountainman;
	public bool grimkey;

	public bool cave;
	public bool crypt;
	public bool hospital;

	public bool gas1;
	public bool gas2;
	public bool gas3;
	public bool gas4;
	public int car;
}
