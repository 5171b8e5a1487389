/*
 * Starts the scene on canned host replies for getHomeInfo and checks what the top bar shows, how
 * the cloud countdown ticks under engine time, and how it falls back when the host reports an
 * error. The music test instead passes a prefs path, so a choice made in one launch is read back
 * in the next.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class TitleTests
{
    [Fact]
    public void TopBarShowsHomeInfoAndTicksTheCloudCountdown()
    {
        var picture = Path.GetTempFileName();
        File.WriteAllBytes(picture, new byte[] {1, 2, 3});
        Start("{'getHomeInfo': {'coins': 88, 'cents': 1250, 'subClockNum': 2, 'plantBoxNum': 1, 'cloudNum': 4, " +
              "'cloudSecond': 65, 'imgUrl': 'file://" + picture + "'}}");
        // 1250 cents shows as "12.5": the value is divided by 100 and the trailing zero is not
        // kept.
        Assert.Equal("12.5", Text("moneyNumTv"));
        Assert.Equal("88", Text("coinNumTv"));
        Assert.Equal("2", Text("subClockNumTv"));
        Assert.Equal("4次", Text("cloudSpeedNumTv"));
        // cloudSecond 65 is shown as hours, minutes and seconds, and one second of engine time
        // takes it to 00:01:04.
        Assert.Equal("00:01:05", Text("cloudSpeedTimeTv"));
        Engine.Run(1f);
        Assert.Equal("00:01:04", Text("cloudSpeedTimeTv"));
        Assert.Equal(new byte[] {1, 2, 3}, ((Texture2D)Get<RawImage>("TitleView/image").texture).data);
        Assert.Null(Get<LoadImageHelper>("TitleView"));
    }

    /// <summary>
    /// A zero subClockNum shows the fixed label instead of the count, and a plantBoxNum above zero
    /// shows the badge and hides its alternate. When cloudSecond is absent, timeBg stays hidden.
    /// </summary>
    [Theory]
    [InlineData(1250, 0, 0, "12.5", "已打卡", false)]
    [InlineData(100, 3, 2, "1", "3", true)]
    public void TopBarRules(int cents, int subClockNum, int plantBoxNum, string money, string clock, bool badge)
    {
        Start("{'getHomeInfo': {'cents': " + cents + ", 'subClockNum': " + subClockNum + ", 'plantBoxNum': " + plantBoxNum + "}}");
        Assert.Equal(money, Text("moneyNumTv"));
        Assert.Equal(clock, Text("subClockNumTv"));
        Assert.Equal(badge, Shown("redPackNumOBJ"));
        Assert.Equal(!badge, Shown("redPackNumOBJOK"));
        Assert.False(Shown("timeBg"));
    }

    [Fact]
    public void HostErrorShowsZeros()
    {
        // A string in place of the reply object stands for a failed call: money then reads "0元"
        // and the other two fields read "0".
        Start("{'getHomeInfo': 'timeout'}");
        Assert.Equal(new[] {"0元", "0", "0"}, new[] {Text("moneyNumTv"), Text("coinNumTv"), Text("subClockNumTv")});
    }

    [Fact]
    public void CloudCountdownHidesAtZero()
    {
        Start("{'getHomeInfo': {'cloudSecond': 2}}");
        Assert.True(Shown("timeBg"));
        // This runs 3.1 seconds against a 2-second countdown, so the timer stops at zero instead
        // of going below it and hides timeBg.
        Engine.Run(3.1f);
        Assert.Equal("00:00:00", Text("cloudSpeedTimeTv"));
        Assert.False(Shown("timeBg"));
    }

    [Fact]
    public void MusicChoiceIsKeptAcrossLaunches()
    {
        var prefs = Path.GetTempFileName();
        // GetTempFileName creates the file, so deleting it leaves a path with no saved choice, and
        // music plays by default.
        File.Delete(prefs);
        GameScene.Start("{}", prefs);
        Assert.True(Get<AudioSource>("musicPlayer").isPlaying);
        GameScene.Tap("TitleView", "onClickMusic", "1");
        Assert.False(Get<AudioSource>("musicPlayer").isPlaying);
        GameScene.Start("{}", prefs);
        Assert.False(Get<AudioSource>("musicPlayer").isPlaying);
        Assert.True(Shown("musicCloseImg"));
        Assert.False(Shown("musicOpenImg"));
    }

    [Fact]
    public void RedPackChancesLabelFollowsTheTopBar()
    {
        Start("{'getHomeInfo': {'plantBoxNum': 3}}");
        // One frame passes before the red-pack label copies plantBoxNum.
        Engine.Frame();
        Assert.Equal("3次", Text("RedPackNum/textNumTv"));
    }
}
