/*
 * Moves this object each frame so that it eases toward a player object, raised by height on y and
 * pulled back by distance on z. While it has no target, it looks up the player object chosen by
 * nextHand, or destroys itself if setTarget is set. Once it has a target, it damps each axis
 * separately, and velocity carries the damping state from frame to frame.
 */
using UnityEngine;

[System.Serializable]
public partial class HandSmoothFollow2D : MonoBehaviour
{
	public HandSmoothFollow2D ()
	{
		this.speed = 0.3f;
		this.distance = 10;
		this.height = 10;
	}

	public virtual void Start ()
	{
		this.thisTransform = base.transform;
	}

	public virtual void Update ()
	{
		if (target == null) {
			// Destroy takes effect after the current frame, so the lookup below still runs this
			// frame.
			if (setTarget) Destroy (this.gameObject);

			// If nextHand is outside 1 to 4, targetFinder keeps whatever it held before.
			if(nextHand==1){this.targetFinder = GameObject.Find ("/Players/Player1");}
			if(nextHand==2){this.targetFinder = GameObject.Find ("/Players/Player2");}
			if(nextHand==3){this.targetFinder = GameObject.Find ("/Players/Player3");}
			if(nextHand==4){this.targetFinder = GameObject.Find ("/Players/Player4");}

			if (this.targetFinder != null) {
				target = this.targetFinder.transform;
			}
		}
		else{
			// Clearing target makes the next Update run the nextHand lookup again, and the null
			// check below skips movement for this frame.
			if(change){target = null;change = false;}

			if (target != null) {
				float newX = Mathf.SmoothDamp (this.thisTransform.position.x,target.position.x, ref this.velocity.x, this.speed);
				Vector3 newPosition = this.thisTransform.position;
				newPosition.x = newX;
				thisTransform.position = newPosition;

				float newY = Mathf.SmoothDamp (this.thisTransform.position.y,(target.position.y + this.height), ref this.velocity.y, this.speed);
				newPosition = this.thisTransform.position;
				newPosition.y = newY;
				thisTransform.position = newPosition;

				float newZ = Mathf.SmoothDamp (this.thisTransform.position.z,(target.position.z - this.distance), ref this.velocity.z, this.speed);
				newPosition = this.thisTransform.position;
				newPosition.z = newZ;
				thisTransform.position = newPosition;
			}
		}
	}
}
