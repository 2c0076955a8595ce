/*
 * A pickup trigger. When a Player-tagged collider enters, it sends pickUp with code 1 (key), 2
 * (gas) or 3 (wrench) to the object named EndGame, then destroys itself.
 */
using UnityEngine;

public class itemFound : MonoBehaviour
{
    GameObject endgame;
    public bool key;
    public bool gas;
    public bool wrench;
    // Start is called before the first frame update
    void Start()
    {
        // Looked up once by name. A receiver of pickUp(int) must be on that object, because
        // SendMessage by default reports an error when no receiver exists.
        endgame = GameObject.Find("EndGame");
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if (key)
            {
                endgame.SendMessage("pickUp", 1);
                Destroy(gameObject);
            }
            if (gas)
            {
                endgame.SendMessage("pickUp", 2);
                Destroy(gameObject);
            }
            if (wrench)
            {
                endgame.SendMessage("pickUp", 3);
                Destroy(gameObject);
            }
        }
    }
}
