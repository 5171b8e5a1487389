/*
 * Checks the red pack indicator and list. The number shown counts tasks whose countDownSecond is
 * zero or below, and the badge image shows only when that number is above zero. Otherwise a
 * HH:MM:SS countdown to the soonest task runs and fetches the list again when it ends. Tapping the
 * button toggles the list, fetching only when it opens.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class RedPackTests
{
    [Fact]
    public void RedPackTasksShowCountListAndReceive()
    {
        var host = Start("{'onGetRedPackList': {'redPackList': [{'id': 5, 'countDownSecond': 0}, {'id': 6, 'countDownSecond': 60}]}}");
        Assert.Equal("1", Text("redPackNumTv"));
        Assert.True(Shown("redpackNumImg"));
        host.Calls.Clear();
        GameScene.Tap("RedPack", "onClickRedPack");
        Assert.True(Shown("RedPack/redpackListObj"));
        Assert.Equal(new[] {"GameEvent(click_redpack_show, 点击红包列表展示)", "onGetRedPackList()", "GameEvent(show_redpack_list, 红包列表展示)"}, host.Calls);
        host.Calls.Clear();
        GameScene.Tap("RedPack", "onClickRedPackReceive", "5", "0.3");
        Assert.False(Shown("RedPack/redpackListObj"));
        Assert.Equal(new[] {"GameEvent(click_redpack_item_5, 红包点击5)", "onRedPackReceive(5, 0.3)"}, host.Calls);
    }

    [Theory]
    [InlineData("{'countDownSecond': 30}, {'countDownSecond': 0}, {'countDownSecond': -5}", "2", "", true)]
    [InlineData("{'countDownSecond': 90}, {'countDownSecond': 30}", "0", "00:00:30", false)]
    [InlineData("", "0", null, false)]
    public void CountOfReadyRewardsOrCountdownToTheSoonest(string list, string count, string time, bool image)
    {
        // Traces: 30, 0 and -5 give 2 ready tasks; 90 and 30 give 0 ready and 00:00:30 from the
        // smaller; an empty list gives 0, and its time is not checked.
        Start("{'onGetRedPackList': {'redPackList': [" + list + "]}}");
        Assert.Equal(count, Text("redPackNumTv"));
        if (time != null) Assert.Equal(time, Text("redPackTimeTv"));
        Assert.Equal(image, Shown("redpackNumImg"));
    }

    [Fact]
    public void CountdownEndFetchesTheListAgain()
    {
        var host = Start("{'onGetRedPackList': {'redPackList': [{'countDownSecond': 2}]}}");
        host.Calls.Clear();
        Engine.Run(2.5f);
        // At 2.5 s the countdown reads zero but the fetch has not happened; by 3.5 s it has, and
        // the same canned reply restarts the countdown at 00:00:02.
        Assert.Equal("00:00:00", Text("redPackTimeTv"));
        Assert.Empty(host.Calls);
        Engine.Run(1f);
        Assert.Equal(new[] {"onGetRedPackList()"}, host.Calls);
        Assert.Equal("00:00:02", Text("redPackTimeTv"));
    }

    [Fact]
    public void TapWhileShownHidesTheListWithoutFetching()
    {
        var host = Start("{'onGetRedPackList': {'redPackList': []}}");
        GameScene.Tap("RedPack", "onClickRedPack");
        host.Calls.Clear();
        GameScene.Tap("RedPack", "onClickRedPack");
        Assert.False(Shown("RedPack/redpackListObj"));
        Assert.Equal(new[] {"GameEvent(click_redpack_dissmiss, 点击红包列表消失)"}, host.Calls);
    }
}
