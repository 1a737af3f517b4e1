using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's scene builders on a clean state (save folder,
/// PlayerPrefs, statics of the engine and the game) and plays it with the example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Out = new StringWriter();

    protected GameTest() { Console.SetOut(Out); }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(data)) Directory.Delete(data, true);
        Assert.Equal(0, Host.ErrorCount);
    }

    /// <summary>A new run of the example: the save folder stays, everything else starts anew.</summary>
    protected void Start(string scene, bool development = false)
    {
        Host.Reset();
        foreach (var type in typeof(GameMaster).Assembly.GetTypes().Append(typeof(Everyplay)))
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        Application.persistentDataPath = data;
        Debug.isDebugBuild = development;
        Scenes.Register();
        Host.Start(scene);
    }

    /// <summary>Runs the commands as typed at the example; returns what they said.</summary>
    protected string Do(params string[] commands)
    {
        return string.Concat(commands.Select(c => Program.Command(c)));
    }

    protected static string Level { get { return Application.loadedLevelName; } }
    protected static PlayerControllerTouch Player { get { return GameMaster.instance.Localplayer; } }
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
    protected int Count(string text) { return Out.ToString().Split(text).Length - 1; }

    /// <summary>Puts the player at x on the ground, as a level designer's shortcut to a spot.</summary>
    protected static void Teleport(float x, float y = 0)
    {
        Player.transform.position = new Vector3(x, y);
        Player.CachedRigidBody.velocity = Vector2.zero;
    }
}
