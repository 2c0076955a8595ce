using UnityEngine;

public class SaveOptions : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
       
    }


    public static float music = 7;
    public static float sfx = 5;
    public static bool shake = true;
    public static bool blur = true;
    public static bool blood = true;

}
