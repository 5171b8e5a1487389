/*
 * Fills the home header from data the Android activity returns, and toggles background music.
 * getHomeInfo passes the activity a callback that wraps this component. onHomeResult only stores
 * the entity and sets a flag, and Update applies it through updateHomeData on the next frame.
 * updateHomeData sets the counters that RedPackNum and UnityToAndroid read, the labels, the
 * dialog's cloud count and a countdown of the remaining cloud seconds. The music choice is saved
 * through SaveData and reapplied in Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class TitleControl : MonoBehaviour, GameListenerHelper.IHomeListener
{
    private int acceleratorsNum = 0;
    private int boxNum = 0;
    /// <summary>
    /// Taken from plantBoxNum; RedPackNum reads it through getBottomRedPackNum.
    /// </summary>
    private int bottomRedPackNum = 0;

    public RawImage image;
    public Text moneyNumTv;
    public Text coinNumTv;
    public Text subClockNumTv;
    public Text cloudSpeedTimeTv;
    public Image timeBg;

    public GameObject redPackNumOBJ;
    public GameObject redPackNumOBJOK;

    public Image musicOpenImg;
    public Image musicCloseImg;
    public GameObject musicPlayer;

    public int AcceleratordNum
    {
        get
        {
            return acceleratorsNum;
        }
        set
        {
            acceleratorsNum = value;
        }
    }

    public int getBoxNum
    {
        get { return boxNum; }
        set { boxNum = value; }
    }

    public int getBottomRedPackNum
    {
        get { return bottomRedPackNum; }
    }

    private AndroidJavaObject mainActivity;
    private string moneyValue;
    private string coinValue;
    private string subClockValue;
    private bool isLoadSuccess;
    private int cloudSpeedTime;
    private HomeInfoEntity tempHomeInfo;
    private Coroutine timeControl;
    void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Reapplies the saved choice at load. onClickMusic also writes the tag back, so the saved
        // value stays the same.
        onClickMusic(SaveData.GetIns().isOpenMusic());
    }



    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isLoadSuccess)
        {
            updateHomeData(tempHomeInfo);
            isLoadSuccess = false;
        }
    }

    /**
     * 开启或者关闭音乐
     * */
    public void onClickMusic(int isOpen)
    {
        // 0 plays the music and shows the open icon; any other value pauses it and shows the
        // closed icon. The tag is saved either way.
        if (isOpen == 0)
        {
            Debug.Log("打开音乐");
            musicPlayer.GetComponent<AudioSource>().Play();
            musicCloseImg.gameObject.SetActive(false);
            musicOpenImg.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("关闭音乐");
            musicPlayer.GetComponent<AudioSource>().Pause();
            musicCloseImg.gameObject.SetActive(true);
            musicOpenImg.gameObject.SetActive(false);
        }
        SaveData.GetIns().setMusicTag(isOpen);
    }

    public void getHomeInfo()
    {
        try
        {
            mainActivity.Call("getHomeInfo", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception ex)
        {
            Debug.Log("getTitleData ERROR" + ex.Message);
        }
    }

    public void onHomeResult(HomeInfoEntity home)
    {
        tempHomeInfo = home;
        isLoadSuccess = true;
    }

    private void updateHomeData(HomeInfoEntity home)
    {
        // Any positive count shows redPackNumOBJ; zero or less shows redPackNumOBJOK instead.
        bottomRedPackNum = home.plantBoxNum;
        if (home.plantBoxNum > 0)
        {
            this.redPackNumOBJ.SetActive(true);
            this.redPackNumOBJOK.SetActive(false);
        }
        else
        {
            this.redPackNumOBJ.SetActive(false);
            this.redPackNumOBJOK.SetActive(true);
        }
        Debug.Log("首页加速剂次数" + home.acceleratorsNum);
        this.acceleratorsNum = home.acceleratorsNum;
        this.boxNum = home.boxNum;
            Debug.Log("coin_num" + home.coins);
            coinValue = "" + home.coins;
            Debug.Log("moneyNum" + home.cents);
            // Cents are divided by 100 as a float, so 1234 shows 12.34 and 50 shows 0.5.
            moneyValue = "" + (home.cents / 100f);
            Debug.Log("subClockNum" + home.subClockNum);
            // Zero or fewer remaining shows a fixed status text instead of the number.
            if (home.subClockNum <= 0)
            {
                subClockValue = "已打卡";
            }
            else
            {
                subClockValue = "" + home.subClockNum;
            }
            this.coinNumTv.text = coinValue;
            this.moneyNumTv.text = moneyValue;
            this.subClockNumTv.text = subClockValue;


            Debug.Log("cloudNum" + home.cloudNum);
            GameObject.Find("dialog").GetComponent<DialogControl>().CloudSpeedNum = home.cloudNum;//把剩余的加速时间传给弹窗


            // Stops the previous countdown before a new one starts, so cloudSpeedTime is never
            // decremented twice a second.
            if (timeControl != null)
            {
                StopCoroutine(timeControl);
            }
            // Copied into cloudSpeedTime, which the coroutine decrements. Zero or less hides the
            // timer background and starts no countdown.
            this.cloudSpeedTime = home.cloudSecond;
            if (home.cloudSecond > 0)
            {
                this.cloudSpeedTimeTv.text = UnityUtil.getCountdown(cloudSpeedTime);
                this.timeBg.gameObject.SetActive(true);
                timeControl = StartCoroutine(timeConteller());//开始倒数
            }
            else
            {
                this.timeBg.gameObject.SetActive(false);
            }


            if (home.imgUrl != null)
            {
                // Falls back to a RawImage on this object when none was assigned.
                if (null == image)
                {
                    image = this.GetComponent<RawImage>();
                }
                try
                {
                    // Each call that has a URL adds another LoadImageHelper component to this
                    // object.
                    this.gameObject.AddComponent<LoadImageHelper>().LoadImage(image, home.imgUrl);
                }
                catch
                {
                    Debug.Log("LoadImage ERROR");
                }


            }
    }

    public void onCloudSecondResult(int cloudSecondNum)
    {

    }

    /// <summary>
    /// Writes reach a running countdown, because the coroutine reads the field again on every tick.
    /// </summary>
    public int CloudSpeedTime
    {
        get
        {
            return cloudSpeedTime;
        }
        set
        {
            cloudSpeedTime = value;
        }
    }

    IEnumerator timeConteller()
    {
        // With 2, the label reads 2, 1 and 0 one real-time second apart. One second after 0 the
        // background is hidden and the coroutine is stopped.
        while (cloudSpeedTime >= 0)
        {
            yield return new WaitForSecondsRealtime(1);
            if (cloudSpeedTime <= 0)
            {
                this.timeBg.gameObject.SetActive(false);
                StopCoroutine(timeControl);
            }
            else
            {
                cloudSpeedTime--;
            }
            this.cloudSpeedTimeTv.text = UnityUtil.getCountdown(cloudSpeedTime);
        }
    }

    /// <summary>
    /// Shows zero values in the three labels and leaves the cloud timer and counters unchanged.
    /// </summary>
    public void onError(string message)
    {
        this.moneyNumTv.text = "0元";
        this.coinNumTv.text = "0";
        this.subClockNumTv.text = "0";
    }
}
