/*
 * Picks the sprite for one of four player slots every frame. The slot's PlayerManager value
 * selects an index, and that player's Players skin value selects which of four sprite arrays to
 * read it from. The result is written to the SpriteRenderer cached in Start.
 */
using UnityEngine;

public class PlayerIcon : MonoBehaviour {

	/// <summary>
	/// Kept across frames, so if player is not 1 to 4, the previous index (initially 0) remains and
	/// no sprite is assigned.
	/// </summary>
	private int chosen;

	private SpriteRenderer chosenSprite;

	public Sprite[] sprite;
	public Sprite[] sprite1;
	public Sprite[] sprite2;
	public Sprite[] sprite3;

	public int player = 1;

	// Use this for initialization
	void Start () {

		chosenSprite = GetComponent<SpriteRenderer>();

	}
	
	// Update is called once per frame
	void Update () {

		if (player == 1) {
			// The values are one-based: currentOne of 3 gives index 2. Zero or less is raised to 0
			// below, but there is no upper limit, so every array must be longer than the largest
			// value used.
			chosen = PlayerManager.currentOne-1;		
		}
		if (player == 2) {
			chosen = PlayerManager.currentTwo-1;		
		}
		if (player == 3) {
			chosen = PlayerManager.currentThree-1;		
		}
		if (player == 4) {
			chosen = PlayerManager.currentFour-1;		
		}
		if (chosen < 0) {
			chosen = 0;

		}
		// A skin value outside 0 to 3 matches no branch and leaves the current sprite in place.
		if (player == 1) {
			if (Players.p1Skin == 0) {
				chosenSprite.sprite = sprite [chosen];
			}
			if (Players.p1Skin == 1) {
				chosenSprite.sprite = sprite1 [chosen];
			}
			if (Players.p1Skin == 2) {
				chosenSprite.sprite = sprite2 [chosen];
			}
			if (Players.p1Skin == 3) {
				chosenSprite.sprite = sprite3 [chosen];
			}
		}
		if (player == 2) {
			if (Players.p2Skin == 0) {
				chosenSprite.sprite = sprite [chosen];
			}
			if (Players.p2Skin == 1) {
				chosenSprite.sprite = sprite1 [chosen];
			}
			if (Players.p2Skin == 2) {
				chosenSprite.sprite = sprite2 [chosen];
			}
			if (Players.p2Skin == 3) {
				chosenSprite.sprite = sprite3 [chosen];
			}
		}
		if (player == 3) {
			if (Players.p3Skin == 0) {
				chosenSprite.sprite = sprite [chosen];
			}
			if (Players.p3Skin == 1) {
				chosenSprite.sprite = sprite1 [chosen];
			}
			if (Players.p3Skin == 2) {
				chosenSprite.sprite = sprite2 [chosen];
			}
			if (Players.p3Skin == 3) {
				chosenSprite.sprite = sprite3 [chosen];
			}
		}
		if (player == 4) {
			if (Players.p4Skin == 0) {
				chosenSprite.sprite = sprite [chosen];
			}
			if (Players.p4Skin == 1) {
				chosenSprite.sprite = sprite1 [chosen];
			}
			if (Players.p4Skin == 2) {
				chosenSprite.sprite = sprite2 [chosen];
			}
			if (Players.p4Skin == 3) {
				chosenSprite.sprite = sprite3 [chosen];
			}
		}

	}
}
