// The start: plays the editor's part (the two scenes and the build settings) and the engine's (typed
// lines become gamepads, button presses and frames) around the game's scripts on the stand-in engine.
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Game
{
    public static void Main()
    {
        Setup();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Setup()
    {
        Engine.scenes["Lobby"] = Lobby;
        Engine.scenes["MainScene"] = MainScene;
        SceneManager.LoadScene("Lobby");
    }

    static void Lobby()
    {
        ControllerManager manager = new GameObject("GameManager").AddComponent<ControllerManager>();
        manager.player1 = new GameObject("player1");
        manager.player2 = new GameObject("player2");
        new GameObject("StartButton").AddComponent<loadScene>();
    }

    static void MainScene()
    {
        spawnPlayer spawner = new GameObject("Spawner").AddComponent<spawnPlayer>();
        spawner.spawnPlayer1 = SpawnPoint(-2);
        spawner.spawnPlayer2 = SpawnPoint(2);
        spawner.player1 = Prefab("player1");
        spawner.player1.AddComponent<raycastP1>().raycastDistance = 2;
        spawner.player2 = Prefab("player2");
        spawner.player2.AddComponent<raycastP2>().raycastDistance = 2;
    }

    static Transform SpawnPoint(float x)
    {
        Transform point = new GameObject("SpawnPoint").transform;
        point.position = new Vector3(x, 0, 0);
        return point;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name, false) { layer = LayerMask.NameToLayer(name) };
        prefab.AddComponent<PlayerMouvement>();
        return prefab;
    }

    // One command a line: pads N, start, move P X Y, jump P 1|0, attack P 1|0, frames N.
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Input for a player who isn't shown is dropped.
        PlayerMouvement player = words.Length > 1 ? GameObject.Find("player" + words[1])?.GetComponent<PlayerMouvement>() : null;
        InputAction.CallbackContext button = new InputAction.CallbackContext
        {
            action = new InputAction { triggered = words.Length > 2 && words[2] == "1" }
        };
        switch (words[0])
        {
            case "pads":
                int count = int.Parse(words[1]);
                while (Gamepad.all.Count < count) Gamepad.all.Add(new Gamepad());
                while (Gamepad.all.Count > count) Gamepad.all.RemoveAt(0);
                break;
            case "start":
                GameObject.Find("StartButton")?.GetComponent<loadScene>().LoadMainScene();
                break;
            case "move":
                player?.OnMove(new InputAction.CallbackContext { value = new Vector2(float.Parse(words[2]), float.Parse(words[3])) });
                break;
            case "jump":
                player?.OnJump(button);
                break;
            case "attack":
                // As each prefab's PlayerInput binds it: player 1's attack to OnAttack, player 2's to OnAttack1.
                if (words[1] == "1") player?.OnAttack(button);
                else player?.OnAttack1(button);
                break;
            case "frames":
                for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
                for (int p = 1; p <= 2; p++)
                {
                    GameObject shown = GameObject.Find("player" + p);
                    Console.WriteLine(shown == null ? $"player{p}: not shown" : $"player{p}: {shown.transform.position}");
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }
}
