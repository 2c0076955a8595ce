/*
 * Tints one character-wheel sprite. Alpha is 1 when CharacterSelect's chosen index equals this
 * slot's character and 0.2 otherwise. The grey level comes from whether the static CharacterSelect
 * flag for that character index, 0 to 11, is set.
 */
using UnityEngine;

public class CharacterSelectWheel : MonoBehaviour 
{
	public CharacterSelect chars;
	public int character;
	
	private SpriteRenderer sprite;
	/// <summary>
	/// CheckAvailable only ever raises color to 1, and only a slot past maxCharacters sets it to 0.
	/// It starts at 0 (black), and once a character shows as available it stays white even if its
	/// flag later turns false.
	/// </summary>
	private float alpha, color;
	
	public bool credits;
	
	void Start () 
	{
		sprite = GetComponent<SpriteRenderer>();
	}
	
	void CheckAvailable ()
	{
		//survivor
		if (character == 0)
		{
			if (CharacterSelect.survivor)
			{
				color = 1;
			}
		}
		
		//sheriff
		if (character == 1)
		{
			if (CharacterSelect.sheriff)
			{
				color = 1;
			}
		}
		
		//farmer
		if (character == 2)
		{
			if (CharacterSelect.farmer)
			{
				color = 1;
			}
		}
		
		//counselor
		if (character == 3)
		{
			if (CharacterSelect.counselor)
			{
				color = 1;
			}
		}
		
		//drunk
		if (character == 4)
		{
			if (CharacterSelect.drunk)
			{
				color = 1;
			}
		}
		
		//housewife
		if (character == 5)
		{
			if (CharacterSelect.housewife)
			{
				color = 1;
			}
		}
		
		//jock
		if (character == 6)
		{
			if (CharacterSelect.jock)
			{
				color = 1;
			}
		}
		
		//nurse
		if (character == 7)
		{
			if (CharacterSelect.nurse)
			{
				color = 1;
			}
		}
		
		//girlscout
		if (character == 8)
		{
			if (CharacterSelect.girlscout)
			{
				color = 1;
			}
		}
		
		//gravedigger
		if (character == 9)
		{
			if (CharacterSelect.gravedigger)
			{
				color = 1;
			}
		}
		
		//mountainman
		if (character == 10)
		{
			if (CharacterSelect.mountainman)
			{
				color = 1;
			}
		}
		
		//grimkey
		if (character == 11)
		{
			if (CharacterSelect.grimkey)
			{
				color = 1;
			}
		}
	}
	
	void Update () 
	{
		if (chars.chosen == character)
		{
			alpha = 1;
		}
		else
		{
			alpha = .2f;
		}
		
		// Past maxCharacters a slot goes black unless credits is set, in which case availability
		// is still checked. For example, with maxCharacters 5, character 6 is black.
		if (character > chars.maxCharacters && !credits)
		{
			color = 0;
		}
		else
		{
			CheckAvailable();
		}
        
		sprite.color = new Color(color, color, color, alpha);
	}
}
