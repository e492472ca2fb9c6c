/*
 * Test setup and log queries shared by the level tests: Start gives each test a fresh Host, its
 * own prefs file, the LANG variable and reset game statics before loading a scene, and the other
 * helpers step frames, run Player commands or search Host.Lines. Because all of this state is
 * static and shared, the assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the Player's scenes on a fresh engine, with PlayerPrefs in a file of the test's own.</summary>
static class Play
{
    /// <summary>
    /// Keeps Scenes.Register to a single call per test process, however many tests run.
    /// </summary>
    static bool registered;

    public static void Start(string scene, string lang = "en_GB.UTF-8", params (string key, int value)[] prefs)
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        Environment.SetEnvironmentVariable("LANG", lang);
        Host.Out = null;
        // A new GUID in the name for each call, so no test reads prefs that another test wrote.
        string file = Path.Combine(Path.GetTempPath(), "test-" + Guid.NewGuid() + ".prefs");
        File.WriteAllLines(file, prefs.Select(p => p.key + "\t" + p.value));
        Host.Reset(file);
        C_PropertyController._level = C_Enums.HardLevel.Hard;
        C_GamePart.isEnd = false;
        C_LanguageController.f_SetLang("en");
        Host.LoadScene(scene);
    }

    /// <summary>Runs until the scene is loaded, or fails after the given seconds.</summary>
    public static void Until(string scene, float seconds = 30)
    {
        // Seconds here are game time, summed from Host.FrameTime at each step, not wall-clock
        // time.
        for (float t = 0; t < seconds && Host.SceneName != scene; t += Host.FrameTime)
        {
            Host.Step();
        }
        Assert.Equal(scene, Host.SceneName);
        Faults();
    }

    /// <summary>Runs Player commands, one a line.</summary>
    public static void Do(string script)
    {
        foreach (string line in script.Split('\n'))
        {
            // A null separator splits on any whitespace and empty entries are dropped, so
            // indentation and blank lines yield no words and are skipped.
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length > 0)
            {
                Program.Run(w);
            }
        }
    }

    public static void Faults()
    {
        Assert.DoesNotContain(Host.Lines, l => l.StartsWith("exception") || l.StartsWith("error"));
    }

    public static bool Saw(string line)
    {
        return Host.Lines.Contains(line);
    }

    public static int Count(string line)
    {
        return Host.Lines.Count(l => l == line);
    }
}
