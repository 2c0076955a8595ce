/*
 * Marks a piece of loot that is still to be collected. DistanceHide keeps a trash object that holds one
 * and destroys one that does not.
 */
using UnityEngine;

public class Collect : MonoBehaviour
{
}
