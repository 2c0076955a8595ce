using UnityEngine;

public class WatcherPlayer : MonoBehaviour
{

    public Players PlayerFunctions;
    public float speed;
    public int player = 0;
    public float rotateSpeed;
    public Death deathScript;

	// Use this for initialization
	void Start () {
		
	}
    // Update is called once per frame
    void Update () {

        player = PlayerManager.chosenOne;
    }

    void FixedUpdate()
    {

        if (PlayerFunctions != null)
        {
            PlayerFunctions.Move(player, speed, rotateSpeed);
        }


    }

}
