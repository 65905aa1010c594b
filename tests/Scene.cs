using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the app for each test: the singletons that one run of the program would make
/// new are cleared, then the example host builds the scene.
/// </summary>
public static class Scene
{
    public static Host Start(int seed = 1)
    {
        typeof(Global).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Prefs).GetProperty("instance").SetValue(null, null);
        typeof(Loader).GetProperty("instance").SetValue(null, null);
        Random.InitState(seed);
        // As in the example, Global's delayed click blocks resume on the thread pool, not on the
        // test runner's busy threads, and the pool has threads to spare for them at once.
        System.Threading.SynchronizationContext.SetSynchronizationContext(null);
        System.Threading.ThreadPool.SetMinThreads(8, 8);
        return new Host();
    }

    /// <summary>What Debug.Log and Application.OpenURL print while the action runs.</summary>
    public static string Capture(System.Action action)
    {
        var output = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        try { action(); }
        finally { System.Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>Runs a typed command; returns what it showed and what was printed meanwhile.</summary>
    public static string Run(this Host host, string line) => Capture(() => System.Console.Write(host.Execute(line)));

    /// <summary>
    /// Clicks an IMGUI control of the last look: the first line holding the last text after the
    /// lines holding the texts before it, so ("\"Tool\"", "\"S\"") is the S button of row Tool.
    /// </summary>
    public static string Click(this Host host, params string[] path)
    {
        string[] lines = host.Look().Split('\n');
        int at = 0;
        foreach (string text in path)
            while (!lines[at].Contains(text)) at++;
        return host.Run("click " + lines[at].Trim().Split(' ')[0]);
    }

    /// <summary>Presses a UI button at once, without running frames.</summary>
    public static void Press(this Host host, string name) => host.Find<UnityEngine.UI.Button>(name).onClick.Invoke();

    /// <summary>Answers the question right and moves on to the next one.</summary>
    public static void AnswerRightAndNext(this Host host)
    {
        host.Press("Answer" + host.R.GetLastEQRand());
        host.Press("Next");
    }
}
