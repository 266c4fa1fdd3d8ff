using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene as the program does, with the saved values a test gives, and drives it:
/// taps are method calls, frames go through the stand-in engine's frame.
/// </summary>
static class Game
{
    public static void Load(float money = 0f, float fuel = 0f, int tutorial = 1, bool firstFrame = true)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("Money", money);
        PlayerPrefs.SetFloat("Fuel", fuel);
        PlayerPrefs.SetInt("Tutorial", tutorial);
        IronSource.Agent.rewardedVideoLoaded = false;
        Scene.Load();
        if (firstFrame)
            Host.Frame(Scene.FrameTime);
    }

    public static GameObject Object(string name) => Host.Objects.FirstOrDefault(g => g.name == name);

    public static T Get<T>(string name) where T : Component => Object(name).GetComponent<T>();

    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    public static void Wait(float seconds)
    {
        for (float t = 0f; t < seconds; t += Scene.FrameTime)
            Host.Frame(Scene.FrameTime);
    }

    /// <summary>What the action writes to the log.</summary>
    public static string Log(Action action)
    {
        var log = new StringWriter();
        var standardOutput = Console.Out;
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(standardOutput);
        }
        return log.ToString();
    }
}
