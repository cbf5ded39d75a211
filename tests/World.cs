using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the engine's static state: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the player does, on a new device with a network, and keeps what is printed.
/// </summary>
static class World
{
    static StringWriter output;
    public static string Device;

    public static void Start(int scene)
    {
        foreach (Base panel in Engine.objects.SelectMany(obj => obj.GetComponents<Base>()).ToList())
        {
            panel.type.GetMethod("Close").Invoke(panel, null);
        }
        Engine.objects.ToList().ForEach(UnityEngine.Object.Destroy);
        Device = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("UNITY_DEVICE_DIR", Device);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Console.SetOut(output = new StringWriter());
        Player.Setup();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Command(command);
            Engine.Frame();
        }
    }

    /// <summary>Runs frames until done, for work that takes real time, such as a download.</summary>
    public static void Until(Func<bool> done)
    {
        for (int frame = 0; frame < 1000 && !done(); frame++)
        {
            Engine.Frame();
            Thread.Sleep(5);
        }
    }

    /// <summary>What was printed since the last call.</summary>
    public static string Log()
    {
        string text = output.ToString().Replace("\r", "");
        output.GetStringBuilder().Clear();
        return text;
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
