/*
 * Watches how many gamepads are connected and shows one player object, both, or neither to match.
 * It reacts only when the count changes, and the object survives scene loads so its numPlayers can
 * be read later.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class ControllerManager : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;

    public int numPlayers;

   private void Start()
   {
        player1.SetActive(false);
        player2.SetActive(false);

        DontDestroyOnLoad(gameObject);
   }

   private void Update()
   {
        int connectControllers = Gamepad.all.Count;
        // Acting only on a change means a stable count leaves the objects alone; three or more
        // pads fall through to the else branch and hide both players.
        if (connectControllers != numPlayers)
        {
            numPlayers = connectControllers;
            if (numPlayers == 1)
            {
                player1.SetActive(true);
                player2.SetActive(false);
            }
            else if (numPlayers == 2)
            {
                player1.SetActive(true);
                player2.SetActive(true);
            }
            else
            {
                player1.SetActive(false);
                player2.SetActive(false);
            }
            Debug.Log($"{numPlayers} gamepad(s) connected");
        }
   }
}
