/*
 * Keeps this object trailing a target at a fixed offset, easing each axis with SmoothDamp every
 * frame. Start picks a parent from the dontdel, arrow and items flags, and unless startfollow is
 * set, it snaps straight to the offset. When the target is gone, the object destroys itself unless
 * home or cam is set, in which case it retargets an object named Home.
 */
using UnityEngine;

[System.Serializable]
public partial class SmoothFollow2D : MonoBehaviour
{
	public SmoothFollow2D ()
	{
		this.speed = 0.3f;
		this.distance = 10f;
		this.height = 10f;
	}

	public virtual void Start ()
	{
		this.thisTransform = base.transform;
		if (!dontdel) thisTransform.parent = null;
		if (arrow) thisTransform.parent = base.transform.parent.parent;
		if (items) thisTransform.parent = base.transform.parent.parent;
		// For example, with the target at (2,0,5) and the defaults of 10, the object is placed at
		// (2,10,-5); target must already be assigned here.
		if (!startfollow) thisTransform.position = new Vector3(target.position.x ,(target.position.y + this.height), (target.position.z - this.distance));
	}

	public virtual void Update ()
	{
		if (target == null) {
			if(!home && !cam)Destroy (this.gameObject);
			else{
				GameObject homeObject = null;
				homeObject = GameObject.Find("Home");
				if (homeObject != null) {
					target = homeObject.transform;
				}
			}
		}
		else{
		
		// speed is the SmoothDamp smooth time, about how long in seconds each axis takes to close
		// the gap.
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
