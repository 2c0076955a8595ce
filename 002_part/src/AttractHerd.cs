/*
 * Pulls zombies toward this object while the herd countdown is under 19. Start switches the sphere
 * trigger off, so it only comes on through Cool. Each entering zombie, and each zombie still
 * inside while stay is set, gets this transform as its sound target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AttractHerd : MonoBehaviour
{
    SphereCollider colider = null;
    GameObject z = null;
    int currentZom = 0;
    public bool stay = false;
    /// <summary>
    /// Keeps Update from starting a second Cool while one is still running.
    /// </summary>
    bool wait = false;
    public float coolDown = 0.1f;

    // Use this for initialization
    void Start()
    {
        colider = GetComponent<SphereCollider>();
        colider.enabled = false;
    }

    void Update()
    {
        // Reads the shared countdown from HerdSystem. With stay false the trigger stays off.
        if (HerdSystem.time < 19)
        {
            if (stay && wait == false)
            {
                StartCoroutine("Cool");
                wait = true;
            }
        }
    }

    IEnumerator Cool()
    {
        // Turns the trigger off for coolDown seconds and then back on, so it pulses while stay
        // holds.
        colider.enabled = false;
        yield return new WaitForSeconds(coolDown);
        colider.enabled = true;
        wait = false;
    }

    void OnTriggerEnter(Collider zom)
    {

        if (zom.CompareTag("Zombie"))
        {
            z = zom.gameObject;
            if (z.GetComponent<ZombieController>())
            {
                z.GetComponent<ZombieController>().SetSoundTarget(transform);
            }
        }
    }

    void OnTriggerStay(Collider zom)
    {
        if (zom.CompareTag("Zombie") && stay)
        {
            z = zom.gameObject;
            if (z.GetComponent<ZombieController>())
            {
                z.GetComponent<ZombieController>().SetSoundTarget(transform);
            }
        }
    }
}
