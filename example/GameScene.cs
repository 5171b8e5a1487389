using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part of loading the game: lays out the scene with the game's own classes,
/// each inspector field a child object of the field's name, and hands taps to it.
/// </summary>
public static class GameScene
{
    /// <summary>Clears the engine, registers a host answering from this JSON, lays out and activates the scene, runs one frame.</summary>
    public static HostActivity Start(string hostJson, string prefsFile)
    {
        Engine.Clear();
        PlayerPrefs.Use(prefsFile);
        var host = HostActivity.Register(hostJson);
        Build();
        Engine.Activate();
        Engine.Frame();
        return host;
    }

    public static void Build()
    {
        var canvas = new GameObject("Canvas");
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var fruitSprites = Enumerable.Range(0, 9).Select(i => new RipeFruit.RipeFruitSprite
            {seedType = (RipeFruit.SeedType)i, fruitsprite = new Sprite {name = ((RipeFruit.SeedType)i).ToString()}}).ToArray();
        var seedSprites = Enumerable.Range(0, 9).Select(i => new seed.SeedSprite
            {seedType = (seed.SeedType)i, seedsprite = new Sprite {name = ((seed.SeedType)i).ToString()}}).ToArray();
        Func<GameObject, string, seed> seedIcon = (parent, name) =>
        {
            var s = Field<seed>(parent, name);
            s.Sprites = seedSprites;
            s.spriteCompent = Field<SpriteRenderer>(s.gameObject, "spriteCompent");
            return s;
        };

        var title = Field<TitleControl>(canvas, "TitleView");
        title.image = Field<RawImage>(title.gameObject, "image");
        title.moneyNumTv = Field<Text>(title.gameObject, "moneyNumTv");
        title.coinNumTv = Field<Text>(title.gameObject, "coinNumTv");
        title.subClockNumTv = Field<Text>(title.gameObject, "subClockNumTv");
        title.timeBg = Field<Image>(title.gameObject, "timeBg");
        title.cloudSpeedTimeTv = Field<Text>(title.timeBg.gameObject, "cloudSpeedTimeTv");
        title.redPackNumOBJ = Child(title.gameObject, "redPackNumOBJ");
        title.redPackNumOBJOK = Child(title.gameObject, "redPackNumOBJOK");
        title.musicOpenImg = Field<Image>(title.gameObject, "musicOpenImg");
        title.musicCloseImg = Field<Image>(title.gameObject, "musicCloseImg");
        title.musicPlayer = Field<AudioSource>(title.gameObject, "musicPlayer").gameObject;

        var manager = Field<UnityToAndroid>(canvas, "GameManager");
        manager.startFlyBoxAnimation = new AnimationClip {name = "fly_box_start", length = 2f};
        manager.stopFlyBoxAnimation = new AnimationClip {name = "fly_box_stop", length = 1f};
        Field<Animator>(canvas, "fly_box");

        var dialog = Field<DialogControl>(canvas, "dialog");
        dialog.cloudSpeedDialog = Hidden(dialog.gameObject, "cloudSpeedDialog");
        dialog.cloudSpeedNumTv = Field<Text>(dialog.cloudSpeedDialog, "cloudSpeedNumTv");
        dialog.useSpeedWaterDialog = Hidden(dialog.gameObject, "useSpeedWaterDialog");
        dialog.seedNotEnoughDialog = Hidden(dialog.gameObject, "seedNotEnoughDialog");
        dialog.seedCoinTv = Field<Text>(dialog.seedNotEnoughDialog, "seedCoinTv");
        dialog.getJiasuDialog = Hidden(dialog.gameObject, "getJiasuDialog");
        dialog.jiasuAwardTv = Field<Text>(dialog.getJiasuDialog, "jiasuAwardTv");
        dialog.coinNotEnoughDialog = Hidden(dialog.gameObject, "coinNotEnoughDialog");
        dialog.getBoxDialog = Hidden(dialog.gameObject, "getBoxDialog");
        dialog.jieSuoDiKuaiDialog = Hidden(dialog.gameObject, "jieSuoDiKuaiDialog");
        dialog.jieSuoSeed = seedIcon(dialog.jieSuoDiKuaiDialog, "jieSuoSeed");

        var music = Field<MusicPlayerControl>(canvas, "Music_Background");
        music.btnAudio = Field<AudioSource>(music.gameObject, "btnAudio");
        music.cloudWaterAudio = Field<AudioSource>(music.gameObject, "cloudWaterAudio");

        var farm = Field<FarmControl>(canvas, "Form_land");
        farm.cloudSpeedImgBtn = Child(farm.gameObject, "cloudSpeedImgBtn");
        farm.cloudTimeTv = Field<Text>(farm.cloudSpeedImgBtn, "cloudTimeTv");
        farm.cloudSpeedAnim = Field<Animator>(prefabs, "cloudSpeedAnim").gameObject;
        farm.guideHandImg = Child(farm.gameObject, "guideHandImg");
        farm.guideHandBgImg = Child(farm.gameObject, "guideHandBgImg");
        farm.yindaotext = Field<Text>(farm.gameObject, "yindaotext");
        farm.redPackListObj = Hidden(farm.gameObject, "redPackListObj");
        farm.ruoyindao = Hidden(farm.gameObject, "ruoyindao");

        var toast = Field<ToastManager>(canvas, "Toast");
        toast.gameObject.tag = "toast";
        var toastHandler = Field<ToastHandler>(prefabs, "toastItem");
        toastHandler.image = Field<Image>(toastHandler.gameObject, "image");
        toastHandler.text = Field<Text>(toastHandler.gameObject, "text");
        toast.toastItem = toastHandler.gameObject;

        var redPack = Field<RedPackControl>(canvas, "RedPack");
        redPack.redpackListObj = Hidden(redPack.gameObject, "redpackListObj");
        redPack.redpackNumImg = Child(redPack.gameObject, "redpackNumImg");
        redPack.redPackNumTv = Field<Text>(redPack.redpackNumImg, "redPackNumTv");
        redPack.redPackTimeTv = Field<Text>(redPack.gameObject, "redPackTimeTv");

        var redPackNum = Field<RedPackNum>(canvas, "RedPackNum");
        redPackNum.textNumTv = Field<Text>(redPackNum.gameObject, "textNumTv");

        var wareHouse = Field<HomeWareControl>(canvas, "WareHouse");
        wareHouse.gameObject.SetActive(false);
        wareHouse.wareGrid = Child(wareHouse.gameObject, "wareGrid");
        wareHouse.wareList = new GameObject[9];
        var tabs = Child(wareHouse.gameObject, "tabList");
        wareHouse.tabList = Enumerable.Range(1, 3).Select(i => Field<Toggle>(tabs, "tab" + i).gameObject).ToArray();
        wareHouse.tabList[0].GetComponent<Toggle>().isOn = true;
        var wareItem = Field<WareItem>(prefabs, "wareItem");
        wareItem.fruitImg = Field<RipeFruit>(wareItem.gameObject, "fruitImg");
        wareItem.fruitImg.Sprites = fruitSprites;
        wareItem.fruitImg.spriteCompent = Field<SpriteRenderer>(wareItem.fruitImg.gameObject, "spriteCompent");
        wareItem.seedImg = seedIcon(wareItem.gameObject, "seedImg");
        wareItem.jsjImg = Field<Image>(wareItem.gameObject, "jsjImg").gameObject;
        wareItem.jsjImg.GetComponent<Image>().sprite = new Sprite {name = "accelerator"};
        wareItem.wareNumTv = Field<Text>(wareItem.gameObject, "wareNumTv");
        wareHouse.wareItem = wareItem.gameObject;

        Field<ShowFPS>(canvas, "FPS");
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    public static T Field<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }

    static GameObject Hidden(GameObject parent, string name)
    {
        var child = Child(parent, name);
        child.SetActive(false);
        return child;
    }

    /// <summary>The object of that name, or of a path ending with it ("tabList/tab2"), active or not.</summary>
    public static GameObject Find(string nameOrPath)
    {
        return Engine.All(false).FirstOrDefault(g => g.name == nameOrPath || ("/" + PathOf(g)).EndsWith("/" + nameOrPath));
    }

    public static string PathOf(GameObject g)
    {
        var path = g.name;
        for (var t = g.transform.parent; t != null; t = t.parent)
        {
            path = t.gameObject.name + "/" + path;
        }
        return path;
    }

    /// <summary>A button's OnClick: the public method of the object's component that has it, each argument converted to its parameter's type.</summary>
    public static void Tap(string objectName, string method, params string[] args)
    {
        var target = Find(objectName);
        foreach (var component in target.GetComponents<MonoBehaviour>())
        {
            var m = component.GetType().GetMethod(method);
            if (m == null || m.GetParameters().Length != args.Length) continue;
            var values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            m.Invoke(component, values);
            return;
        }
        throw new ArgumentException("no " + method + " on " + objectName);
    }
}
