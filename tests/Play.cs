using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Loads a scene of the start program in a fresh world, with saved values set first.
static class Play
{
    public static void Level(params (string key, object value)[] saved) =>
        Scene("Level1_NEW", saved.Concat(new (string, object)[] { ("tuto1", 1), ("tuto2", 1), ("tuto3", 1) }).ToArray());

    public static void Scene(string name, params (string key, object value)[] saved)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Reset();
        foreach (var (key, value) in saved)
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        Host.Load(name);
        Host.Frame();
    }

    public static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, got {actual}");

    /// How far the main camera strays from where it stands now over the next frames.
    public static float Shake(int frames)
    {
        Vector3 rest = Camera.main.transform.position;
        float most = 0;
        for (int i = 0; i < frames; i++) { Host.Frame(); most = System.Math.Max(most, Vector3.Distance(rest, Camera.main.transform.position)); }
        return most;
    }

    public static T Get<T>(string obj) => GameObject.Find(obj).GetComponent<T>();
}
