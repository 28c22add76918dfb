using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the scene as the start program does and drives it with the start's commands.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly StringWriter _log = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(_log);
        // Static state that outlives a scene load in the game is reset between tests.
        ((IDictionary)typeof(DebugField).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        PlayerPrefs.SetInt("Level", 1);
        TestGame.isTesting = false;
        DrawHolePathHandler.path.Clear();
        Program.StartGame();
    }

    protected string Log => _log.ToString();
    protected static Player Player => GameManager.Instance.player;

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Commands.Run(command);
    }

    // The shown object of that name, or of a copy of it.
    protected static GameObject Shown(string name) =>
        Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name || g.name == name + "(Clone)");

    protected static GameObject[] AllShown(string name) =>
        Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name || g.name == name + "(Clone)").ToArray();

    // The screen point over a ground point: the camera looks straight down at its rig.
    protected static string MouseAt(float x, float z)
    {
        var rig = Camera.main.transform.parent.position;
        var unitsPerPixel = 2 * 24 * (float)Math.Tan(Math.PI / 6) / 1920;
        return FormattableString.Invariant($"mouse {540 + (x - rig.x) / unitsPerPixel} {960 + (z - rig.z) / unitsPerPixel}");
    }

    public void Dispose()
    {
        Run("up");
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.DoesNotContain("Exception", Log);
    }
}
