/*
 * Marks farmer-quest objects. Fence pieces entering the trigger set the fence flag, and zombies
 * and crops raise FarmerQuest's counters when destroyed.
 */
using UnityEngine;

public class FarmerObjectives : MonoBehaviour
{
    public bool fence;
    public bool zombie;
    public bool harvest;

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Wood_Fence_Build(Clone)" || other.transform.name == "Wood_Fence_Build" || other.transform.name == "Item5")
        {
            FarmerQuest.fence = true;
        }

    }
    void OnDestroy()
    {
        if (zombie == true)
        {
            FarmerQuest.zombies++;

        }
        if(harvest == true)
        {
            FarmerQuest.corns++;
        }


    }

}
