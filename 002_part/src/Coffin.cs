/*
 * Spawns loot and an optional particle effect when hit by an Attack_Max, Attack_High,
 * Attack_Medium or Attack_Low object, then removes either the whole object or just this component.
 * A static flag shared by all instances allows one coffin at a time: Start lets an instance claim
 * it and destroys the parent of any later one, unless CharacterSelect.gravedigger is set.
 * OnDestroy hands the flag back only from an instance that claimed it.
 */
using System;
using UnityEngine;

public class Coffin : MonoBehaviour
{
    /// <summary>
    /// Runs both when the object is destroyed and when only this component is removed by
    /// Destroy(this), so either outcome of a hit frees the flag; an instance rejected in Start
    /// never owned it and leaves the flag as it is.
    /// </summary>
    private void OnDestroy()
    {
        if (this.ownsflag && Coffin.coffinplaced)
        {
            Coffin.coffinplaced = false;
        }
    }

    private void Start()
    {
        // With gravedigger set, every instance claims the flag and marks itself owner, so the
        // first owner destroyed clears it even while other coffins remain.
        if (!Coffin.coffinplaced || CharacterSelect.gravedigger)
        {
            Coffin.coffinplaced = true;
            this.ownsflag = true;
            return;
        }
        // Removes the parent rather than this object, so the coffin is expected to sit under a
        // parent; destroying the parent takes this object and its components with it.
        UnityEngine.Object.Destroy(this.transform.parent.gameObject);
    }

    private void OnCollisionEnter(Collision hit)
    {
        // Computed before the tag checks: obj spawns at a fixed height of 1.25 and 3 units lower
        // on z, e.g. a coffin at (10, 0, 8) spawns obj at (10, 1.25, 5).
        Vector3 position = new Vector3(this.transform.position.x, 1.25f, this.transform.position.z - 3f);
        if (hit.gameObject.CompareTag("Attack_Max"))
        {
            if (this.obj != null)
            {
                GameObject spawned = UnityEngine.Object.Instantiate<GameObject>(this.obj, position, Quaternion.identity);
                spawned.transform.parent = this.transform.parent;
            }
            if (this.array)
            {
                // Range with ints excludes the maximum, so the index runs from 0 to Length - 1;
                // with array set and objarray empty, the index is 0 and the lookup throws.
                GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.objarray[UnityEngine.Random.Range(0, this.objarray.Length)], this.transform.position, Quaternion.identity);
                item.transform.parent = this.transform.parent;
            }
            if (this.particle)
            {
                GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.fx, this.transform.position, Quaternion.identity);
                // The effect copy is removed one second after it spawns.
                UnityEngine.Object.Destroy(effect, 1f);
            }
            if (!this.dontdel)
            {
                UnityEngine.Object.Destroy(this.gameObject);
                return;
            }
            // Only this component goes, so the object stays in the scene but no longer reacts to
            // hits.
            UnityEngine.Object.Destroy(this);
            return;
        }
        else if (hit.gameObject.CompareTag("Attack_High"))
        {
            if (this.obj != null)
            {
                GameObject spawned = UnityEngine.Object.Instantiate<GameObject>(this.obj, position, Quaternion.identity);
                spawned.transform.parent = this.transform.parent;
            }
            if (this.array)
            {
                GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.objarray[UnityEngine.Random.Range(0, this.objarray.Length)], this.transform.position, Quaternion.identity);
                item.transform.parent = this.transform.parent;
            }
            if (this.particle)
            {
                GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.fx, this.transform.position, Quaternion.identity);
                UnityEngine.Object.Destroy(effect, 1f);
            }
            if (!this.dontdel)
            {
                UnityEngine.Object.Destroy(this.gameObject);
                return;
            }
            UnityEngine.Object.Destroy(this);
            return;
        }
        else if (hit.gameObject.CompareTag("Attack_Medium"))
        {
            if (this.obj != null)
            {
                GameObject spawned = UnityEngine.Object.Instantiate<GameObject>(this.obj, position, Quaternion.identity);
                spawned.transform.parent = this.transform.parent;
            }
            if (this.array)
            {
                GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.objarray[UnityEngine.Random.Range(0, this.objarray.Length)], this.transform.position, Quaternion.identity);
                item.transform.parent = this.transform.parent;
            }
            if (this.particle)
            {
                GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.fx, this.transform.position, Quaternion.identity);
                UnityEngine.Object.Destroy(effect, 1f);
            }
            if (!this.dontdel)
            {
                UnityEngine.Object.Destroy(this.gameObject);
                return;
            }
            UnityEngine.Object.Destroy(this);
            return;
        }
        else if (hit.gameObject.CompareTag("Attack_Low"))
        {
            if (this.obj != null)
            {
                GameObject spawned = UnityEngine.Object.Instantiate<GameObject>(this.obj, position, Quaternion.identity);
                spawned.transform.parent = this.transform.parent;
            }
            if (this.array)
            {
                GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.objarray[UnityEngine.Random.Range(0, this.objarray.Length)], this.transform.position, Quaternion.identity);
                item.transform.parent = this.transform.parent;
            }
            if (this.particle)
            {
                GameObject effect = UnityEngine.Object.Instantiate<GameObject>(this.fx, this.transform.position, Quaternion.identity);
                UnityEngine.Object.Destroy(effect, 1f);
            }
            if (!this.dontdel)
            {
                UnityEngine.Object.Destroy(this.gameObject);
                return;
            }
            UnityEngine.Object.Destroy(this);
        }
    }

    public GameObject obj;

    public GameObject[] objarray;

    public bool array;

    public bool dontdel;

    public bool particle;

    public GameObject fx;

    /// <summary>
    /// Shared by every Coffin; true while some instance holds the one-coffin slot.
    /// </summary>
    public static bool coffinplaced;

    /// <summary>
    /// True only on an instance that set coffinplaced in its own Start.
    /// </summary>
    private bool ownsflag;
}
