/*
 * Checks the top-level GameManager buttons through the Scene helpers. Each tap is expected to play
 * the button sound and make the one host call that opens the matching page. The fly box is
 * expected to cycle on a timer and to open an ad dialog while boxes remain.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class GameManagerTests
{
    [Theory]
    [InlineData("onclickHeadImg", "onclickHead()")]
    [InlineData("onClickGotoXiaoMan", "gotoXiaoManActivity()")]
    [InlineData("onClickWithDraw", "gotoWithdrawPage(2)", "2")]
    [InlineData("onClickRanklist", "ranklistClick()")]
    [InlineData("onClickEveryDayWelfare", "oneveryDayWelfareClick()")]
    [InlineData("onClickClockInMakeMoney", "clockInMakeMoney()")]
    [InlineData("onClickCashExchange", "cashExchange()")]
    [InlineData("onClickShowOrderList", "jumpOrderDialog()")]
    [InlineData("onClickLuckyTurntable", "luckyTurntable()")]
    [InlineData("onClickGetSpeedWater", "getSpeedWater()")]
    [InlineData("onClickGetCoin", "getCoin()")]
    public void ButtonsPlayTheirSoundAndOpenTheHostPage(string button, string call, params string[] args)
    {
        var host = Start("{}");
        host.Calls.Clear();
        // args is empty except for the withdraw button, whose "2" is passed on as
        // gotoWithdrawPage(2).
        GameScene.Tap("GameManager", button, args);
        Assert.True(Get<AudioSource>("btnAudio").isPlaying);
        Assert.Equal(new[] {call}, host.Calls);
    }

    [Fact]
    public void CashExchangeClosesTheWeakGuide()
    {
        Start("{}");
        // The weak guide is opened first so the tap can be seen to close it and bring back the red
        // pack list.
        GameScene.Find("ruoyindao").SetActive(true);
        GameScene.Tap("GameManager", "onClickCashExchange");
        Assert.False(Shown("ruoyindao"));
        Assert.True(Shown("Form_land/redPackListObj"));
    }

    [Fact]
    public void FlyBoxFliesInCyclesAndOpensItsAd()
    {
        var host = Start("{'getGuide': {'status': 1}, 'getHomeInfo': {'boxNum': 1}}");
        var animator = Get<Animator>("fly_box");
        // Trace of the cycle: started at 3.1 s, stopped 2 s later, started again after 3 s more;
        // opening the box stops it.
        Engine.Run(3.1f);
        Assert.Equal("fly_box_start", animator.playing);
        Engine.Run(2f);
        Assert.Equal("fly_box_stop", animator.playing);
        Engine.Run(3f);
        Assert.Equal("fly_box_start", animator.playing);
        GameScene.Tap("GameManager", "openFlyBox");
        Assert.Equal("fly_box_stop", animator.playing);
        Assert.True(Shown("getBoxDialog"));
        host.Calls.Clear();
        GameScene.Tap("GameManager", "onclickAdFlyBox");
        Assert.False(Shown("getBoxDialog"));
        Assert.Equal(new[] {"GameEvent(click_flyBox_video_btn, 飞行宝箱视频)", "adFlyBox()"}, host.Calls);
    }

    [Fact]
    public void FlyBoxAdWithNoBoxesLeftOnlyToasts()
    {
        // With boxNum 0 the ad is refused: no host call is made, only a toast is shown.
        var host = Start("{'getHomeInfo': {'boxNum': 0}}");
        host.Calls.Clear();
        GameScene.Tap("GameManager", "onclickAdFlyBox");
        Assert.Empty(host.Calls);
        Assert.Equal("今日次数已用完，明天再来吧～", Text("toastItem(Clone)/text"));
    }

    [Fact]
    public void RedPackPlanAdSendsTheEventAndCallsTheHost()
    {
        var host = Start("{}");
        host.Calls.Clear();
        GameScene.Tap("GameManager", "onClickAdRedPackPlan");
        // The analytics event is logged before the host call.
        Assert.Equal(new[] {"GameEvent(click_caihongbao, 点击拆红包)", "adRedPackPlan()"}, host.Calls);
    }
}
