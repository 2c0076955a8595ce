/*
 * Shows the camp's resource count. When a BuildSystem is linked, it adds that player's carried
 * resources, so 120 at home plus 30 carried reads 150.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System.Xml.Serialization;

public class ResourceCount : MonoBehaviour
{
    TextMesh title;

    public BuildSystem bs;

    // Use this for initialization
    void Start()
    {
        title = GetComponent<TextMesh>();
        title.text = Home.resource.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (bs)
        {
            // A player number outside 1..4 leaves the last text in place.
            if (bs.player == 1)
            {
                title.text = (Home.resource + PlayerResources.player1resource).ToString();
            }
            if (bs.player == 2)
            {
                title.text = (Home.resource + PlayerResources.player2resource).ToString();
            }
            if (bs.player == 3)
            {
                title.text = (Home.resource + PlayerResources.player3resource).ToString();
            }
            if (bs.player == 4)
            {
                title.text = (Home.resource + PlayerResources.player4resource).ToString();
            }
        }

        else
        {
            title.text = Home.resource.ToString();
        }
    }
}
