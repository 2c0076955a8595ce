/*
 * Hides a figure's five skinned meshes at start and shows them only while a Player-tagged collider
 * is inside this object's trigger. Only the renderers are switched, so the objects stay active.
 */
using UnityEngine;



public class SlenderVisible : MonoBehaviour {
    public GameObject bod;
    public GameObject larm;
    public GameObject rarm;
    public GameObject lleg;
    public GameObject rleg;

    SkinnedMeshRenderer rBod;
    SkinnedMeshRenderer rLarm;
    SkinnedMeshRenderer rRarm;
    SkinnedMeshRenderer rLleg;
    SkinnedMeshRenderer rRleg;
    /// <summary>
    /// All five body-part fields must be assigned, because Start reads a SkinnedMeshRenderer from
    /// each.
    /// </summary>
    void Start () {
        rBod = bod.GetComponent<SkinnedMeshRenderer>();
        rLarm = larm.GetComponent<SkinnedMeshRenderer>();
        rRarm = rarm.GetComponent<SkinnedMeshRenderer>();
        rLleg = lleg.GetComponent<SkinnedMeshRenderer>();
        rRleg = rleg.GetComponent<SkinnedMeshRenderer>();
        goInvisible();
    }

    void OnTriggerEnter(Collider player){
        if(player.CompareTag("Player")){
            goVisible();
        }
    }
    /// <summary>
    /// No count of players inside is kept, so any Player exit hides the meshes.
    /// </summary>
    void OnTriggerExit(Collider player)
    {
        if (player.CompareTag("Player"))
        {
            goInvisible();
        }
    }
    void goVisible(){
        rBod.enabled = true;
        rLarm.enabled = true;
        rRarm.enabled = true;
        rLleg.enabled = true;
        rRleg.enabled = true;
    }
    void goInvisible()
    {
        rBod.enabled = false;
        rLarm.enabled = false;
        rRarm.enabled = false;
        rLleg.enabled = false;
        rRleg.enabled = false;
    }

}
