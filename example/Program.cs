// The host's part of the game. Unity is not rebuilt: this program starts the game at a scene (built in
// code by Scenes), plays the player's input lines through the UnityEngine stand-in at 30 frames a second
// on an 800 x 480 landscape screen, and says what the screen holds.
//   dotnet run --project example -- SCENE [WEAPON] < input
// SCENE: Loading, MainMenu, Level1 or Police. WEAPON stands in for the weapon selection screen (M16).
// Input, one command a line:
//   wait S              runs frames for S seconds
//   press X Y           mouse button 0 goes down at that screen point (and is held)
//   drag X Y            it is held at that point
//   release X Y         it goes up at that point
//   key NAME            a key (Space, Escape) is held for one frame and let go on the next
//   send OBJECT METHOD  the game's own public call of that name on that object, as its callers make it
//   show [OBJECT]       what the screen holds, or where that object is, how turned and scaled (and its
//                       camera's field of view, the animation it plays)
// send and show say so when no active object has that name.
// The end of input quits the game.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Frames are fixed at a thirtieth of a second, so "wait 1" runs 30 frames and the same input
    /// always gives the same frames.
    /// </summary>
    const float FrameTime = 1 / 30f;

    public static void Main(string[] args)
    {
        if (args.Length > 1) GameConstants.SelectedWeaponName = args[1];
        Start(args.Length > 0 ? args[0] : "Loading");
        Play(Console.In);
        Application.Quit();
    }

    public static void Start(string scene)
    {
        Scenes.Start(scene);
        // One frame runs before any input, so the scene's scripts have started by the first
        // command.
        Step();
    }

    public static void Play(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Runs of spaces count as one, and a blank line gives no words and is skipped.
            string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0) continue;
            // Rounded to whole frames: "wait 0.3" runs 9, and anything under a sixtieth of a
            // second runs none.
            if (word[0] == "wait") for (int i = (int)Math.Round(Number(word[1]) / FrameTime); i > 0; i--) Step();
            else if (word[0] == "press") Mouse(word, true, true, false);
            else if (word[0] == "drag") Mouse(word, false, true, false);
            else if (word[0] == "release") Mouse(word, false, false, true);
            else if (word[0] == "key") Key((KeyCode)Enum.Parse(typeof(KeyCode), word[1]));
            else if (word.Length > 1 && GameObject.Find(word[1]) == null && (word[0] == "send" || word[0] == "show")) Console.WriteLine("no object " + word[1] + " in the scene");
            else if (word[0] == "send") GameObject.Find(word[1]).SendMessage(word[2]);
            else if (word[0] == "show") Show(word.Length > 1 ? GameObject.Find(word[1]) : null);
            else Console.WriteLine("unknown command: " + line);
        }
    }

    /// <summary>
    /// Invariant culture, so "0.3" parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static void Step() { Application.Frame(FrameTime); }

    /// <summary>
    /// Down and up last only for the one frame this command runs. Held stays as set until the next
    /// mouse command, so after press or drag the button is still held through later waits.
    /// </summary>
    static void Mouse(string[] word, bool down, bool held, bool up)
    {
        Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]), 0);
        Input.mouseDown = down;
        Input.mouseHeld = held;
        Input.mouseUp = up;
        Step();
        Input.mouseDown = Input.mouseUp = false;
    }

    /// <summary>
    /// Takes two frames: the key is held in the first and reported let go in the second.
    /// </summary>
    static void Key(KeyCode key)
    {
        Input.keys.Add(key);
        Step();
        Input.keys.Remove(key);
        Input.keysUp.Add(key);
        Step();
        Input.keysUp.Remove(key);
    }

    static void Show(GameObject only)
    {
        if (only != null)
        {
            Console.WriteLine(only.name + " at " + only.transform.position + " turned " + only.transform.localEulerAngles + " scaled " + only.transform.localScale);
            if (only.GetComponent<Camera>() != null) Console.WriteLine("  field of view " + only.GetComponent<Camera>().fieldOfView.ToString("0.00", CultureInfo.InvariantCulture));
            if (only.animation != null)
                foreach (AnimationState state in only.animation)
                    if (only.animation.IsPlaying(state.name)) Console.WriteLine("  playing " + state.name);
            return;
        }
        Console.WriteLine("scene: " + Application.loadedLevelName);
        foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
            Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", "\\n"));
        foreach (var drawn in GUI.drawn) Console.WriteLine("  drawn " + drawn.Value.name + " at " + drawn.Key);
        Console.WriteLine("  timeScale: " + Time.timeScale);
        Console.WriteLine("  PlayerPrefs: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
        if (Application.loadedLevelName == "Game Over")
            Console.WriteLine("  outcome: isMissionCompleted=" + GameConstants.isMissionCompleted + ", isTimeUp=" + GameConstants.isTimeUp
                + ", isWrongKilled=" + GameConstants.isWrongKilled + ", currentObjectivePrice=" + GameConstants.currentObjectivePrice);
    }
}
