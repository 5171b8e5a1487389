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

/// <summary>Receives the farm's broadcasts, as the land items and panels of the real scene would.</summary>
public class Recorder : MonoBehaviour
{
    public readonly System.Collections.Generic.List<string> got = new System.Collections.Generic.List<string>();

    public static Recorder Under(string name)
    {
        return GameScene.Field<Recorder>(GameScene.Find(name), "recorder");
    }

    void updateLand(LandEntity land) => got.Add("updateLand " + land.id);
    void updateError() => got.Add("updateError");
    void showClockTime(int time) => got.Add("showClockTime " + time);
    void showGetGoods(StatusEntity bean) => got.Add("showGetGoods " + bean.id);
    void showLandWater(int id) => got.Add("showLandWater " + id);
}
