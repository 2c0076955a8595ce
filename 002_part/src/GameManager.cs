/*
 * Each scene start copies scenePlayers into the static players count and clears the counters. The
 * menu is shown once all players are dead, or when endGame is raised, which also marks the
 * survivors as winners.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public int scenePlayers;
    public static int players;
    public static int deadPlayers;
    public static bool endGame;
    public GameObject menu;
    // Start is called before the first frame update
    void Start()
    {
        players = scenePlayers;
        deadPlayers = 0;
        endGame = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked first, so if everyone is dead the herd wins even when endGame is also set.
        if (deadPlayers >= players)
        {         
            menu.SetActive(true);
        } 
        else if(endGame)
        {
            menu.SetActive(true);
            EndGame.survived = true;
        }
    }
}
