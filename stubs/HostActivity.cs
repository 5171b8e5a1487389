// Stand-in for the Android app that hosts the game: the current activity that the scripts call.
// It prints each call and answers from a JSON data file that the user writes; it is not the app
// or its server.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// Keys are a Java method's name, alone or followed by its arguments ("getUnlockLand 3 1"); the key
/// with the arguments wins. An object value is a success, handed to the callback as JSON text with
/// true; a string value is a failure, handed on with false. A method with no key is only printed.
/// </summary>
public class HostActivity : AndroidJavaObject
{
    static readonly Dictionary<string, string> callbacks = new Dictionary<string, string>
    {
        {"getHomeInfo", "onHomeSuccess"},
        {"getGuide", "onGetGuideSuccess"},
        {"getListLand", "onFarmLandListSuccess"},
        {"getCloudSpeed", "onCloudSpeedSuccess"},
        {"getUnlockLand", "onLandUnLockSuccess"},
        {"getUseAccelerators", "onUseAcceleratorsSuccess"},
        {"getBuySeed", "onBuySeedSuccess"},
        {"getVideoSeedReceive", "onIncrVideoSeedSuccess"},
        {"getVideoAcceleratorsReceive", "onIncrVideoAcceleratorsSuccess"},
        {"getWareHouseData", "onHomeWareListSuccess"},
        {"onGetRedPackList", "onRedPackListSuccess"}
    };

    readonly JsonData data;
    public readonly List<string> Calls = new List<string>();

    public HostActivity(string json)
    {
        data = JsonMapper.ToObject(json);
    }

    /// <summary>Sets a host answering from this JSON text as UnityPlayer's currentActivity.</summary>
    public static HostActivity Register(string json)
    {
        var host = new HostActivity(json);
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").SetStatic<AndroidJavaObject>("currentActivity", host);
        return host;
    }

    public override void Call(string methodName, params object[] args)
    {
        var values = args.Where(a => !(a is AndroidJavaProxy)).ToArray();
        var line = methodName + "(" + string.Join(", ", values) + ")";
        Calls.Add(line);
        Console.WriteLine("host: " + line);
        var proxy = args.OfType<AndroidJavaProxy>().FirstOrDefault();
        string callback;
        if (proxy == null || !callbacks.TryGetValue(methodName, out callback)) return;
        var key = string.Join(" ", new object[] {methodName}.Concat(values));
        var answer = data.ContainsKey(key) ? data[key] : data.ContainsKey(methodName) ? data[methodName] : null;
        if (answer == null) return;
        proxy.Invoke(callback, answer.IsString ? new object[] {false, (string)answer} : new object[] {true, answer.ToJson()});
    }
}
