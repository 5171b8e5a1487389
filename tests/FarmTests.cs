/*
 * Drives the farm screen through the Scene helpers. Start loads the scene with canned host replies
 * keyed by host method name, host.Calls logs each host call in order, GameScene.Tap calls a
 * component method by name with string arguments, Engine.Run advances time, and a Recorder under
 * Form_land collects entries such as "updateLand 1". Keys that carry arguments, such as
 * 'getUnlockLand 2 1', are relied on to answer only the call with those arguments. Because
 * starting the scene already logs host calls, tests read only the tail of host.Calls or clear it
 * first.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class FarmTests
{
    /// <summary>
    /// Land 1 has 15 cloud seconds, which the cloud-time text shows as 减15分钟; land 2 has status 0,
    /// and both lands are expected to be updated in list order.
    /// </summary>
    const string Lands = "'getListLand': {'landList': [{'id': 1, 'status': 2, 'cloudSecond': 15}, {'id': 2, 'status': 0}]}";

    [Fact]
    public void GuideDoneShowsRedPackListAndStartsFlyBox()
    {
        // Guide status 1 means the guide is done: the isFirstPlant flag is expected to be set, the
        // red pack list shown and the guide hand hidden.
        Start("{'getGuide': {'status': 1}}");
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstPlant"));
        Assert.True(Shown("Form_land/redPackListObj"));
        Assert.False(Shown("guideHandImg"));
        // 3.1 seconds is just past the moment the fly box is expected to start.
        Engine.Run(3.1f);
        Assert.Equal("fly_box_start", Get<Animator>("fly_box").playing);
    }

    [Fact]
    public void GuideNotDoneShowsTheHandAndNoFlyBox()
    {
        Start("{'getGuide': {'status': 0}}");
        Assert.True(Shown("guideHandImg"));
        Assert.True(Shown("guideHandBgImg"));
        Assert.False(Shown("Form_land/redPackListObj"));
        // Six seconds is well past the three-second start seen when the guide is done, so a null
        // state shows the fly box never started.
        Engine.Run(6f);
        Assert.Null(Get<Animator>("fly_box").playing);
    }

    [Fact]
    public void LandListShowsCloudTimeGuideTextAndUpdatesEachLand()
    {
        var host = Start("{" + Lands + "}");
        var recorder = Recorder.Under("Form_land");
        // The assertions follow one Engine.Frame, so the land reply must have been handled by
        // then.
        GameScene.Find("Form_land").GetComponent<FarmControl>().getLandList();
        Engine.Frame();
        Assert.Equal("减15分钟", Text("cloudTimeTv"));
        Assert.Equal("使用加速剂，可缩短成熟时间", Text("yindaotext"));
        Assert.Equal(new[] {"updateLand 1", "updateLand 2"}, recorder.got);
        // Asking for the land list and then the home info is the pair that marks a land reload
        // throughout these tests.
        Assert.Equal(new[] {"getListLand()", "getHomeInfo()"}, host.Calls.GetRange(host.Calls.Count - 2, 2));
    }

    [Theory]
    [InlineData(0, 1, "种下一棵菜，\n可兑换现金")]
    [InlineData(0, 3, "收获一颗菜，可直接兑换现金")]
    [InlineData(1, 1, "")]
    public void GuideTextFollowsTheFirstLandUntilPlanted(int guide, int status, string text)
    {
        // With guide 0, the first land's status picks the text: 1 gives the planting prompt and 3
        // the harvest prompt; with guide 1 the text is empty.
        Start("{'getGuide': {'status': " + guide + "}, 'getListLand': {'landList': [{'id': 1, 'status': " + status + "}]}}");
        Assert.Equal(text, Text("yindaotext"));
    }

    [Fact]
    public void CloudSpeedUpPlaysTheCloudThenReloads()
    {
        var host = Start("{'getCloudSpeed': {'num': 3}}");
        var recorder = Recorder.Under("Form_land");
        GameScene.Find("cloudSpeedDialog").SetActive(true);
        GameScene.Tap("Form_land", "onClickCloudSpeed");
        // The click logs its analytics event before asking for the cloud speed-up; the reply's num
        // of 3 is shown as 3次.
        Assert.Equal(new[] {"GameEvent(click_cloud_speed_up_video_btn, 云朵加速视频点击)", "getCloudSpeed()"}, host.Calls.GetRange(host.Calls.Count - 2, 2));
        Assert.Equal("3次", Text("cloudSpeedNumTv"));
        Assert.False(Shown("cloudSpeedDialog"));
        Assert.True(Get<AudioSource>("cloudWaterAudio").isPlaying);
        // The cloud animation is cloned under the button and is expected to be gone about two
        // seconds later, when the lands reload.
        Assert.NotNull(GameScene.Find("cloudSpeedImgBtn/cloudSpeedAnim(Clone)"));
        host.Calls.Clear();
        Engine.Run(2.1f);
        Assert.Null(GameScene.Find("cloudSpeedImgBtn/cloudSpeedAnim(Clone)"));
        Assert.Equal(new[] {"showClockTime 2"}, recorder.got);
        Assert.Equal(new[] {"getListLand()", "getHomeInfo()"}, host.Calls);
    }

    [Fact]
    public void UnlockingLandShowsTheCropAndReloads()
    {
        // The second key answers only the unlock of land 4 with type 2; type 1 is expected to show
        // the NAN_GUA seed sprite.
        var host = Start("{'getUnlockLand': {'id': 3, 'type': 1, 'status': 1}, 'getUnlockLand 4 2': {'id': 4, 'type': 2, 'status': 1}}");
        GameScene.Tap("Form_land", "onClickUnlockLand", "3", "1");
        Assert.True(Shown("jieSuoDiKuaiDialog"));
        Assert.Equal("NAN_GUA", Get<SpriteRenderer>("jieSuoSeed/spriteCompent").sprite.name);
        // Unlocking land 3 logs a show event carrying the land id and then reloads; the later
        // unlock of land 4 with type 2 is expected to reload without that event.
        Assert.Equal(new[] {"getUnlockLand(3, 1)", "GameEvent(show_unLock_farm_id_3, 解锁地块id_3)", "getListLand()", "getHomeInfo()"},
            host.Calls.GetRange(host.Calls.Count - 4, 4));
        host.Calls.Clear();
        GameScene.Tap("Form_land", "onClickUnlockLand", "4", "2");
        Assert.Equal(new[] {"getUnlockLand(4, 2)", "getListLand()", "getHomeInfo()"}, host.Calls);
    }

    [Fact]
    public void UnlockShortOfCoinsOrSeedsShowsTheirDialogs()
    {
        // Status 2 means coins are short and status 3 that seeds are short; the seed reply's
        // needCoin and videoNum feed the seed dialog's text and the DialogControl.
        Start("{'getUnlockLand 2 1': {'status': 2}, 'getUnlockLand 3 1': {'id': 3, 'status': 3, 'needCoin': 500, 'videoNum': 2}}");
        GameScene.Tap("Form_land", "onClickUnlockLand", "2", "1");
        Assert.True(Shown("coinNotEnoughDialog"));
        Assert.False(Shown("seedNotEnoughDialog"));
        GameScene.Tap("Form_land", "onClickUnlockLand", "3", "1");
        Assert.True(Shown("seedNotEnoughDialog"));
        Assert.Equal("500", Text("seedCoinTv"));
        Assert.Equal(2, Get<DialogControl>("dialog").SeedVideoNum);
    }

    [Fact]
    public void FirstHarvestSetsTheFlagShowsTheWeakGuideAndStartsTheFlyBox()
    {
        // Type 3 is a harvest; no getGuide reply is given, so this harvest is treated as the first
        // one.
        Start("{'getUnlockLand': {'id': 5, 'type': 3, 'status': 1}}");
        var recorder = Recorder.Under("Form_land");
        GameScene.Tap("Form_land", "onClickUnlockLand", "5", "3");
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstPlant"));
        Assert.True(Shown("ruoyindao"));
        Assert.False(Shown("Form_land/redPackListObj"));
        Assert.False(Shown("guideHandImg"));
        Assert.Equal(new[] {"showGetGoods 5"}, recorder.got);
        // As when the guide is done at start, the fly box starts after 3.1 seconds.
        Engine.Run(3.1f);
        Assert.Equal("fly_box_start", Get<Animator>("fly_box").playing);
    }

    [Fact]
    public void LaterHarvestShowsTheRedPackList()
    {
        Start("{'getGuide': {'status': 1}, 'getUnlockLand': {'id': 5, 'type': 3, 'status': 1}}");
        // The list is hidden first so that seeing it shown can only come from the harvest.
        GameScene.Find("Form_land/redPackListObj").SetActive(false);
        GameScene.Tap("Form_land", "onClickUnlockLand", "5", "3");
        Assert.True(Shown("Form_land/redPackListObj"));
        Assert.False(Shown("ruoyindao"));
    }

    [Fact]
    public void AcceleratingWatersTheLandOrOffersTheAccelerator()
    {
        // Type 4 asks to accelerate a land: status 1 waters land 2 at once, while status 0 offers
        // the accelerator, showing awardNum and keeping num in getJiasujiNum.
        var host = Start("{'getUseAccelerators 2': {'status': 1}, 'getUseAccelerators 3': {'status': 0, 'awardNum': 2, 'num': 1}}");
        var recorder = Recorder.Under("Form_land");
        GameScene.Tap("Form_land", "onClickUnlockLand", "2", "4");
        Assert.Equal(new[] {"showLandWater 2"}, recorder.got);
        Assert.Equal(new[] {"getUseAccelerators(2)", "getHomeInfo()"}, host.Calls.GetRange(host.Calls.Count - 2, 2));
        GameScene.Tap("Form_land", "onClickUnlockLand", "3", "4");
        // The dialog is opened by hand before its button is tapped, since the test checks that the
        // tap closes it.
        GameScene.Find("useSpeedWaterDialog").SetActive(true);
        GameScene.Tap("Form_land", "onClickUseAcceleratedWater");
        Assert.False(Shown("useSpeedWaterDialog"));
        Assert.True(Shown("getJiasuDialog"));
        Assert.Equal("2", Text("jiasuAwardTv"));
        Assert.Equal(1, Get<DialogControl>("dialog").getJiasujiNum);
    }

    [Theory]
    [InlineData(1, false, "getBuySeed(3);getHomeInfo();getListLand();getHomeInfo()")]
    [InlineData(0, true, "getBuySeed(3);getListLand();getHomeInfo()")]
    public void BuyingSeedsRefreshesOrSaysCoinsAreShort(int status, bool coinShort, string calls)
    {
        // Status 3 opens the seed dialog first. A bought seed (status 1) refreshes home info and
        // then reloads; status 0 shows the coin dialog and only reloads, as the two call strings
        // show.
        var host = Start("{'getUnlockLand': {'id': 3, 'status': 3}, 'getBuySeed': {'status': " + status + "}}");
        GameScene.Tap("Form_land", "onClickUnlockLand", "3", "1");
        host.Calls.Clear();
        GameScene.Tap("Form_land", "onBuySeed");
        Assert.False(Shown("seedNotEnoughDialog"));
        Assert.Equal(coinShort, Shown("coinNotEnoughDialog"));
        Assert.Equal(calls, string.Join(";", host.Calls));
    }

    [Theory]
    [InlineData(2, "GameEvent(click_Insufficient_seeds_video_btn, 免费领取种子视频);getVideoSeedReceive(3);getHomeInfo();getListLand();getHomeInfo()", 0)]
    [InlineData(0, "", 1)]
    public void FreeSeedsByVideo(int videoNum, string calls, int toasts)
    {
        // videoNum counts the free seed videos left: 2 lets the video path run and end in a
        // reload, while 0 makes no host call and shows one toast instead.
        var host = Start("{'getUnlockLand': {'id': 3, 'status': 3, 'videoNum': " + videoNum + "}, 'getVideoSeedReceive': {'status': 1}}");
        GameScene.Tap("Form_land", "onClickUnlockLand", "3", "1");
        host.Calls.Clear();
        GameScene.Tap("Form_land", "onVideoSeedReceive");
        Assert.False(Shown("seedNotEnoughDialog"));
        Assert.Equal(calls, string.Join(";", host.Calls));
        // Each toast shown is a child of Toast, so the child count is the number of toasts.
        Assert.Equal(toasts, GameScene.Find("Toast").transform.childCount);
        if (toasts > 0) Assert.Equal("免费次数已用完，明天再用吧~", Text("toastItem(Clone)/text"));
    }

    [Theory]
    [InlineData(1, "GameEvent(click_free_get_accelerometer_video_btn, 免费领取加速剂视频);getVideoAcceleratorsReceive(3);getHomeInfo()", 0)]
    [InlineData(0, "", 1)]
    public void FreeAcceleratorByVideo(int num, string calls, int toasts)
    {
        // num is the free accelerator video count: 1 runs the video path and waters land 3 once, 0
        // toasts and waters nothing, which the check on 1 - toasts covers in one line.
        var host = Start("{'getUseAccelerators': {'status': 0, 'awardNum': 2, 'num': " + num + "}, 'getVideoAcceleratorsReceive': {'status': 1}}");
        var recorder = Recorder.Under("Form_land");
        GameScene.Tap("Form_land", "onClickUnlockLand", "3", "4");
        host.Calls.Clear();
        recorder.got.Clear();
        GameScene.Tap("Form_land", "onVideoAcceleratorReceive");
        Assert.False(Shown("getJiasuDialog"));
        Assert.Equal(calls, string.Join(";", host.Calls));
        Assert.Equal(toasts, GameScene.Find("Toast").transform.childCount);
        Assert.Equal(1 - toasts, recorder.got.Count(g => g == "showLandWater 3"));
    }

    [Fact]
    public void LandErrorResetsTheLandsAndClosesTheCloudDialog()
    {
        // A reply that is the string LandError instead of an object stands for a failed land call;
        // it is expected to reset the lands through updateError and close the cloud dialog.
        Start("{'getCloudSpeed': 'LandError'}");
        var recorder = Recorder.Under("Form_land");
        GameScene.Find("cloudSpeedDialog").SetActive(true);
        GameScene.Tap("Form_land", "onClickCloudSpeed");
        Assert.Equal(new[] {"updateError"}, recorder.got);
        Assert.False(Shown("cloudSpeedDialog"));
    }

    [Fact]
    public void BackFromTheBackgroundReloadsTheFarm()
    {
        var host = Start("{}");
        // While the game is paused, a land reload makes no host call; unpausing is expected to
        // reload once.
        Engine.Pause(true);
        host.Calls.Clear();
        GameScene.Find("Form_land").GetComponent<FarmControl>().getLandList();
        Assert.Empty(host.Calls);
        Engine.Pause(false);
        Assert.Equal(new[] {"getListLand()", "getHomeInfo()"}, host.Calls);
    }
}
