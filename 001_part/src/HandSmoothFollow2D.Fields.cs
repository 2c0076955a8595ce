using UnityEngine;

// The fields of HandSmoothFollow2D. The statics are set by the hand mode (OldMapManager, PlayerManager):
// nextHand is the player the hand's camera goes to next, change drops the current target, and setTarget
// ends a follower that has lost its target.
public partial class HandSmoothFollow2D : MonoBehaviour
{
	public static bool setTarget;
	public static bool change;
	public static int nextHand;
	public Transform target;
	public float speed;
	public float distance;
	public float height;
	private Transform thisTransform;
	private Vector3 velocity;
	private GameObject targetFinder;
}
