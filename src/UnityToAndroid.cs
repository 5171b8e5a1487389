/*
 * Connects Unity buttons to the Android activity and drives the flying box loop. Awake gets the
 * current activity through UnityPlayer. Each click handler plays the button sound, calls a named
 * Java method on the activity and logs any exception instead of passing it on. onEventUtil sends
 * key/value events to the activity's GameEvent method, and other components call it too. The fly
 * box cycles through playFly, flyBox and stopflyBox, driven by Invoke and a coroutine whose handle
 * is kept in flyPlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityToAndroid : MonoBehaviour
{
    private AndroidJavaObject mainActivity;

    /// <summary>
    /// 开始飞行宝箱动画
    /// </summary>
    public AnimationClip startFlyBoxAnimation;
    /// <summary>
    /// 结束飞行宝箱动画
    /// </summary>
    public AnimationClip stopFlyBoxAnimation;
    /// <summary>
    /// Handle of the latest flyBox coroutine, kept so that stopflyBox can cut it short; it is never
    /// reset to null.
    /// </summary>
    Coroutine flyPlay;
    void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the screen from sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        guideOverPlayPlyBox();
    }

    /// <summary>
    /// 当用户完成种子新手引导时显示飞行宝箱
    /// </summary>
    public void guideOverPlayPlyBox()
    {
        // The flight loop starts only once the isFirstPlant flag is saved as non-zero; until then
        // nothing is scheduled.
        if (PlayerPrefs.GetInt("isFirstPlant", 0) != 0)
        {
            // Invoke finds playFly by name, so renaming that method stops the loop without any
            // compile error.
            Invoke("playFly", 3f);
        }
    }


    public void onclickHeadImg()
    {
        try
        {
            // The sound call is inside the try block, so a missing Music_Background object is
            // logged and the activity call is skipped.
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("onclickHead");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onclickHeadImg ERROR" + ex.Message);
        }
    }

    /// <summary>
    /// 跳转到转盘页面
    /// </summary>

    public void onClickGotoXiaoMan()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("gotoXiaoManActivity");
        }
        catch (System.Exception ex)
        {
            Debug.Log("gotoXiaoManActivity ERROR" + ex.Message);
        }

    }


    /// <summary>
    /// 跳转到提现页面
    /// </summary>
    public void onClickWithDraw(int type)
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            // type is passed unchanged to gotoWithdrawPage.
            mainActivity.Call("gotoWithdrawPage", type);
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickWithDraw ERROR" + ex.Message);
        }
    }

    /// <summary>
    /// 跳转到排行榜点击
    /// </summary>
    public void onClickRanklist()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("ranklistClick");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickRanklist ERROR" + ex.Message);
        }
    }


    /// <summary>
    /// 跳转到每天瓜分福利
    /// </summary>
    public void onClickEveryDayWelfare()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("oneveryDayWelfareClick");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickEveryDayWelfare ERROR" + ex.Message);
        }
    }

    /// <summary>
    /// 跳转到每日打卡赚钱
    /// </summary>
    public void  onClickClockInMakeMoney()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("clockInMakeMoney");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickClockInMakeMoney ERROR" + ex.Message);
        }
    }

    /// <summary>
    /// 跳转到现金兑换
    /// </summary>
    public void onClickCashExchange()
    {
        // This call is outside the try block, so an exception here is not caught and the activity
        // is not called.
        GameObject.Find("Form_land").GetComponent<FarmControl>().closeRuoYindao();
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("cashExchange");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickCashExchange ERROR" + ex.Message);
        }
    }

    /// <summary>
    /// 查看我的订单
    /// </summary>
    public void onClickShowOrderList()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("jumpOrderDialog");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickClockInMakeMoney ERROR" + ex.Message);
        }
    }


    public void onClickLuckyTurntable()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("luckyTurntable");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onLuckyTurntable ERROR" + ex.Message);
        }

    }

    public void onClickGetSpeedWater()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("getSpeedWater");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickGetSpeedWater ERROR" + ex.Message);
        }
    }

    public void onClickGetCoin()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("getCoin");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickGetCoin ERROR" + ex.Message);
        }
    }


    /// <summary>
    /// 显示宝箱弹窗
    /// </summary>
    public void openFlyBox()
    {
        GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
        stopflyBox();
        // Before the box dialog opens, stopflyBox plays the stop clip and schedules the next
        // flight in 3 s.
        GameObject.Find("dialog").GetComponent<DialogControl>().showGetBox();
    }

    public void onclickAdFlyBox()
    {
        GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
        // boxNum comes from the last home data TitleControl applied. Zero or less shows a toast
        // and makes no ad call.
        if (GameObject.Find("TitleView").GetComponent<TitleControl>().getBoxNum > 0)
        {
            // The dialog is closed before the activity call, so it stays closed even if that call
            // throws.
            GameObject.Find("dialog").GetComponent<DialogControl>().closeGetBox();
            try
            {
                onEventUtil("click_flyBox_video_btn", "飞行宝箱视频");
                mainActivity.Call("adFlyBox");
            }
            catch (System.Exception ex)
            {
                Debug.Log("onFlyBox ERROR" + ex.Message);
            }

        }
        else
        {
            GameObject.FindGameObjectWithTag("toast").GetComponent<ToastManager>().CreatToast("今日次数已用完，明天再来吧～");
        }
    }

    /// <summary>
    /// 跳转到随机红包计划广告
    /// </summary>

    public void onClickAdRedPackPlan()
    {
        GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
        try
        {
            // The event is sent before the ad request, so it is recorded even when adRedPackPlan
            // fails.
            onEventUtil("click_caihongbao", "点击拆红包");
            mainActivity.Call("adRedPackPlan");
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickAdRedPackPlan ERROR" + ex.Message);
        }
    }



    /// <summary>
    /// 全局飞行宝箱
    /// </summary>
    void playFly()
    {
        // Each flight starts a new coroutine and replaces the stored handle.
        flyPlay = StartCoroutine(flyBox());    
    }
    public IEnumerator flyBox()
    {
        // fly_box is looked up by name on each flight. When it has no Animator the clip is
        // skipped, but the wait still happens.
        Animator objAnimator = GameObject.Find("fly_box").GetComponent<Animator>();
        if (objAnimator != null)
        {
            objAnimator.Play(startFlyBoxAnimation.name);
        }
        // WaitForSeconds uses scaled time, so this wait stretches or shrinks with Time.timeScale,
        // unlike the realtime countdowns.
        yield return new WaitForSeconds(startFlyBoxAnimation.length);
        stopflyBox();
    }

    /// <summary>
    /// One cycle: start clip, wait for its length, stop clip, wait 3 s, repeat. A playFly that is
    /// still pending is cancelled first, so only one flight is ever scheduled.
    /// </summary>
    public void stopflyBox()
    {
        // When called from openFlyBox, this cuts a flight short before its clip ends.
        if (flyPlay != null)
        {
            StopCoroutine(flyPlay);
        }
        Animator objAnimator = GameObject.Find("fly_box").GetComponent<Animator>();
        if (objAnimator != null)
        {
            objAnimator.Play(stopFlyBoxAnimation.name);
        }
        //添加3秒后继续飞过
        CancelInvoke("playFly");
        Invoke("playFly", 3f);
    }


    /// <summary>
    /// 发送Event
    /// </summary>
    public void onEventUtil(String key,String value)
    {
        try
        {
            // Errors are logged rather than thrown, so callers can send events without their own
            // try block.
            mainActivity.Call("GameEvent", key, value);
        }
        catch (System.Exception ex)
        {
            Debug.Log("onEventUtil ERROR" + ex.Message);
        }
    }
}
