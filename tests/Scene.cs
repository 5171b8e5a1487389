using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The scene as the start lays it out, on a host answering from a test's own data.</summary>
public static class Scene
{
    /// <summary>Single quotes stand for double ones.</summary>
    public static HostActivity Start(string hostJson)
    {
        return GameScene.Start(hostJson.Replace('\'', '"'), null);
    }

    public static string Text(string name)
    {
        return GameScene.Find(name).GetComponent<Text>().text;
    }

    public static bool Shown(string name)
    {
        return GameScene.Find(name).activeInHierarchy;
    }

    public static T Get<T>(string name)
    {
        return GameScene.Find(name).GetComponent<T>();
    }
}
