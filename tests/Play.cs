using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the host program does: scenes from play/, commands through Host.Run.</summary>
static class Play
{
    public static void Start(string scene)
    {
        Engine.Reset();
        Host.Start(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Host.Run(command);
    }

    /// <summary>Level 1 past the tutorial; the WaveManager is switched off unless the test wants waves.</summary>
    public static WaveManager Level(bool waves = false)
    {
        Start("Level 1");
        var manager = GameObject.Find("WaveManager").GetComponent<WaveManager>();
        manager.gameObject.SetActive(waves);
        Run("click Start");
        return manager;
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static GameObject Player => GameManager.Instance.PlayerInstance;

    public static GameObject Spawn(GameObject prefab, float x, float y) =>
        Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);

    /// <summary>Points the mouse at a world position (the camera sits at the origin, 108 pixels a unit).</summary>
    public static void Aim(float x, float y) =>
        Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", 960f + x * 108f, 540f + y * 108f));

    public static List<GameObject> All(string name) => new List<GameObject>(Host.FindAll(name));

    public static int Count(string name) => All(name).Count;
}
