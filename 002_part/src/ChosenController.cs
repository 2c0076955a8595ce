/*
 * Keeps one of three platform objects active, chosen by the name "PC", "PS4" or "XBOX", the names
 * ControllerRename assigns. OnEnable and Update run the same selection, so the right object shows
 * when this component becomes active and follows renames after that. While self is false the
 * parent's name decides. Once this object's own name is one of the three, self becomes true and
 * from then on only the object's own name is used.
 */
using UnityEngine;

public class ChosenController : MonoBehaviour 
{
	public GameObject pc, ps4, xbox;
	
	/// <summary>
	/// Set only when the object's own name is a platform name, and never cleared, so after that the
	/// parent is not consulted again for the life of this component.
	/// </summary>
	private bool self;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnEnable ()
	{
		if (self)
		{
			if (transform.name == "PC")
			{
				if (!pc.activeSelf)
				{
					pc.SetActive(true);
				}
				
				if (ps4.activeSelf)
				{
					ps4.SetActive(false);
				}
				
				if (xbox.activeSelf)
				{
					xbox.SetActive(false);
				}
			}
			
			if (transform.name == "PS4")
			{
				if (pc.activeSelf)
				{
					pc.SetActive(false);
				}
				
				if (!ps4.activeSelf)
				{
					ps4.SetActive(true);
				}
				
				if (xbox.activeSelf)
				{
					xbox.SetActive(false);
				}
			}
			
			if (transform.name == "XBOX")
			{
				if (pc.activeSelf)
				{
					pc.SetActive(false);
				}
				
				if (ps4.activeSelf)
				{
					ps4.SetActive(false);
				}
				
				if (!xbox.activeSelf)
				{
					xbox.SetActive(true);
				}
			}
		}
		else
		{
			// Requires a parent while self is false. If the parent's name matches none of the
			// three, the platform objects are left as they are.
			if (transform.parent.name == "PC")
			{
				if (!pc.activeSelf)
				{
					pc.SetActive(true);
				}
				
				if (ps4.activeSelf)
				{
					ps4.SetActive(false);
				}
				
				if (xbox.activeSelf)
				{
					xbox.SetActive(false);
				}
			}
			
			if (transform.parent.name == "PS4")
			{
				if (pc.activeSelf)
				{
					pc.SetActive(false);
				}
				
				if (!ps4.activeSelf)
				{
					ps4.SetActive(true);
				}
				
				if (xbox.activeSelf)
				{
					xbox.SetActive(false);
				}
			}
			
			if (transform.parent.name == "XBOX")
			{
				if (pc.activeSelf)
				{
					pc.SetActive(false);
				}
				
				if (ps4.activeSelf)
				{
					ps4.SetActive(false);
				}
				
				if (!xbox.activeSelf)
				{
					xbox.SetActive(true);
				}
			}
			
			// This check comes after the parent-based pass, so on the call where self first
			// becomes true the parent's name still decided what is shown; the object's own name
			// takes over on the next call.
			if (transform.name == "PC" || transform.name == "PS4" || transform.name == "XBOX")
			{
				self = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (self)
		{
			if (transform.name == "PC")
			{
				if (!pc.activeSelf)
				{
					pc.SetActive(true);
				}
				
				if (ps4.activeSelf)
				{
					ps4.SetActive(false);
				}
				
				if (xbox.activeSelf)
				{
					xbox.SetActive(false);
				}
			}
			
			if (transform.name == "PS4")
			{
				if (pc.activeSelf)
				{
					pc.SetActive(false);
				}
				
				if (!ps4.activeSelf)
				{
					ps4.SetActive(true);
				}
				
				if (xbox.activeSelf)
				{
					xbox.SetActive(false);
				}
			}
			
			if (transform.name == "XBOX")
			{
				if (pc.activeSelf)
				{
					pc.SetActive(false);
				}
				
				if (ps4.activeSelf)
				{
					ps4.SetActive(false);
				}
				
				if (!xbox.activeSelf)
				{
					xbox.SetActive(true);
				}
			}
		}
		else
		{
			if (transform.parent.name == "PC")
			{
				if (!pc.activeSelf)
				{
					pc.SetActive(true);
				}
				
				if (ps4.activeSelf)
				{
					ps4.SetActive(false);
				}
				
				if (xbox.activeSelf)
				{
					xbox.SetActive(false);
				}
			}
			
			if (transform.parent.name == "PS4")
			{
				if (pc.activeSelf)
				{
					pc.SetActive(false);
				}
				
				if (!ps4.activeSelf)
				{
					ps4.SetActive(true);
				}
				
				if (xbox.activeSelf)
				{
					xbox.SetActive(false);
				}
			}
			
			if (transform.parent.name == "XBOX")
			{
				if (pc.activeSelf)
				{
					pc.SetActive(false);
				}
				
				if (ps4.activeSelf)
				{
					ps4.SetActive(false);
				}
				
				if (!xbox.activeSelf)
				{
					xbox.SetActive(true);
				}
			}
			
			if (transform.name == "PC" || transform.name == "PS4" || transform.name == "XBOX")
			{
				self = true;
			}
		}
	}
}
