/*
 * Each frame rebuilds one TextMesh with the TrackTotal totals, one value per line, then a blank
 * line and Game.time as h:mm:ss.
 */
using UnityEngine;

public class TheEndStats : MonoBehaviour {

	public TextMesh values;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		string time;
		int life;
		// Integer division, so a herd count of 5 gives 2.
		life = TrackTotal.herd / 2;
		// The clock is truncated to whole seconds first. 3725.6 s becomes 3725 and prints as
		// 1:02:05, with hours left unpadded.
		time = string.Format ("{0}:{1:00}:{2:00}", (int)(((int)Game.time / 3600)),((int)Game.time % 3600 / 60), (int)(((int)Game.time % 3600) % 60));
		values.text = TrackTotal.zombies.ToString()
			+ "\n"+TrackTotal.food.ToString()
				+ "\n"+TrackTotal.resources.ToString()
					+ "\n"+TrackTotal.bones.ToString()
						+ "\n"+TrackTotal.treescut
							+ "\n"+TrackTotal.trees
								+ "\n"+life.ToString() 
									+ "\n"+TrackTotal.herd 
										+ "\n"+TrackTotal.shots
											+ "\n"+TrackTotal.landed 
												+ "\n"+TrackTotal.lives+"\n\n"
													+ time;
		
	}
}
