using System;
using System.IO;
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
        Host.Reset(saveDir, 1);
    }

    protected Save SavedFile() => LitJson.JsonMapper.ToObject<Save>(File.ReadAllText(Path.Combine(saveDir, "Save.json")));

    protected static void NoExceptions() => Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Logs));

    public void Dispose()
    {
        Host.Reset(saveDir);
        Directory.Delete(saveDir, true);
    }
}
