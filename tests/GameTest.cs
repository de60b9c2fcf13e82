using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh from the example host: nothing saved, the game's constants reset,
// and the stand-in's scene loaded anew. Input goes through the host's own commands.
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    /// <summary>
    /// The game keeps its state in static fields, so each test resets them here, and tests must not
    /// run side by side.
    /// </summary>
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GameConstants.levelNo = 1;
        GameConstants.Reset();
        Debug.log = log;
    }

    protected static void Start(string scene, string weapon = "M16")
    {
        GameConstants.SelectedWeaponName = weapon;
        Program.Start(scene);
    }

    protected static void Play(params string[] lines) { Program.Play(new StringReader(string.Join("\n", lines))); }
    protected static GameObject Named(string name) { return Scenes.named[name]; }
    protected static string Text(string name) { return Named(name).GetComponent<TextMesh>().text; }
    protected static FPS Fps { get { return Named("Gun").GetComponent<FPS>(); } }
    protected static Enemy Enemy(int number) { return Named("Enemy" + number).GetComponent<Enemy>(); }
    protected static string[] Drawn() { return GUI.drawn.Select(d => d.Value.name).ToArray(); }

    protected static void AssertWrongKillFailed()
    {
        Assert.Equal("Game Over", Application.loadedLevelName);
        Assert.True(GameConstants.isWrongKilled);
    }

    // Level1: the fire button, and a drag from the middle of the screen (5 pixels a degree).
    protected static void Fire() { Play("press 680 80", "release 680 80", "wait 0.3"); }
    /// <summary>
    /// At 5 pixels a degree, Turn(75) turns 15 degrees right. A negative up turns the view down.
    /// </summary>
    protected static void Turn(int right, int up = 0) { Play("press 400 240", "drag " + (400 + right) + " " + (240 + up), "release 0 0"); }
    protected static void Click(int x, int y) { Play("press " + x + " " + y, "release 0 0"); }
}
