/*
 * A per-slot highlight on the online select grid. Before a pick, the selector image shows only on
 * the slot whose thisOne equals OnlinePlayer.choice. After a pick, the selector is hidden and the
 * selected mark appears on the chosen slot.
 */
using UnityEngine;
using UnityEngine.UI;
public class OnlineSelector : MonoBehaviour
{
    public int thisOne;
    public Image selector;

    public Image selected;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!OnlinePlayer.selected)
        {
            if (thisOne == OnlinePlayer.choice)
            {
                selector.enabled = true;
            }
            else
            {
                selector.enabled = false;
            }
            selected.enabled = false;
        }
        else
        {
            selector.enabled = false;
            // Only enables the mark here. Marks are turned off again only while no pick has been
            // made.
            if (thisOne == OnlinePlayer.choice)
            {
                selected.enabled = true;
            }
        }
    }
}
