/*
 * Breaks a box open when an object tagged Attack_Max, Attack_High, Attack_Medium or Attack_Low
 * collides with it. It first scatters twelve copies of the bullet prefab around the box, then
 * destroys the box itself. All four tag branches hold the same twelve spawn steps, so the tag
 * decides only whether the box reacts, not how many copies appear. The harvest flag is the only
 * state kept between collisions, and it limits a box to one batch before its deferred destruction
 * takes effect.
 */
using UnityEngine;

/// <summary>
/// Unity calls OnCollisionEnter only for non-trigger colliders where at least one side has a
/// Rigidbody, so a trigger collider on this object would never break the box.
/// </summary>
public class BulletBox : MonoBehaviour
{
    [DontSaveMember]
    public GameObject bullet;
    /// <summary>
    /// Set once a batch has been spawned. Destroy only removes the object at the end of the frame,
    /// so further contacts in the same frame can call OnCollisionEnter again, and this flag keeps
    /// them from spawning a second twelve.
    /// </summary>
    bool harvest = false;

    /// <summary>
    /// Scratch value rewritten before every Instantiate; after a batch it just holds the last spawn
    /// point and nothing else reads it.
    /// </summary>
    Vector3 bulletPos;
	
	/// <summary>
	/// A GameObject carries one tag and the checks are chained with else-if, so a hit enters at
	/// most one branch; any other tag leaves the box untouched and alive.
	/// </summary>
	void OnCollisionEnter(Collision hit)
    {
        // Every branch ends with Destroy on the box, so the first qualifying hit always removes
        // it, whatever the state of bullet or harvest.
        if (hit.gameObject.CompareTag("Attack_Max"))
        {
            // Both conditions are needed: the null test avoids instantiating a missing prefab, and
            // harvest blocks a repeat batch from a second contact in the same frame.
            if (bullet != null && harvest == false)
            {
                // Random.Range with int arguments excludes the upper bound, so the x and z offsets
                // are each -1 or 0 and the y offset is always 0. With the box at (5, 2, 5), every
                // bullet lands on one of (4, 2, 4), (5, 2, 4), (4, 2, 5) or (5, 2, 5), so twelve
                // bullets share at most four spots.
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                // Quaternion.identity gives every copy world-aligned rotation however the box is
                // turned, and the copies are created without a parent, so they remain after the
                // box is removed.
                Instantiate(bullet, bulletPos, Quaternion.identity);
                // Each step draws fresh offsets, so any two bullets may or may not coincide; with
                // only four possible spots and twelve copies, at least some copies always share a
                // spot.
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                // Marked after the last copy; the flag lives on this component, so it only matters
                // until the Destroy below takes effect.
                harvest = true;
            }
            // Sits outside the inner if, so a box with no bullet prefab, or one already harvested
            // this frame, is still scheduled for removal on every qualifying hit.
            Destroy(this.gameObject);
        }

        else if (hit.gameObject.CompareTag("Attack_High"))
        {
            // Same test as the Attack_Max branch; nothing is shared between branches, so changing
            // the payout for one tag means editing that branch's block alone.
            if (bullet != null && harvest == false)
            {
                // Same offset rule as above: x and z shift by -1 or 0 and the height stays at the
                // box's own y.
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                // Any later contact before removal finds harvest true and skips straight to
                // Destroy.
                harvest = true;
            }
            // Calling Destroy again on an object already marked for destruction this frame changes
            // nothing, so repeated contacts reaching this line have no further effect.
            Destroy(this.gameObject);
        }

        else if (hit.gameObject.CompareTag("Attack_Medium"))
        {
            // Attack_Medium yields the same twelve copies as the higher tags; no branch scales the
            // count by attack level.
            if (bullet != null && harvest == false)
            {
                // Twelve draws of three Random.Range calls each advance Unity's shared random
                // state, so other code using UnityEngine.Random sees a different sequence after a
                // box breaks.
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                // Closes this box to further payouts exactly as the other branches do.
                harvest = true;
            }
            Destroy(this.gameObject);
        }

        else if (hit.gameObject.CompareTag("Attack_Low"))
        {
            // Even the lowest attack tag breaks the box outright; there is no hit counter or
            // health, so one contact with any of these four tags is enough.
            if (bullet != null && harvest == false)
            {
                // Twelve copies again, at the same four possible offsets around the box's position
                // at the moment of the hit.
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                bulletPos = new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y + Random.Range(0, 1), this.transform.position.z + Random.Range(-1, 1));
                Instantiate(bullet, bulletPos, Quaternion.identity);
                // Set last, as in the other branches, once the batch is complete.
                harvest = true;
            }
            // Destroying the whole GameObject also removes this component, so harvest is never
            // reset and a box is never reused.
            Destroy(this.gameObject);
        }
	}
}
