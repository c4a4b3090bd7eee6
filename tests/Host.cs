using System;
using System.IO;
using UnityEngine;
using Xunit;
using App;

// The engine and the scripts keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's host, set up once, with a new player and no progress file for each test.</summary>
static class Host
{
    static Host()
    {
        Program.Setup(null);
    }

    public static void Fresh()
    {
        PlayerPrefs.Open(null);
        User.NewGame();
        Application.quitCalled = false;
    }

    public static User Player(int maxDots, int numberFailed)
    {
        Fresh();
        User user = User.GetUserActive();
        user.maxDots = maxDots;
        user.numberFailed = numberFailed;
        user.timeIntervalLast = 2.5f;
        user.UpdateUserLastAccess();
        return user;
    }

    /// <summary>Types the commands into the host and gives back what it printed.</summary>
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Program.Run(new StringReader(string.Join("\n", commands)));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
