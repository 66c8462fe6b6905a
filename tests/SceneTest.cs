using System;
using System.IO;
using DltFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scene as the start does and drives it with the start's commands; the log is kept.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private readonly StringWriter _log = new StringWriter();
    private readonly TextWriter _console = Console.Out;
    /// <summary>
    /// Each test gets a fresh directory, so saved state never carries over between tests; Dispose
    /// deletes it.
    /// </summary>
    protected readonly string StoragePath = Path.Combine(Path.GetTempPath(), "heat-exchanger-" + Guid.NewGuid());

    protected SceneTest()
    {
        // This is set before Load so the loaded scene sees this test's directory.
        Environment.SetEnvironmentVariable("DEVICE_STORAGE_PATH", StoragePath);
        // The console and environment variable are process-wide, which is why tests don't run in
        // parallel.
        Console.SetOut(_log);
        HeatExchangerScene.Load();
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        if (Directory.Exists(StoragePath)) Directory.Delete(StoragePath, true);
    }

    /// <summary>Runs the start's commands, one a line; returns what they logged.</summary>
    protected string Run(params string[] commands)
    {
        // The offset is taken first so only these commands' output is returned, not earlier logs.
        int start = _log.GetStringBuilder().Length;
        foreach (string command in commands) Program.Execute(command);
        return _log.ToString().Substring(start);
    }

    protected static GameObject Object(string path) => SceneManager.Find(path);

    protected static string Views() => Program.ShownViews();

    protected static OperationModel Mode() => ListenerFrameComponent.Instance.modelSelect.GetOperationModel();
}
