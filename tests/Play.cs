using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host with its own save file, and types commands as a player would.</summary>
class Play
{
    readonly StringWriter output = new StringWriter();
    public readonly Host Host;
    public readonly string Prefs;

    /// <summary>A fresh start; saved lines (key, value, ...) are written to the save file first.</summary>
    public Play(params string[] saved)
    {
        // Each Play gets its own save file under a fresh name, so no test reads what another
        // wrote.
        Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        string text = "";
        // Entries are taken as key and value pairs, and a trailing unpaired entry is dropped. Each
        // line is "key<tab>value".
        for (int i = 0; i + 1 < saved.Length; i += 2) text += saved[i] + "\t" + saved[i + 1] + "\n";
        // With no entries, no file is written, and the host starts against a missing save. The
        // first-start test then reads back what the game wrote.
        if (saved.Length > 0) File.WriteAllText(Prefs, text);
        // This is set before the host is created. Because this process-wide variable and the
        // static singletons are shared, the assembly turns test parallelization off.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
        // This resets every static "single" field to null, so each start builds new managers and
        // none carry over. A type without that field fails here with a null reference.
        foreach (Type t in new[] { typeof(GameManager), typeof(SoundManager), typeof(MessageManager), typeof(HumanData), typeof(ZombieData), typeof(DaZhaoData) })
            t.GetField("single", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, null);
        // A fixed seed makes spawns and waves repeat from run to run.
        UnityEngine.Random.InitState(7);
        Host = new Host(output);
        Host.Start();
    }

    /// <summary>A save where every level of both sides is open.</summary>
    public static string[] AllOpen()
    {
        // There are 34 entries: the FirstGame pair, then 4 levels × 2 sides × (lock pair + score
        // pair). Level i of the knights uses 2+4i to 5+4i and of the orcs 18+4i to 21+4i. For
        // example, saved[7] is knights level 02's lock value, saved[21] is orcs level 01's score
        // and saved[23] is orcs level 02's lock.
        string[] saved = new string[34];
        saved[0] = "FirstGame"; saved[1] = "false";
        for (int i = 0; i < 4; i++)
        {
            saved[2 + 4 * i] = ConfigData.levelIsDeblocking_human[i]; saved[3 + 4 * i] = "true";
            saved[4 + 4 * i] = ConfigData.levelScore_human[i]; saved[5 + 4 * i] = "0";
            saved[18 + 4 * i] = ConfigData.levelIsDeblocking_zombie[i]; saved[19 + 4 * i] = "true";
            saved[20 + 4 * i] = ConfigData.levelScore_zombie[i]; saved[21 + 4 * i] = "0";
        }
        return saved;
    }

    /// <summary>Runs the commands and gives what was printed meanwhile.</summary>
    public string Do(params string[] commands)
    {
        // Clearing the buffer first means the result holds only this call's printout.
        output.GetStringBuilder().Clear();
        foreach (string command in commands) Host.Execute(command);
        return output.ToString();
    }

    public string Show() { return Do("show"); }

    /// <summary>Puts each unit at the right edge (x 4), a frame apart, and gives what was printed meanwhile.</summary>
    public string AtTheRightEdge(params Transform[] units)
    {
        string printed = "";
        foreach (Transform unit in units)
        {
            unit.position = new Vector3(4, unit.position.y, 0);
            // One 0.02 s wait between moves, so each unit reaches the edge on its own frame.
            printed += Do("wait 0.02");
        }
        return printed;
    }

    /// <summary>Title, role, level and loading: the game of that level is running.</summary>
    public string StartLevel(string role, string level)
    {
        // 1.6 s covers the role screen's move-in. 1.2 s covers loading, which hands over to the
        // game after about a second.
        return Do("click pressTapToStartBtn", "click " + role, "wait 1.6", "click " + level, "wait 1.2");
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>How many active objects of that name the scene holds.</summary>
    public static int Count(string name)
    {
        int n = 0;
        foreach (GameObject go in Engine.SceneObjects) if (go.name == name && go.activeInHierarchy) n++;
        return n;
    }

    /// <summary>The highest y of the active objects of that name.</summary>
    public static float Highest(string name)
    {
        // If no active object has that name, float.MinValue comes back.
        float top = float.MinValue;
        foreach (GameObject go in Engine.SceneObjects) if (go.name == name && go.activeInHierarchy) top = Math.Max(top, go.transform.position.y);
        return top;
    }
}
