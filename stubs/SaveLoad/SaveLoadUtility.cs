// Stand-in for the save asset's SaveLoadUtility component, written from its callers.
using UnityEngine;

public class SaveLoadUtility : MonoBehaviour
{
	public string saveA = "DBMB_SaveA";
	public string saveB = "DBMB_SaveB";
	public string saveC = "DBMB_SaveC";

	public void SaveSlot()
	{
		throw new System.NotSupportedException("the save asset's replacement comes with the save issue");
	}

	public void SaveGame(string name)
	{
		throw new System.NotSupportedException("the save asset's replacement comes with the save issue");
	}
}
