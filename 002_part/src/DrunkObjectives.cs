/*
 * Marks a scene object as a drunk-quest bottle or pizza and adds to DrunkQuest's static counts
 * when it is destroyed while the quest is started. Pizzas also detach their arrow, level it, and
 * show it in Start while fewer than eight pizzas are counted.
 */
using UnityEngine;

public class DrunkObjectives : MonoBehaviour
{

    public bool bottles;
    public bool pizza;

    public GameObject arrow;

    void Awake()
    {
        transform.rotation = Quaternion.identity;

        if (pizza)
        {

            arrow.transform.parent = null;
            arrow.transform.rotation = Quaternion.identity;

        }
    }

    // Use this for initialization
    void Start()
    {

        if (DrunkQuest.started == true && pizza == true && DrunkQuest.pizza < 8)
        {
            if (arrow.activeSelf == false)
            {
                arrow.SetActive(true);
            }
        }

    }

    void OnDestroy()
    {

        if (bottles == true && DrunkQuest.started == true)
        {
            DrunkQuest.bottles++;
        }
        if (pizza == true && DrunkQuest.started == true)
        {
            DrunkQuest.pizza++;
        }

    }
}
