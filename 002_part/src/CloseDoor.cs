/*
 * Sets this object's HingeJoint spring on every collision: strength 250 for Zombie-tagged objects,
 * 5 for anything else, damper 1 either way.
 */
using UnityEngine;

public class CloseDoor : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Zombie"))
        {
            var hinge = GetComponent<HingeJoint>();
            // JointSpring is a struct; edits only apply once the copy is written back.
            var spring = hinge.spring;
            spring.spring = 250f;
            spring.damper = 1f;
            hinge.spring = spring;
            hinge.useSpring = true;

            
        } else
        {
            var hinge = GetComponent<HingeJoint>();
            var spring = hinge.spring;
            spring.spring = 5f;
            spring.damper = 1f;
            hinge.spring = spring;
            hinge.useSpring = true;

        }
    }
}
