using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a new world with its own save folder, and a check that no life-cycle
/// call threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saveDir;

    protected GameTest()
    {
        saveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(saveDir);
        Relaunch();
    }

    // A (re)start is a new launch: the world and the game's statics start over, the save stays.
    protected virtual void Relaunch()
    {
        Host.Reset(saveDir, 1);
        FreshLaunch();
    }

    private static List<(FieldInfo, object)> launchStatics;

    // Each test is a new launch of the game: its static fields get the values a new process has.
    private static void FreshLaunch()
    {
        if (launchStatics == null)
        {
            launchStatics = new List<(FieldInfo, object)>();
            foreach (Type t in typeof(Save).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) launchStatics.Add((f, Copy(f.GetValue(null))));
                }
            }
        }
        foreach ((FieldInfo f, object value) in launchStatics) f.SetValue(null, Copy(value));
    }

    private static object Copy(object value) => value switch
    {
        Array array => array.Clone(),
        IList list => Activator.CreateInstance(value.GetType(), list),
        _ => value,
    };

    protected Save SavedFile() => LitJson.JsonMapper.ToObject<Save>(File.ReadAllText(Path.Combine(saveDir, "Save.json")));

    protected static void NoExceptions() => Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Logs));

    public void Dispose()
    {
        Host.Reset(saveDir);
        Directory.Delete(saveDir, true);
    }
}

/// <summary>
/// Makes a scene's objects, as the scene file holds them.
/// </summary>
public static class Make
{
    // The parent is a Transform or a GameObject.
    public static GameObject Go(string name, UnityEngine.Object parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent as Transform ?? (parent as GameObject)?.transform;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, UnityEngine.Object parent = null, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();

    // An Animation holding the named clips.
    public static Animation Anim(GameObject go, params string[] clips)
    {
        Animation a = go.AddComponent<Animation>();
        foreach (string c in clips) a.AddClip(new AnimationClip { length = 0.5f }, c);
        return a;
    }
}
