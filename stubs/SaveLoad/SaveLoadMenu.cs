// Stand-in for the save asset's menu component, written from its callers: when the pause menu sets save, it
// saves the current slot (summary and world) through the SaveLoadUtility and clears the flag.
using UnityEngine;

public class SaveLoadMenu : MonoBehaviour
{
	// Set when scene 2 first starts (a continued slot's save comes back then, once); the game's resets clear it.
	public static bool started;
	public static bool save;

	void Update()
	{
		if (!save)
		{
			return;
		}
		save = false;
		SaveLoadUtility slu = FindObjectOfType<SaveLoadUtility>();
		if (!slu)
		{
			return;
		}
		if (Game.saveA)
		{
			slu.SaveSlot();
			slu.SaveGame(slu.saveA);
		}
		else if (Game.saveB)
		{
			slu.SaveSlot();
			slu.SaveGame(slu.saveB);
		}
		else if (Game.saveC)
		{
			slu.SaveSlot();
			slu.SaveGame(slu.saveC);
		}
	}
}
