/*
 * Animates a UI Image or SpriteRenderer in one of two modes. With stringOn, the object grows and
 * shrinks between sizeMin and sizeMax, but only while its current sprite's name equals spriteName.
 * Otherwise the scale stays at sizeMin and the alpha pulses between 0.4 and 1, applied only to a
 * SpriteRenderer. Both modes share the flip direction flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pulsate : MonoBehaviour {

	float alphaFade;
	Image image;
	SpriteRenderer sprite;
	bool flip;
	public bool stringOn;
	public string spriteName;
	public bool slow;
	public bool spriteRend;
	float size;
	public float sizeMax = 1.1f;
	public float sizeMin = 1.0f;
	public bool icon;

	// Use this for initialization
	void Start () {
		size = sizeMin;
		alphaFade = 0;

		if(spriteRend) {
			sprite = GetComponent<SpriteRenderer>();
		} else {
			image = GetComponent<Image>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(stringOn) {
			if(spriteRend) {
				// If the sprite does not match, size freezes at its last value.
				if(sprite.sprite.name == spriteName) {
					Grow();
				}
			} else {
				if(image.sprite.name == spriteName) {
					Grow();
				}
			}
		} else {
			Pulse();
			size = sizeMin;

			if(spriteRend) {
				sprite.color = new Color(1, 1, 1, alphaFade);
			}
		}

		this.transform.localScale = new Vector3(size, size, size);
	}

	/// <summary>
	/// Starting from 0, the alpha rises for 1 s to reach 1, then falls for 0.6 s to 0.4, and
	/// repeats.
	/// </summary>
	void Pulse() {
		if (flip == true) {
			alphaFade -= 1 * Time.deltaTime;

			if(alphaFade <= 0.4f) {
				flip = !flip;
			}
		} else {
			alphaFade += 1 * Time.deltaTime;
							
			if(alphaFade >= 1.0f) {
				flip = !flip;
			}
		}
	}

	/// <summary>
	/// Rates are in units per second. Going from 1.0 to 1.1 takes 0.2 s at the fast rate, 1 s when
	/// slow, and 20 s for a slow icon.
	/// </summary>
	void Grow() {
		if (flip == true) {
			if(slow) {
				if(icon) {
					size -= 0.005f * Time.deltaTime;
				} else {
					size -= 0.1f * Time.deltaTime;
				}
			} else {
				size -= 0.5f * Time.deltaTime;
			}

			if(size <= sizeMin) {
				flip = !flip;
			}
		} else {
			if(slow) {
				if(icon) {
					size += 0.005f * Time.deltaTime;
				} else {
					size += 0.1f * Time.deltaTime;
				}
			} else {
				size += 0.5f * Time.deltaTime;
			}

			if(size >= sizeMax) {
				flip = !flip;
			}
		}
	}
}
