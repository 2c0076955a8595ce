/*
 * Turns a breakable box into loot when an attack trigger touches it. OnTriggerEnter reads the
 * attack's tag, the static Home.level and the active scene's build index. From these it decides
 * how many copies of the obj prefab and how many random picks from objarray to spawn at the box's
 * position, all parented to the box's own parent. It can then spawn a short-lived effect, swaps
 * the intact visuals for the broken ones, and strips the collider, rigidbody and this component,
 * so the box can break only once. Start and Update do nothing; all behaviour comes from the
 * trigger event.
 */
using UnityEngine;
using System;

public class CardboardBox : MonoBehaviour
{
    public GameObject box;
    /// <summary>
    /// Intact visuals, deactivated when the box breaks.
    /// </summary>
    public GameObject parts;
    /// <summary>
    /// Disabled on break so this box gets no further trigger events.
    /// </summary>
    public Collider boxcol;
    /// <summary>
    /// Destroyed on break, so physics no longer moves the debris.
    /// </summary>
    public Rigidbody boxrb;
    /// <summary>
    /// Broken-box visuals, activated on break in place of parts.
    /// </summary>
    public GameObject brokenbox;
    /// <summary>
    /// Optional prefab spawned several times per break; when null those spawns are skipped, so a
    /// box can drop only array picks or nothing at all.
    /// </summary>
    public GameObject obj;
    /// <summary>
    /// Pool for random drops. Each pick is independent, so the same prefab can come out more than
    /// once. It must hold at least one entry whenever array is set, because an index is taken from
    /// it.
    /// </summary>
    public GameObject[] objarray;
    /// <summary>
    /// Enables the objarray drops; when false no random picks are made.
    /// </summary>
    public bool array;
    public bool dontdel;
    /// <summary>
    /// When set, fx is spawned on break and must then be assigned.
    /// </summary>
    public bool particle;
    public GameObject fx;

    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Handles the hit. The tags are tested in the order Max, High, Medium, Low, so at most one
    /// branch runs, and any other tag leaves the box untouched. Each branch spawns drops,
    /// optionally the effect, and then runs the same teardown.
    /// </summary>
    void OnTriggerEnter(Collider hit)
    {
        // Max drops grow with the level: level 1 gives 3 obj copies and 3 array picks, level 2
        // gives 4 and 4, and level 3 gives 6 and 6. The level 1 and 2 cases apply only in scenes
        // with build index 9 or lower.
        if (hit.gameObject.CompareTag("Attack_Max"))
        {
            // Level 1 in a scene with build index 9 or lower: three copies of obj plus three
            // independent random picks.
            if(Home.level==1 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex <= 9)
            {
                if (obj!=null)
                {
                    // Every drop spawns at the box's exact position with no rotation.
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    // Drops are parented to the box's parent rather than the box, so they stay
                    // under the same scene branch but outside this object; if the box has no
                    // parent they land at the scene root.
                    g.transform.parent = this.transform.parent;
                    GameObject g2 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g2.transform.parent = this.transform.parent;
                    GameObject g3 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g3.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    // Random.Range with int arguments excludes the upper bound, so for a
                    // four-entry array the index is 0 to 3 and stays inside the array.
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            // Level 2 in a scene with build index 9 or lower: four copies of obj plus four random
            // picks.
            if(Home.level==2 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex <= 9)
            {
                if (obj!=null)
                {
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                    GameObject g2 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g2.transform.parent = this.transform.parent;
                    GameObject g3 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g3.transform.parent = this.transform.parent;
                    GameObject g4 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g4.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            // Because of the OR, any scene with build index above 9 uses this six-drop case
            // whatever the level. For example, level 1 in scene 12 fails the first case on the
            // index and lands here. With a level outside 1 to 3 in a scene with build index 9 or
            // lower, no case matches and the box breaks with no drops.
            if(Home.level==3 || UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex > 9)
            {
                if (obj!=null)
                {
                    // Six copies of obj, the largest count in this component.
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                    GameObject g2 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g2.transform.parent = this.transform.parent;
                    GameObject g3 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g3.transform.parent = this.transform.parent;
                    GameObject g4 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g4.transform.parent = this.transform.parent;
                    GameObject g5 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g5.transform.parent = this.transform.parent;
                    GameObject g6 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g6.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                // This block makes two picks, bringing the array total for this case to six.
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                    GameObject go2 = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go2.transform.parent = this.transform.parent;
                }
            }
            // The effect is spawned unparented at the box's position.
            if(particle)
            {
                GameObject go = Instantiate(fx, transform.position, Quaternion.identity) as GameObject;
                // The delayed Destroy lets the effect live for one second, independent of the
                // box's own teardown.
                Destroy(go, 1f);
            }
            // Teardown hides the intact model and shows the broken one, so the box stays visible
            // as debris.
            parts.SetActive(false);
            brokenbox.SetActive(true);
            // Disabling the collider takes effect at once, unlike the deferred component removal
            // below, so no second trigger can slip into this frame.
            boxcol.enabled = false;
            Destroy(boxrb);
            // Only this component is removed; the GameObject and its broken visuals stay in the
            // scene. Unity performs the removal at the end of the frame.
            Destroy(this);
        }
        else if (hit.gameObject.CompareTag("Attack_High"))
        {
            // High, Medium and Low hits share one table. It ignores the scene index and shrinks as
            // the level rises: level 3 gives 1 obj copy and 1 pick, level 2 gives 2 and 2, and
            // level 1 gives 3 and 3. Any other level drops nothing.
            if(Home.level==3)
            {
                if (obj!=null)
                {
                    // Level 3: one copy of obj and one random pick.
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            // Level 2: two copies of obj plus two random picks.
            if(Home.level==2)
            {
                if (obj!=null)
                {
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                    GameObject g2 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g2.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            // Level 1: three copies of obj plus three random picks, the same as a level-1 Max hit
            // in a scene with build index 9 or lower.
            if(Home.level == 1)
            {
                if (obj!=null)
                {
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                    GameObject g2 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g2.transform.parent = this.transform.parent;
                    GameObject g3 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g3.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            // Same one-second effect as in the Max branch.
            if(particle)
            {
                GameObject go = Instantiate(fx, transform.position, Quaternion.identity) as GameObject;
                Destroy(go, 1f);
            }
            // Same teardown as the Max branch, so this box cannot break a second time.
            parts.SetActive(false);
            brokenbox.SetActive(true);
            boxcol.enabled = false;
            Destroy(boxrb);
            Destroy(this);
        }
        else if(hit.gameObject.CompareTag("Attack_Medium"))
        {
            // Medium hits drop exactly as High hits do at each level.
            if(Home.level==3)
            {
                if (obj!=null)
                {
                    // Level 3: one copy and one pick.
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            if(Home.level==2)
            {
                if (obj!=null)
                {
                    // Level 2: two copies and, below, two picks.
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                    GameObject g2 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g2.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            if(Home.level == 1)
            {
                if (obj!=null)
                {
                    // Level 1: three copies and, below, three picks.
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                    GameObject g2 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g2.transform.parent = this.transform.parent;
                    GameObject g3 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g3.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            if(particle)
            {
                GameObject go = Instantiate(fx, transform.position, Quaternion.identity) as GameObject;
                Destroy(go, 1f);
            }
            parts.SetActive(false);
            brokenbox.SetActive(true);
            boxcol.enabled = false;
            Destroy(boxrb);
            Destroy(this);
        }
        else if(hit.gameObject.CompareTag("Attack_Low"))
        {
            // Low hits drop exactly as High and Medium hits do; only the tag differs.
            if(Home.level==3)
            {
                if (obj!=null)
                {
                    // Level 3: one copy and one pick.
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            if(Home.level==2)
            {
                if (obj!=null)
                {
                    // Level 2: two copies and two picks.
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                    GameObject g2 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g2.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            if(Home.level == 1)
            {
                if (obj!=null)
                {
                    // Level 1: three copies and three picks.
                    GameObject g = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g.transform.parent = this.transform.parent;
                    GameObject g2 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g2.transform.parent = this.transform.parent;
                    GameObject g3 = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;
                    g3.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
                if (array)
                {
                    GameObject go = Instantiate(objarray[UnityEngine.Random.Range(0, objarray.Length)], transform.position, Quaternion.identity) as GameObject;
                    go.transform.parent = this.transform.parent;
                }
            }
            if(particle)
            {
                GameObject go = Instantiate(fx, transform.position, Quaternion.identity) as GameObject;
                Destroy(go, 1f);
            }
            // Final teardown; after this frame the box no longer reacts to any tag.
            parts.SetActive(false);
            brokenbox.SetActive(true);
            boxcol.enabled = false;
            Destroy(boxrb);
            Destroy(this);
        }

    }
}
