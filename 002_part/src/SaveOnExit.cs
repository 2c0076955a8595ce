/*
 * Empty component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class SaveOnExit : MonoBehaviour
{
    void Start()
    {


    }

    void Update()
    {
       
    }



}
