using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Types lines into the example, as a player would, and returns what it printed
static class Play
{
    // Both pads join, pad 1 steps to the second shell, both confirm, pad 1 starts the match with options, pad 2 is touched in the arena
    public static readonly string[] Match =
    {
        "1 1.Action1=1", "1 1.Action1=0 2.Action1=1", "1 2.Action1=0 1.LeftX=1", "60 1.LeftX=0",
        "1 1.Action1=1 2.Action1=1", "1 1.Action1=0 2.Action1=0 1.Command=1", "30 1.Command=0", "1 2.LeftX=0"
    };

    // Starts afresh in the scene, unless it is null, then runs the lines
    public static string Run(string scene, params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Errors are discarded here, so a test that checks them must set its own writer after Run.
        Console.SetError(TextWriter.Null);
        if (scene != null)
        {
            // A scene name makes a fresh start, while null carries on from the previous state.
            Program.Start(scene);
        }
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
        return output.ToString();
    }

    public static string RunMatch(params string[] lines)
    {
        // The match lines run before the given lines.
        return Run("CustomiseMenu", Match.Concat(lines).ToArray());
    }

    // What the last screen printed showed
    public static string LastScreen(string output)
    {
        // If no screen was printed, LastIndexOf gives -1 and Substring throws.
        return output.Substring(output.LastIndexOf("== "));
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
