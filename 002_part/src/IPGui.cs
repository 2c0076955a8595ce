/*
 * Draws a text field on each GUI pass. Edits go straight into the static ipAddress, capped at 25
 * characters.
 */
using UnityEngine;

public class IPGui : MonoBehaviour
{
    public static string ipAddress = "192.168.1.0"; // Default IP Address

    void OnGUI()
    {
        ipAddress = GUI.TextField(new Rect(10, 10, 150, 20), ipAddress, 25);// creates textfield for user to type IP they want to join
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
