using UnityEngine;

// The fields of SmoothFollow2D: what it follows, how fast, how far behind and above, and the flags that
// Start and Update read.
public partial class SmoothFollow2D : MonoBehaviour
{
	public Transform target;
	public float speed;
	public float distance;
	public float height;
	public bool dontdel, arrow, items, startfollow, home, cam;
	private Transform thisTransform;
	private Vector3 velocity;
}
