/*
 * Slides this object along local x toward targetPos each frame, covering a share of the remaining
 * gap set by speed, and snaps back to -3 once x reaches about 3.
 */
using UnityEngine;

public class Transition : MonoBehaviour {
    Vector3 move;
    public float currentPos = -3f;
    public float targetPos = -3f;
    public float speed =  5f;
    public bool reset;
    float targetDiff;
    // Use this for initialization
    void Start () {

          


    }

    // Update is called once per frame
    void Update () {

        move = transform.localPosition;
        currentPos = move.x;
        targetDiff = move.x - targetPos;
        if (move.x > targetPos)
        {



            move.x -= speed * targetDiff * Time.deltaTime;
        }
        if (move.x < targetPos)
        {



            // With x at 0, target 3, speed 5 and a 0.02 s frame, targetDiff is -3 and x gains 0.3;
            // each step shrinks as the gap shrinks.
            move.x += -speed * targetDiff * Time.deltaTime;
        }


        if (Mathf.Approximately(move.x, 3f))
        {

            reset = true;

        }


        // reset is public, so setting it from outside returns both positions and x to -3 in the
        // same frame.
        if (reset == true)
        {

            currentPos = -3f;
            targetPos = -3f;
            move.x = -3f;
            reset = false;

        }

        transform.localPosition = move;

    }







}
