using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static state (singletons, PlayerPrefs): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through the host's commands, with fresh saved data.</summary>
public abstract class TestBase
{
    static TestBase()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        Scenes.Register();
    }

    protected TestBase()
    {
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Engine.quitRequested = false;
        GameMaster.start = true;
    }

    protected static void Load(string scene) => Program.Load(scene);

    protected static void Wait(float seconds) => Engine.Run(seconds);

    protected static void Do(string command) => Program.Run(command);

    /// <summary>What the command prints.</summary>
    protected static string Output(string command) => Output(() => Program.Run(command));

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>The saved data, as the menu loads it.</summary>
    protected static DataStorage Storage()
    {
        Load("Menu_NewUpgrade");
        return DataStorage.data;
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static GameObject Rocket => GameObject.FindGameObjectWithTag("Player");

    protected static Rigidbody2D Body => Rocket.GetComponent<Rigidbody2D>();

    /// <summary>The rocket held still at that height, its thruster off.</summary>
    protected static void HoverAt(float y, float x = 0)
    {
        Rocket.GetComponent<RocketCharacter2D>().enabled = false;
        Body.gravityScale = 0;
        Body.velocity = Vector2.zero;
        Rocket.transform.position = new Vector3(x, y);
    }

    protected static bool Playing(string sound) => GameObject.Find(sound).GetComponent<AudioSource>().isPlaying;

    /// <summary>An obstacle copied into the scene at that place.</summary>
    protected static MoveObstacle Obstacle(string prefab, float x, float y)
    {
        Transform[] prefabs = (Transform[])typeof(ObjectGenerator).GetField("gameObjects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(UnityEngine.Object.FindObjectsOfType<ObjectGenerator>()[0]);
        Transform original = Array.Find(prefabs, p => p.name == prefab);
        return UnityEngine.Object.Instantiate(original, new Vector3(x, y), Quaternion.identity).GetComponent<MoveObstacle>();
    }
}
