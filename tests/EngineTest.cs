using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, as a fresh run of the game would.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        Engine.SceneBuilder = null;
    }

    /// <summary>MainLevel as the example builds it; without the intro the Player is active at once.</summary>
    protected static GameObject MainLevel(bool intro = true)
    {
        Levels.Build("MainLevel");
        if (!intro) GameObject.Find("IntroCutscene").SetActive(false);
        return GameObject.FindGameObjectWithTag("Player");
    }

    protected static T Tagged<T>(string tag) where T : class => GameObject.FindGameObjectWithTag(tag).GetComponent<T>();

    protected static T Named<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

    protected static float PanelAlpha => Tagged<Image>("BlackoutPanel").canvasRenderer.GetAlpha();

    protected static string[] Played(AudioSource source) => source.played.Select(c => c.name).ToArray();

    /// <summary>An angle in -180..180, so that rest rotations read near 0.</summary>
    protected static float Signed(float angle) => angle > 180 ? angle - 360 : angle;

    /// <summary>Holds Horizontal for 1 s and checks the yaw reached, then lets go and faces the body ahead again.</summary>
    protected static void TurnsFor1s(GameObject body, float degrees, float tolerance)
    {
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Near(degrees, body.transform.eulerAngles.y, tolerance);
        Input.SetAxis("Horizontal", 0);
        body.transform.rotation = Quaternion.identity;
    }

    protected static void Near(float expected, float actual, float tolerance = 0.05f) =>
        Assert.True(System.Math.Abs(expected - actual) <= tolerance, $"expected {expected}, got {actual}");

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f) =>
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");
}
