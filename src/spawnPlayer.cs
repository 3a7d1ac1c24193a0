/*
 * At scene start, reads the gamepad count from the ControllerManager on GameManager and
 * instantiates one or two player prefabs at their spawn points.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class spawnPlayer : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;
    public Transform spawnPlayer1;
    public Transform spawnPlayer2;
    public int numPlayers;


    private void Start()
    {
        numPlayers = GameObject.Find("GameManager").GetComponent<ControllerManager>().numPlayers;

        // Any other count, including zero, spawns no player.
        if(numPlayers == 1)
        {
            Instantiate(player1, spawnPlayer1.position, Quaternion.identity);
        }
        else if(numPlayers == 2)
        {
            Instantiate(player1, spawnPlayer1.position, Quaternion.identity);
            Instantiate(player2, spawnPlayer2.position, Quaternion.identity);
        }
    }
}
