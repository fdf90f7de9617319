using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh and drives it with the player's own commands, reading the
/// log, the labels and the saved values.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        EngineHost.Reset();
        typeof(IntegrationManager).GetField("ObjCreated", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>Starts the player, as its Main does, then loads the given scene; returns the log.</summary>
    protected string Start(string scene = "MainMenu")
    {
        Program.Start();
        if (scene != "MainMenu")
        {
            Run("load " + scene);
        }
        return log.ToString();
    }

    /// <summary>Runs player commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        int from = log.ToString().Length;
        foreach (string command in commands)
        {
            Program.Run(command);
        }
        return log.ToString().Substring(from);
    }

    protected static GameObject Obj(string name)
    {
        return EngineHost.SceneObjects().First(g => g.name == name);
    }

    protected static string Label(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }

    protected static GameController Game
    {
        get { return Singleton<GameController>.Instance; }
    }
}
