/*
 * Shows HerdSystem.level as digit objects. From 0 to 9 only holder one is active and Number turns
 * on number[level]. From 10 up both holders are active, and TwoNumbers turns on number for the
 * tens digit and numberTwo for the ones digit. Every other digit object is deactivated, and only
 * state changes call SetActive.
 */
using UnityEngine;

public class HerdNumber : MonoBehaviour 
{
	public GameObject one, two;
	/// <summary>
	/// number[i] shows digit i, either alone or as the tens digit. numberTwo[i] shows the ones
	/// digit and must be at least as long as number, since both are indexed by the same i.
	/// </summary>
	public GameObject[] number;
	public GameObject[] numberTwo;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{	
		// Levels of 10 and above take the two-digit path. The holders are then placed 0.003 either
		// side of local x 0, where a single digit sits.
		if (HerdSystem.level > 9)
		{
			if (!one.activeSelf)
			{
				one.SetActive(true);
			}
			
			if (!two.activeSelf)
			{
				two.SetActive(true);
			}
			
			TwoNumbers();
			
			one.transform.localPosition = new Vector3 (0.003f, -0.005f, 0);
			
			two.transform.localPosition = new Vector3 (-0.003f, -0.005f, 0);
		}
		else
		{
			if (!one.activeSelf)
			{
				one.SetActive(true);
			}
			
			if (two.activeSelf)
			{
				two.SetActive(false);
			}
			
			
			Number ();
			
			one.transform.localPosition = new Vector3 (0, -0.005f, 0);
		}
	}
	
	/// <summary>
	/// Turns on only number[level] and turns off every numberTwo, so a ones digit left from an
	/// earlier two-digit level does not remain. A level outside the array's range shows no digit.
	/// </summary>
	void Number ()
	{
		for (int i = 0; i < number.Length; i++)
		{
			if (HerdSystem.level == i)
			{
				if (!number[i].activeSelf)
				{
					number[i].SetActive(true);
				}
			}
			else
			{
				if (number[i].activeSelf)
				{
					number[i].SetActive(false);
				}
			}
			
			if (numberTwo[i].activeSelf)
			{
				numberTwo[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// The threshold blocks run in order inside each pass of i, so for a given index the highest
	/// threshold reached writes last. At level 25 the 10 block turns on number[1], then the 20
	/// block turns it off and turns on number[2]. It also turns on numberTwo[5] from 25 - 20. Since
	/// 25 - 10 = 15 matches no index, the 10 block only hides ones digits.
	/// </summary>
	void TwoNumbers ()
	{		
		for (int i = 0; i < number.Length; i++)
		{
			if (HerdSystem.level >= 10)
			{
				if (i != 1)
				{
					if (number[i].activeSelf)
					{
						number[i].SetActive(false);
					}
				}
				else
				{
					if (!number[1].activeSelf)
					{
						number[1].SetActive(true);
					}
				}
				
				// Level minus the threshold equals i only in the highest band reached. At level
				// 100 or more, 9 stays as the tens digit and no ones digit shows, because level -
				// 90 is 10 or more.
				if (HerdSystem.level - 10 == i)
				{
					if (!numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(true);
					}
				}
				else
				{
					if (numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(false);
					}
				}
			}
			
			if (HerdSystem.level >= 20)
			{
				if (i != 2)
				{
					if (number[i].activeSelf)
					{
						number[i].SetActive(false);
					}
				}
				else
				{
					if (!number[2].activeSelf)
					{
						number[2].SetActive(true);
					}
				}
				
				if (HerdSystem.level - 20 == i)
				{
					if (!numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(true);
					}
				}
				else
				{
					if (numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(false);
					}
				}
			}
			
			if (HerdSystem.level >= 30)
			{
				if (i != 3)
				{
					if (number[i].activeSelf)
					{
						number[i].SetActive(false);
					}
				}
				else
				{
					if (!number[3].activeSelf)
					{
						number[3].SetActive(true);
					}
				}
				
				if (HerdSystem.level - 30 == i)
				{
					if (!numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(true);
					}
				}
				else
				{
					if (numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(false);
					}
				}
			}
			
			if (HerdSystem.level >= 40)
			{
				if (i != 4)
				{
					if (number[i].activeSelf)
					{
						number[i].SetActive(false);
					}
				}
				else
				{
					if (!number[4].activeSelf)
					{
						number[4].SetActive(true);
					}
				}
				
				if (HerdSystem.level - 40 == i)
				{
					if (!numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(true);
					}
				}
				else
				{
					if (numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(false);
					}
				}
			}
			
			if (HerdSystem.level >= 50)
			{
				if (i != 5)
				{
					if (number[i].activeSelf)
					{
						number[i].SetActive(false);
					}
				}
				else
				{
					if (!number[5].activeSelf)
					{
						number[5].SetActive(true);
					}
				}
				
				if (HerdSystem.level - 50 == i)
				{
					if (!numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(true);
					}
				}
				else
				{
					if (numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(false);
					}
				}
			}
			
			if (HerdSystem.level >= 60)
			{
				if (i != 6)
				{
					if (number[i].activeSelf)
					{
						number[i].SetActive(false);
					}
				}
				else
				{
					if (!number[6].activeSelf)
					{
						number[6].SetActive(true);
					}
				}
				
				if (HerdSystem.level - 60 == i)
				{
					if (!numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(true);
					}
				}
				else
				{
					if (numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(false);
					}
				}
			}
			
			if (HerdSystem.level >= 70)
			{
				if (i != 7)
				{
					if (number[i].activeSelf)
					{
						number[i].SetActive(false);
					}
				}
				else
				{
					if (!number[7].activeSelf)
					{
						number[7].SetActive(true);
					}
				}
				
				if (HerdSystem.level - 70 == i)
				{
					if (!numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(true);
					}
				}
				else
				{
					if (numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(false);
					}
				}
			}
			
			if (HerdSystem.level >= 80)
			{
				if (i != 8)
				{
					if (number[i].activeSelf)
					{
						number[i].SetActive(false);
					}
				}
				else
				{
					if (!number[8].activeSelf)
					{
						number[8].SetActive(true);
					}
				}
				
				if (HerdSystem.level - 80 == i)
				{
					if (!numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(true);
					}
				}
				else
				{
					if (numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(false);
					}
				}
			}
			
			if (HerdSystem.level >= 90)
			{
				if (i != 9)
				{
					if (number[i].activeSelf)
					{
						number[i].SetActive(false);
					}
				}
				else
				{
					if (!number[9].activeSelf)
					{
						number[9].SetActive(true);
					}
				}
				
				if (HerdSystem.level - 90 == i)
				{
					if (!numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(true);
					}
				}
				else
				{
					if (numberTwo[i].activeSelf)
					{
						numberTwo[i].SetActive(false);
					}
				}
			}
		}
	}
}
