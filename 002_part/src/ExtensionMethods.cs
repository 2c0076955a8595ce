/*
 * Maps a value linearly from one range to another, without clamping.
 */
using UnityEngine;

public static class ExtensionMethods {

	public static float Remap(this float value, float from1, float to1, float from2, float to2) {
		// For example, 5 in the range 0..10 remapped to 0..2 gives 0.5 × 2 + 0 = 1.
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}
}
