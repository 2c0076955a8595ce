/*
 * Shows a dark overlay renderer over any map other than MapManager.targetMap and switches that
 * map's bounds objects on or off. Start sets the first state. Update then keeps it in step, but
 * acts on a differing map only once Cutscene.started is set, and shows the overlay only when all
 * four MapChooser player-dead flags are true. Entrance overlays never switch the renderer on.
 */
using UnityEngine;
using System;

public class DarkOverlay : MonoBehaviour {
	
	private Renderer rend;
	public int map;
    public GameObject bounds;
    public GameObject offscreenbounds;
    public bool rogue;
    public bool entrance;
	
	
	
	// Use this for initialization
	void Start () {
        if (rogue)
        {
            // Rogue overlays take their map number from the parent's name, which must parse as an
            // integer or Int32.Parse throws.
            map = Int32.Parse(transform.parent.name);
        }
		rend = GetComponent<Renderer>();
	    if(bounds!=null)
     	{
	    	if(MapManager.targetMap != map)
   			{
                if(entrance==false)
                {
                    rend.enabled = true;
                }
	            if(bounds.activeSelf == true)
	            {
		            bounds.SetActive(false);
	            }
                // offscreenbounds is read whenever bounds is set, so the two must be assigned
                // together.
                if (offscreenbounds.activeSelf == true)
                {
                    offscreenbounds.SetActive(false);
                }
      		}
   		    else
   		    {
   		        rend.enabled = false; 
                if(bounds.activeSelf == false && Cutscene.started)
	    {
		  bounds.SetActive(true);
	    }
                if(offscreenbounds.activeSelf == false)
	    {
	    }
   		    }
     	}
     	else
     	{
            if (MapManager.targetMap != map)
            {
                if(entrance==false)
                {
                    rend.enabled = true;
                }
            }
   		    else
   		    {
   		        rend.enabled = false; 
   		    }	
     	}
    }
	

	void Update () {
		
	    if(bounds!=null)
     	{
	    	// Before Cutscene.started is set this test fails even for a differing map, so control
	    	// falls to the else branch and the renderer is hidden.
	    	if(MapManager.targetMap != map && Cutscene.started)
   			{
                // Inside this branch the renderer is only ever switched on, never off.
                if(MapChooser.player1Dead == true && MapChooser.player2Dead == true && MapChooser.player3Dead == true && MapChooser.player4Dead == true && entrance==false)
                {
                    rend.enabled = true;
                }
		    if(bounds.activeSelf == true)
	    {
		  bounds.SetActive(false);
	    }
                if (offscreenbounds.activeSelf == true)
                {
                    offscreenbounds.SetActive(false);
                }
      		}
   		    else
   		    {
                if(rend!=null)
                    rend.enabled = false; 
            
            if(bounds.activeSelf == false && Cutscene.started)
	        {
		      bounds.SetActive(true);
	        }
                if(offscreenbounds.activeSelf == false)
	        {
	        }
   		    }
     	}
     	else
     	{
		    // Without bounds the overlay shows only for a differing map with all four players dead
		    // and no entrance flag; every other case hides it.
		    if(MapManager.targetMap != map && MapChooser.player1Dead == true && MapChooser.player2Dead == true && MapChooser.player3Dead == true && MapChooser.player4Dead == true)
            {
                    if(entrance==false)
                    {
                    rend.enabled = true;
                    }
            }
   		    else
   		    {
   		        rend.enabled = false; 
   		    }	
     	}
      
	}
}
