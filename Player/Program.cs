using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host program: plays Unity's part. It registers the scenes, loads Boot and reads commands, one a line, from
/// standard input until "quit", the end of input, or the game quits. The first argument names the PlayerPrefs
/// file (player.prefs by default).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Reset(args.Length > 0 ? args[0] : "player.prefs");
        Host.LoadScene("Boot");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#"))
            {
                continue;
            }
            try
            {
                if (Run(w))
                {
                    break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + e.Message + " (commands: wait S, click NAME, tap, drag NAME X Y, key KEYCODE, send NAME METHOD [ARG], list, quit)");
            }
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs one command; true ends the run.</summary>
    public static bool Run(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                Host.Run(Number(w[1]));
                break;
            case "click":
                Host.Click(w[1]);
                break;
            case "tap":
                Host.Click(null);
                break;
            case "drag":
                Host.Drag(w[1], Number(w[2]), Number(w[3]));
                break;
            case "key":
                Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                Host.Step();
                break;
            case "send":
                Host.Send(w[1], w[2], w.Length > 3 ? w[3] : null);
                Host.Step();
                break;
            case "list":
                foreach (GameObject go in Host.Clickable())
                {
                    Console.WriteLine("  " + go.name + " " + go.transform.position);
                }
                break;
            case "quit":
                return true;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
        return false;
    }
}
