/*
 * Runs the farm screen by sending requests to the Android activity and handling the replies that
 * return through a GameListenerHelper.ICallBackListener wrapping this object. Click handlers check
 * the shared GameClickControl flag, keep the plot id in tempSeedId and call a named activity
 * method. The matching reply method then opens dialogs, refreshes the title bar or broadcasts
 * messages such as updateLand and showLandWater to the plot objects. The PlayerPrefs key
 * isFirstPlant records whether the planting guide is finished and is read every frame. Land
 * refreshes are skipped while the app is paused and run again on resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Coffee.UIEffects;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 菜地系统
/// </summary>
public class FarmControl : MonoBehaviour, GameListenerHelper.IFarmListener
{
    public GameObject cloudSpeedImgBtn;
    public GameObject cloudSpeedAnim;

    public GameObject[] landObjList;

    public GameObject guideHandImg;
    public GameObject guideHandBgImg;
    public GameObject guideDuihuaImg;
    public GameObject redPackListObj;

    public Text yindaotext;
    public Text cloudTimeTv;
    public GameObject ruoyindao;

    /// <summary>
    /// Paired by index with landItemY: entry i of both arrays forms one of nine x,y coordinates,
    /// e.g. index 0 is (0, -360) and index 8 is (0, -90).
    /// </summary>
    private float[] landItemX = {0, 110, 225, -115, -4, 108, -230, -117, 0};
    private float[] landItemY = {-360, -290, -222, -295, -226, -160, -226, -156, -90};

    private string[] landName = {"白菜", "番茄", "南瓜", "萝卜", "玉米", "茄子", "西瓜", "葡萄", "草莓"};

    /// <summary>
    /// Written by OnApplicationPause; while it is true, getLandList sends nothing.
    /// </summary>
    private bool isBackGround;

    private AndroidJavaObject mainActivity;

    /// <summary>
    /// Plot id from the latest onClickUnlockLand call. Later dialog buttons and reply handlers
    /// reuse it, so it must still name the plot the request was made for.
    /// </summary>
    private int tempSeedId;
    /// <summary>
    /// Copied from the first land's cloudSecond in onInitFarmResult and shown by Update in the
    /// cloud label. It stays 0 until a non-empty list arrives.
    /// </summary>
    private int scendTime;


    public GameObject landParent;

    public GameObject landItem;

    private void Awake()
    {
        // Fetches the running activity through UnityPlayer's static currentActivity; every native
        // request in this class goes through this object.
        var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    private void Start()
    {
        // Both requests are asynchronous; their results come back through onGuideSuccess and
        // onInitFarmResult.
        getGuide();
        getLandList();
    }

    private void getGuide()
    {
        try
        {
            if (mainActivity != null)
            {
                mainActivity.Call("getGuide", new GameListenerHelper.ICallBackListener(this));
            }
        }
        catch (Exception e)
        {
            Debug.Log("getGuide ERROR" + e.Message);
        }
    }

    public void getLandList()
    {
        try
        {
            // Skipped while paused; OnApplicationPause calls this again on resume.
            if (!isBackGround)
            {
                mainActivity.Call("getListLand", new GameListenerHelper.ICallBackListener(this));
                // Shares the try block with the native call. If TitleView is missing, the land
                // request has already been sent and the failure is logged under the getListLand
                // message.
                GameObject.Find("TitleView").GetComponent<TitleControl>().getHomeInfo();
            }
        }
        catch (Exception e)
        {
            Debug.Log("getListLand ERROR" + e.Message);
        }
    }

    ///云朵加速
    public void onClickCloudSpeed()
    {
        // While another action holds the shared flag at false, the tap is ignored; the reply
        // callbacks set it back to true.
        if (GameClickControl.GetGameClick().gameClick)
        {
            try
            {
                GameObject.Find("GameManager").GetComponent<UnityToAndroid>()
                    .onEventUtil("click_cloud_speed_up_video_btn", "云朵加速视频点击");
                mainActivity.Call("getCloudSpeed", new GameListenerHelper.ICallBackListener(this));
            }
            catch (Exception e)
            {
                Debug.Log("getCloudSpeed ERROR" + e.Message);
            }
        }
    }

    ///锁定的菜地进行解锁
    public void onClickUnlockLand(int id, int type)
    {
        if (GameClickControl.GetGameClick().gameClick)
        {
            // Saved before the type check so the dialogs opened by the reply, for seeds or
            // accelerator, act on the same plot.
            this.tempSeedId = id;
            // Type 4 does not go to getUnlockLand; it is routed to the accelerator request for the
            // same plot.
            if (type == 4)
            {
                onClickAcceleratedWater(id);
                return;
            }

            try
            {
                // The reply reaches onUnLockLandSuccess, which branches on the returned status and
                // type.
                mainActivity.Call("getUnlockLand", new GameListenerHelper.ICallBackListener(this), id, type);
            }
            catch (Exception e)
            {
                Debug.Log("getUnlockLand ERROR" + e.Message);
            }
        }
    }

    ///已经开垦的菜地进行浇水加速
    private void onClickAcceleratedWater(int id)
    {
        if (GameClickControl.GetGameClick().gameClick)
        {
            try
            {
                // The result arrives in onUseAcceleratorSuccess, where status 0 opens the dialog
                // for getting more accelerator.
                mainActivity.Call("getUseAccelerators", new GameListenerHelper.ICallBackListener(this), id);
            }
            catch (Exception e)
            {
                Debug.Log("getUseAccelerators ERROR" + e.Message);
            }
        }
    }

    //使用自来水加速
    public void onClickUseAcceleratedWater()
    {
        if (GameClickControl.GetGameClick().gameClick)
        {
            // Uses the plot saved by the last onClickUnlockLand, then closes the confirm dialog.
            onClickAcceleratedWater(tempSeedId);
            GameObject.Find("dialog").GetComponent<DialogControl>().closeUseSpeedWater();
        }
    }

    ///种子不足购买种子
    public void onBuySeed()
    {
        if (GameClickControl.GetGameClick().gameClick)
        {
            // The seed-shortage dialog closes before the purchase request whatever its outcome;
            // onBuySeedResult opens the coin dialog if coins run short.
            GameObject.Find("dialog").GetComponent<DialogControl>().closeSeedNotEnough();
            try
            {
                mainActivity.Call("getBuySeed", new GameListenerHelper.ICallBackListener(this), tempSeedId);
            }
            catch (Exception e)
            {
                Debug.Log("getBuySeed ERROR" + e.Message);
            }
        }
    }

    ///种子不足看视频
    public void onVideoSeedReceive()
    {
        if (GameClickControl.GetGameClick().gameClick)
        {
            GameObject.Find("dialog").GetComponent<DialogControl>().closeSeedNotEnough();
            // Counter read from the dialog. At zero or below, only a toast saying the free uses
            // are gone appears, and no analytics event or request is sent.
            if (GameObject.Find("dialog").GetComponent<DialogControl>().SeedVideoNum <= 0)
            {
                GameObject.FindGameObjectWithTag("toast").GetComponent<ToastManager>()
                    .CreatToast("免费次数已用完，明天再用吧~");
                return;
            }

            try
            {
                GameObject.Find("GameManager").GetComponent<UnityToAndroid>()
                    .onEventUtil("click_Insufficient_seeds_video_btn", "免费领取种子视频");
                // The reply reaches onVideoSeedResult, which refreshes the title and the land
                // list.
                mainActivity.Call("getVideoSeedReceive", new GameListenerHelper.ICallBackListener(this), tempSeedId);
            }
            catch (Exception e)
            {
                Debug.Log("getVideoSeedReceive ERROR" + e.Message);
            }
        }
    }

    ///领取加速剂
    public void onVideoAcceleratorReceive()
    {
        if (GameClickControl.GetGameClick().gameClick)
        {
            GameObject.Find("dialog").GetComponent<DialogControl>().closeGetJiasu();
            // Same limit as for seeds, using the dialog's accelerator counter: at zero or below
            // only the toast is shown.
            if (GameObject.Find("dialog").GetComponent<DialogControl>().getJiasujiNum <= 0)
            {
                GameObject.FindGameObjectWithTag("toast").GetComponent<ToastManager>()
                    .CreatToast("免费次数已用完，明天再用吧~");
                return;
            }

            try
            {
                GameObject.Find("GameManager").GetComponent<UnityToAndroid>()
                    .onEventUtil("click_free_get_accelerometer_video_btn", "免费领取加速剂视频");
                // The reply reaches onVideoAcceleratorsResult, which plays the watering on the
                // saved plot.
                mainActivity.Call("getVideoAcceleratorsReceive", new GameListenerHelper.ICallBackListener(this),
                    tempSeedId);
            }
            catch (Exception e)
            {
                Debug.Log("getVideoAcceleratorsReceive ERROR" + e.Message);
            }
        }
    }

    private void Update()
    {
        // Runs every frame. A missing key reads as 0, so the guide hand and its backdrop show
        // until onGuideSuccess or a type 3 unlock reply stores a non-zero value.
        if (PlayerPrefs.GetInt("isFirstPlant", 0) == 0)
        {
            if (!guideHandBgImg.activeSelf)
            {
                guideHandBgImg.SetActive(true);
            }

            if (!guideHandImg.activeSelf)
            {
                guideHandImg.SetActive(true);
            }
        }
        else
        {
            if (guideHandBgImg.activeSelf)
            {
                guideHandBgImg.SetActive(false);
            }

            if (guideHandImg.activeSelf)
            {
                guideHandImg.SetActive(false);
            }
        }


        ////加速时间展示
        cloudTimeTv.text = "减" + scendTime + "分钟";
    }


    public void onInitFarmResult(LandEntity[] landList)
    {
        Debug.Log("onInitFarmResult" + (landList != null ? landList.Length : 0));
        if (landList != null)
        {
            // An empty list leaves scendTime and the guide text unchanged and broadcasts nothing.
            if (landList.Length != 0)
            {
                // Only the first land is read for the cloud label and the guide text.
                scendTime = landList[0].cloudSecond;

                // During the guide, the first land's status picks the hint: 1, 2 and 3 each set
                // their own text, and any other value keeps the previous one.
                if (PlayerPrefs.GetInt("isFirstPlant") == 0)
                {
                    if (landList[0].status == 1)
                    {
                        yindaotext.text = "种下一棵菜，\n可兑换现金";
                    }

                    if (landList[0].status == 2)
                    {
                        yindaotext.text = "使用加速剂，可缩短成熟时间";
                    }

                    if (landList[0].status == 3)
                    {
                        yindaotext.text = "收获一颗菜，可直接兑换现金";
                    }
                }
            }

            for (int i = 0; i < landList.Length; i++)
            {
                var land = landList[i];
                // Sent to this object and every child, one message per land in list order.
                // Children without an updateLand method are ignored because of
                // DontRequireReceiver.
                transform.BroadcastMessage("updateLand", land, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void onSpeedUpSuccess(StatusEntity status)
    {
        Debug.Log("onCloudSpeedSuccess6");
        // The remaining cloud-speed count from the reply is written into the dialog before the
        // dialog closes.
        GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum = status.num;
        Debug.Log("onCloudSpeedSuccess7");
        GameObject.Find("dialog").GetComponent<DialogControl>().closeCloudSpeedDialog();
        Debug.Log("onCloudSpeedSuccess8");
        GameObject.Find("TitleView").GetComponent<TitleControl>().onCloudSecondResult(status.cloudSecond);
        Debug.Log("onCloudSpeedSuccess9");
        Debug.Log("onCloudSpeedSuccess10");
        // Handle kept in flyCloudControl; the coroutine plays the cloud and then reloads the
        // lands.
        flyCloudControl = StartCoroutine(showCloudSpeedAnimation());
        Debug.Log("onCloudSpeedSuccess11");
    }

    //解锁成功
    public void onUnLockLandSuccess(StatusEntity bean)
    {
        // Statuses 2 and 3 open shortage dialogs. Only status 1 applies the change, and other
        // statuses do nothing visible.
        if (bean.status == 2)
        {
            Debug.Log("解锁 金币不足");
            GameObject.Find("dialog").GetComponent<DialogControl>().showCoinNotEnough();
        }

        if (bean.status == 3)
        {
            Debug.Log("解锁 种子不足");
            // Passes the plot id, the coin price and the remaining video count. The dialog's
            // buttons lead to onBuySeed and onVideoSeedReceive, which use tempSeedId.
            GameObject.Find("dialog").GetComponent<DialogControl>().showSeedNotEnough(bean.id, bean.needCoin, bean.videoNum);
        }

        if (bean.status == 1)
        {
            Debug.Log("解锁 正常");
            switch (bean.type)
            {
                // Type 1 shows the unlock dialog, logs an event whose name embeds the id
                // (show_unLock_farm_id_5 for id 5), then reloads the lands.
                case 1:
                    GameObject.Find("dialog").GetComponent<DialogControl>()
                        .showJieSuoDiKuai(bean.id);
                    GameObject.Find("GameManager").GetComponent<UnityToAndroid>()
                        .onEventUtil("show_unLock_farm_id_" + bean.id, "解锁地块id_" + bean.id);
                    getLandList();
                    break;
                case 2:
                    getLandList();
                    break;
                // Type 3 does not reload the lands. The first time, it stores isFirstPlant 1, ends
                // the guide and shows ruoyindao; later times it only makes sure the red-pack list
                // is visible.
                case 3:
                    if (PlayerPrefs.GetInt("isFirstPlant", 0) == 0)
                    {
                        PlayerPrefs.SetInt("isFirstPlant", 1);
                        GameObject.Find("GameManager").GetComponent<UnityToAndroid>().guideOverPlayPlyBox();
                        ruoyindao.SetActive(true);
                    }
                    else
                    {
                        if (!redPackListObj.activeSelf)
                        {
                            redPackListObj.SetActive(true);
                        }
                    }

                    if (guideHandImg.activeSelf || guideHandBgImg.activeSelf)
                    {
                        guideHandImg.SetActive(false);
                        guideHandBgImg.SetActive(false);
                    }

                    // Broadcast from the scene root, so any object in the hierarchy with
                    // showGetGoods receives the whole reply.
                    transform.root.BroadcastMessage("showGetGoods", bean, SendMessageOptions.DontRequireReceiver);
                    break;
            }
        }
    }

    //加速成功
    public void onUseAcceleratorSuccess(StatusEntity bean)
    {
        // Status 0 opens the accelerator dialog with awardNum and num, and status 1 plays the
        // watering. The title refresh below runs for every status.
        if (bean.status == 0)
        {
            Debug.Log("加速剂 不足");
            GameObject.Find("dialog").GetComponent<DialogControl>().showGetJiasu(bean.awardNum, bean.num);
        }

        if (bean.status == 1)
        {
            Debug.Log("解锁 正常");
            // The plot is chosen by tempSeedId, not by a field of the reply.
            transform.root.BroadcastMessage("showLandWater", tempSeedId, SendMessageOptions.DontRequireReceiver);
        }

        GameObject.Find("TitleView").GetComponent<TitleControl>().getHomeInfo();
    }

    public void onBuySeedResult(StatusEntity bean)
    {
        if (bean.status == 0)
        {
            Debug.Log("购买种子 金币不足");
            GameObject.Find("dialog").GetComponent<DialogControl>().showCoinNotEnough();
        }

        if (bean.status == 1)
        {
            Debug.Log("购买种子 正常 刷新title");
            GameObject.Find("TitleView").GetComponent<TitleControl>().getHomeInfo();
        }

        // Runs for every status, and getLandList also refreshes the title itself.
        getLandList();
    }

    public void onVideoSeedResult(StatusEntity status)
    {
        Debug.Log("看视频获取种子成功");
        GameObject.Find("TitleView")?.GetComponent<TitleControl>().getHomeInfo();
        getLandList();
    }

    public void onVideoAcceleratorsResult(StatusEntity status)
    {
        Debug.Log("看视频获取加速剂成功");
        GameObject.Find("TitleView")?.GetComponent<TitleControl>().getHomeInfo();
        // Plays the watering on the saved plot without reading the reply's content.
        transform.root.BroadcastMessage("showLandWater", tempSeedId, SendMessageOptions.DontRequireReceiver);
    }

    public void onError(string message)
    {
        // Only the exact message LandError makes the plots restore their state. Every error, this
        // one included, closes the cloud-speed dialog.
        if (message == "LandError")
        {
            ///恢复菜地状态
            transform.BroadcastMessage("updateError", SendMessageOptions.DontRequireReceiver);
        }

        Debug.Log("Farm Error" + message);
        GameObject.Find("dialog").GetComponent<DialogControl>().closeCloudSpeedDialog();
    }

    private GameObject flyCloud;
    private Coroutine flyCloudControl;

    private IEnumerator showCloudSpeedAnimation()
    {
        Debug.Log("onCloudSpeedSuccess12");
        // Clears the shared click flag here; the end of the coroutine sets it true again.
        GameClickControl.GetGameClick().gameClick = false;
        // A cloud left by an earlier run is destroyed before a new one is made.
        if (flyCloud != null)
        {
            Debug.Log("onCloudSpeedSuccess13");
            Destroy(flyCloud);
        }

        Debug.Log("onCloudSpeedSuccess14");
        GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playColudWaterAudio();
        Debug.Log("onCloudSpeedSuccess15");
        // Spawned at the button's world position and then parented to it, so it keeps that spot
        // while following the button.
        flyCloud = Instantiate(cloudSpeedAnim, cloudSpeedImgBtn.transform.position, Quaternion.identity);
        Debug.Log("onCloudSpeedSuccess16");
        flyCloud.transform.parent = cloudSpeedImgBtn.transform;
        Debug.Log("onCloudSpeedSuccess17");
        // The cloud stays two seconds; then it is removed and showClockTime is broadcast with the
        // value 2.
        yield return new WaitForSeconds(2f);
        Debug.Log("onCloudSpeedSuccess18");
        Destroy(flyCloud);
        Debug.Log("onCloudSpeedSuccess19");
        transform.root.BroadcastMessage("showClockTime", 2, SendMessageOptions.DontRequireReceiver);
        Debug.Log("onCloudSpeedSuccess20");
        GameClickControl.GetGameClick().gameClick = true;

        getLandList();
    }


    void OnApplicationPause(bool pauseStatus)
    {
        // Stored before the branch, so on resume isBackGround is already false and the getLandList
        // call below is not skipped.
        isBackGround = pauseStatus;

        if (pauseStatus)
        {
            Debug.Log("进入后台");
        }
        else
        {
            getLandList();
            Debug.Log("进入前台");
        }
    }

    public void onGuideSuccess(GuideEntity guide)
    {
        // Any status from the server is stored as is; Update treats 0 as guide active and every
        // other value as finished.
        PlayerPrefs.SetInt("isFirstPlant", guide.status);
        // Status 1 shows the red-pack list and calls guideOverPlayPlyBox; any other status hides
        // the list.
        if (guide.status == 1)
        {
            if (!redPackListObj.activeSelf)
            {
                redPackListObj.SetActive(true);
            }

            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().guideOverPlayPlyBox();
        }
        else
        {
            if (redPackListObj.activeSelf)
            {
                redPackListObj.SetActive(false);
            }
        }
    }

    public void closeRuoYindao()
    {
        // Leaves the same state that later type 3 unlock replies ensure: the red-pack list
        // visible.
        ruoyindao.SetActive(false);
        if (!redPackListObj.activeSelf)
        {
            redPackListObj.SetActive(true);
        }
    }

    

}
