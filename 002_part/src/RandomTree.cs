/*
 * On a new game, replaces this placeholder with a randomly chosen tree prefab under the same
 * parent, and sometimes adds a mushroom nearby. Otherwise the placeholder simply removes itself.
 */
using UnityEngine;

public class RandomTree : MonoBehaviour
{
    public GameObject[] tree;
    public GameObject mushroom;
    private int randomChoice;
    private int randomShroom;
    private int lessOld;
    bool spawntree;
    bool spawnshroom;
    // Start is called before the first frame update
    void Start()
    {
        if(Game.newGame == false)
        {
            Destroy(gameObject);
        }
        else
        {
            // lessOld is 0 to 14, so in 2 of 15 cases any tree prefab may be picked; otherwise
            // only the first two. The tree array therefore needs at least two entries.
            lessOld = Random.Range(0, 15);
            if (lessOld < 2)
            {
                randomChoice = Random.Range(0, tree.Length);
            }
            else
            {
                randomChoice = Random.Range(0, 2);
            }


            // A mushroom appears in 1 of 20 cases.
            randomShroom = Random.Range(0, 20);
            if (randomShroom == 0 && !spawnshroom)
            {
                // Integer Random.Range(-1, 1) gives -1 or 0, so the mushroom sits that far along
                // x, 2 units back in z, at height 0.15.
                Vector3 tp = new Vector3(transform.position.x + Random.Range(-1, 1), 0.15f, transform.position.z - 2);
                GameObject tm = Instantiate(mushroom, tp, Quaternion.identity);
                tm.name = "Mushroom";
                tm.transform.parent = transform.parent;
                spawnshroom = true;
            }


            if (!spawntree)
            {
                GameObject go = Instantiate(tree[randomChoice], transform.position, Quaternion.identity);
                go.name = "Tree";
                go.transform.parent = transform.parent;
                Destroy(gameObject);
                spawntree = true;
            }
        }
    }
}
