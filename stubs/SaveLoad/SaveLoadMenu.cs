// Stand-in for the save asset's menu component, written from its callers.
using UnityEngine;

public class SaveLoadMenu : MonoBehaviour
{
	public static bool started;
	public static bool save;
}
