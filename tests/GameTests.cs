using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

// The stand-in's state is static: the tests of this one class run one after another, each from an
// empty scene with no gamepads.
public class GameTests
{
    public GameTests()
    {
        // Objects marked by DontDestroyOnLoad survive LoadScene, so only this Clear stops a
        // GameManager left by an earlier test from carrying into the next one.
        Engine.objects.Clear();
        Gamepad.all.Clear();
        Game.Setup();
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Game.Command(line);
    }

    /// <summary>
    /// Find gives null for a player that isn't shown, so this throws a NullReferenceException
    /// unless the player is known to exist.
    /// </summary>
    static Transform Player(int player) => GameObject.Find("player" + player).transform;

    // The second frame after the load grounds the spawned players.
    static void StartWith(int pads) => Run($"pads {pads}", "frames 1", "start", "frames 2");

    // Walks player 1 to x = 0, two units short of player 2, facing it.
    static void BringPlayersClose() => Run("move 1 1 0", "frames 60", "move 1 0 0");

    [Fact]
    public void LobbyShowsPlayerOneForOnePadAndBothForTwo()
    {
        Run("pads 1", "frames 1");
        Assert.NotNull(GameObject.Find("player1"));
        Assert.Null(GameObject.Find("player2"));
        Run("pads 2", "frames 1");
        Assert.NotNull(GameObject.Find("player1"));
        Assert.NotNull(GameObject.Find("player2"));
    }

    [Fact]
    public void LobbyHidesBothForZeroAndForThreePads()
    {
        Run("frames 1");
        Assert.Null(GameObject.Find("player1"));
        Assert.Null(GameObject.Find("player2"));
        Run("pads 1", "frames 1", "pads 3", "frames 1");
        Assert.Null(GameObject.Find("player1"));
        Assert.Null(GameObject.Find("player2"));
    }

    [Fact]
    public void StartLoadsMainSceneAndKeepsTheGameManager()
    {
        Run("pads 2", "frames 1", "start");
        Assert.Null(GameObject.Find("StartButton"));
        Assert.NotNull(GameObject.Find("Spawner"));
        Assert.Equal(2, GameObject.Find("GameManager").GetComponent<ControllerManager>().numPlayers);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void MainSceneSpawnsAPlayerAPadAtItsSpawnPoint(int pads)
    {
        StartWith(pads);
        Assert.Equal(new Vector3(-2, 0, 0), Player(1).position);
        Assert.Equal(pads == 2, GameObject.Find("player2") != null);
        if (pads == 2) Assert.Equal(new Vector3(2, 0, 0), Player(2).position);
    }

    [Fact]
    public void ZeroPadsSpawnNobody()
    {
        StartWith(0);
        Assert.Null(GameObject.Find("player1"));
        Assert.Null(GameObject.Find("player2"));
    }

    [Fact]
    public void PlayerMovesWithItsStickAndKeepsFacingWhereItLastMoved()
    {
        StartWith(1);
        Run("move 1 1 0", "frames 30");
        // The 3 compares to three decimal places. From the spawn at x = -2, the expected -1 after
        // 30 frames of 1/60 s is one unit in half a second.
        Assert.Equal(-1, Player(1).position.x, 3);
        Run("move 1 0 0", "frames 1");
        Assert.Equal(new Vector3(1, 0, 0), Player(1).forward);
    }

    [Fact]
    public void PlayerJumpsFromTheGroundAndFallsBack()
    {
        StartWith(1);
        Run("jump 1 1", "frames 1", "jump 1 0", "frames 20");
        Assert.True(Player(1).position.y > 0.5f);
        Run("frames 60");
        Assert.Equal(0, Player(1).position.y);
    }

    [Fact]
    public void JumpHeldInTheAirDoesNotLiftAgain()
    {
        StartWith(1);
        Run("jump 1 1", "frames 60");
        Assert.InRange(Player(1).position.y, 0.01f, 1.5f);
    }

    [Fact]
    public void PlayerOneAttackPushesPlayerTwoAway()
    {
        StartWith(2);
        BringPlayersClose();
        Run("attack 1 1", "frames 1");
        // Player 2 stands at its spawn x = 2, so the expected 2.1 is a push of 0.1 along player
        // 1's facing.
        Assert.Equal(2.1f, Player(2).position.x, 3);
    }

    [Fact]
    public void PlayerTwoAttackPushesPlayerOneAway()
    {
        StartWith(2);
        Run("move 2 -1 0", "frames 60", "move 2 0 0", "attack 2 1", "frames 1");
        Assert.Equal(-2.1f, Player(1).position.x, 3);
    }

    [Fact]
    public void AttackPushesNobodyWhenItsFlagIsOffOrItsRayMeetsNobody()
    {
        StartWith(2);
        // The players still stand at their spawns, four units apart, beyond the raycastDistance of
        // 2 that Game.MainScene gives each prefab's ray script. The test relies on this to expect
        // no push.
        Run("attack 1 1", "frames 1");
        Assert.Equal(2, Player(2).position.x);
        Run("attack 1 0");
        BringPlayersClose();
        Run("frames 1");
        Assert.Equal(2, Player(2).position.x);
    }
}
