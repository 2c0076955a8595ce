using UnityEngine;

public class HighwayGhost : MonoBehaviour 
{
	public GameObject lit, ghost;
	public static bool under;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (under)
		{
			if (!ghost.activeSelf)
			{
				ghost.SetActive(true);
			}
			if (lit.activeSelf)
			{
				lit.SetActive(false);
			}
		}
		else
		{
			if (ghost.activeSelf)
			{
				ghost.SetActive(false);
			}
			if (!lit.activeSelf)
			{
				lit.SetActive(true);
			}
		}
	}
}
