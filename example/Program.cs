// The start: plays Unity's part for the game. It builds each level the game loads, runs the loop,
// presses Start on the title, holds forward in MainLevel, and prints what a player sees and hears.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Measured in game time (Time.time). Running past it ends the program with exit code 1.
    /// </summary>
    const float TimeLimit = 300;
    /// <summary>
    /// Each Text's visibility at the last check, so a text prints once each time it turns from
    /// hidden to shown.
    /// </summary>
    static readonly Dictionary<Text, bool> shown = new Dictionary<Text, bool>();
    /// <summary>
    /// Starts at 1, so a first panel reading below 1 reports "clearing" and a reading of exactly 1
    /// reports nothing.
    /// </summary>
    static float lastScreenAlpha = 1;
    static string screenState = "";
    static bool lampSeen;
    static float nextPositionAt;

    static int Main()
    {
        // Counts Title loads. The first load comes after the splash; a second means the ending
        // returned to the title.
        int titles = 0;
        float pressStartAt = float.MaxValue;
        Engine.SceneBuilder = level =>
        {
            Console.WriteLine($"== {level} loaded ({Time.time:F2} s)");
            Levels.Build(level);
            // Only the first title load schedules the press, 2 s after it loads.
            if (level == "Title" && ++titles == 1) pressStartAt = Time.time + 2;
            // Forward is held only while MainLevel is the loaded level, and released on any other
            // load.
            Input.SetAxis("Vertical", level == "MainLevel" ? 1 : 0);
        };
        Application.LoadLevel("Splash");
        while (Time.time < TimeLimit)
        {
            Engine.Step();
            // Checked right after the step, so a Title load during that step ends the run before
            // anything more is watched.
            if (titles == 2)
            {
                Console.WriteLine("The ending brought the title back: done.");
                return 0;
            }
            if (Time.time >= pressStartAt)
            {
                // Reset first, so Start is pressed a single time.
                pressStartAt = float.MaxValue;
                Console.WriteLine("[host] presses Start");
                GameObject.Find("Menu").GetComponent<StartMenu>().StartGame();
            }
            Watch();
        }
        Console.WriteLine($"Time limit of {TimeLimit} s reached before the ending.");
        return 1;
    }

    /// <summary>Prints the texts as they appear, the screen fading, the player's position, and
    /// tells the lamp when the camera sees it, as Unity's renderer would.</summary>
    static void Watch()
    {
        foreach (string tag in new[] { "DiscoveryText", "DetailText" }) ShowText(GameObject.FindGameObjectWithTag(tag));
        ShowText(GameObject.Find("TutorialText"));

        var panel = GameObject.FindGameObjectWithTag("BlackoutPanel")?.GetComponent<Image>();
        float alpha = panel == null ? 0 : panel.canvasRenderer.GetAlpha();
        // Rising alpha means fading, falling alpha means clearing, and an unchanged alpha keeps
        // the last state. For example, 0.4 then 0.6 prints "fading to black" once, and it stays
        // that way while alpha holds at 0.6.
        string state = alpha > lastScreenAlpha ? "fading to black" : alpha < lastScreenAlpha ? "clearing" : screenState;
        if (state != screenState) Console.WriteLine($"[screen] {state} ({Time.time:F2} s)");
        screenState = state;
        lastScreenAlpha = alpha;

        var player = GameObject.FindGameObjectWithTag("Player");
        if (player != null && Time.time >= nextPositionAt)
        {
            Console.WriteLine($"[player] at {player.transform.position} ({Time.time:F2} s)");
            nextPositionAt = Time.time + 5;
        }

        var lamp = GameObject.Find("Lamp");
        if (lamp != null && Camera.main != null)
        {
            Vector3 toLamp = lamp.transform.position - Camera.main.transform.position, ahead = Camera.main.transform.forward;
            // Seen means the lamp is within 30 units and the dot product with the camera's forward
            // is positive, so it lies in front. Messages go out only when this changes.
            bool seen = toLamp.magnitude < 30 && toLamp.x * ahead.x + toLamp.y * ahead.y + toLamp.z * ahead.z > 0;
            if (seen != lampSeen) lamp.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
            lampSeen = seen;
        }
    }

    static void ShowText(GameObject go)
    {
        var text = go?.GetComponent<Text>();
        if (text == null) return;
        bool visible = text.color.a > 0 && !string.IsNullOrEmpty(text.text);
        // Prints only on a hidden-to-visible change; newlines show as " / ".
        if (visible && !(shown.TryGetValue(text, out bool was) && was)) Console.WriteLine($"[text] {text.text.Replace("\n", " / ")} ({Time.time:F2} s)");
        shown[text] = visible;
    }
}
