/*
 * Three TextMesh readouts each rewrite their text every frame. ZomCount shows the wave's remaining
 * zombies. BoneCount shows collected bones. FoodCount shows camp food, plus a linked player's raw
 * food for players 1 to 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZomCount : MonoBehaviour
{
    TextMesh text;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        text.text = HerdSystem.zomAmount.ToString();
    }
}

public class BoneCount : MonoBehaviour
{
    TextMesh title;

    // Use this for initialization
    void Start()
    {
        title = GetComponent<TextMesh>();
        title.text = PlayerResources.bones.ToString();

    }

    // Update is called once per frame
    void Update()
    {
        title.text = PlayerResources.bones.ToString();
    }
}

public class FoodCount : MonoBehaviour
{
    TextMesh title;

    public BuildSystem bs;

    // Use this for initialization
    void Start()
    {
        title = GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        // Without a BuildSystem it shows camp food only. A player number outside 1..4 keeps the
        // previous text.
        if (bs)
        {
            if (bs.player == 1)
            {
                title.text = (Home.food + PlayerResources.player1rawfood).ToString();
            }
            if (bs.player == 2)
            {
                title.text = (Home.food + PlayerResources.player2rawfood).ToString();
            }
            if (bs.player == 3)
            {
                title.text = (Home.food + PlayerResources.player3rawfood).ToString();
            }
            if (bs.player == 4)
            {
                title.text = (Home.food + PlayerResources.player4rawfood).ToString();
            }
        }

        else
        {
            title.text = Home.food.ToString();
        }
    }
}
