/*
 * The static shake flag is false while this component is enabled.
 */
using UnityEngine;

public class NoCamShake : MonoBehaviour
{
    public static bool shake = true;

    private void OnEnable()
    {
        shake = false;
    }

    private void OnDisable()
    {
        shake = true;
    }
}
