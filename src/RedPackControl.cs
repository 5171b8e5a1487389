/*
 * Shows a ready red-pack count or a countdown, and opens a red-pack list, using data fetched
 * through the Android activity. Both fetch methods call onGetRedPackList with a callback that
 * wraps this component. onRedPackListResult stores the list, derives the ready count and the
 * shortest countdown, opens the list when clickType is 2, and sets isUpdate. Update then applies
 * the count and timer. When a countdown ends, the coroutine fetches the list again, so the cycle
 * repeats while no entry is ready.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RedPackControl : MonoBehaviour, GameListenerHelper.IRedPackListener
{
    public GameObject redpackListObj;
    public GameObject redpackNumImg;//用来放F图片的节点
    public Text redPackNumTv;//F数Text
    public Text redPackTimeTv;//时间Text
    /// <summary>
    /// Latest list from onRedPackListResult, exposed through getRedPackItem; it is null until the
    /// first result arrives.
    /// </summary>
    private LandEntity[] redPack;//获取红包数据
    private AndroidJavaObject mainActivity;
    /// <summary>
    /// Set by the result handler and cleared by Update, so the badge and timer change on the frame
    /// after a result.
    /// </summary>
    private bool isUpdate = false;
    /// <summary>
    /// Smallest countDownSecond in the last list. Each result starts it at 100000, and it stays
    /// there when the list is empty.
    /// </summary>
    private int minTime = 0;
    private int redPackNum = 0;
    /// <summary>
    /// 1 means refresh only and 2 means also open the list; the handler reads it when the result
    /// arrives.
    /// </summary>
    private int clickType = 1;
    private int redPackTime;
    Coroutine redPackTimeControl;
    public LandEntity[] getRedPackItem
    {
        get { return redPack; }
    }

    void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Start is called before the first frame update
    void Start()
    {
        redPackListDataUpdate();
    }

    // Update is called once per frame
    void Update()
    {
        if (isUpdate)
        {
            isUpdate = false;
            // Ready entries take priority, so the timer is cleared and the count is shown. With
            // none ready, the badge is hidden and the shortest countdown starts.
            if (redPackNum > 0)//说明现在有图片，显示图片，不要倒计时
            {
                setRedPackTime(0);
                redpackNumImg.SetActive(true);
                redPackNumTv.text = redPackNum.ToString();
            }
            else
            {
                redPackNumTv.text = redPackNum.ToString();
                redpackNumImg.SetActive(false);
                setRedPackTime(minTime);
            }
        }
    }


    /// <summary>
    /// 点击红包列表，显示或者取消显示红包列表
    /// </summary>
    public void onClickRedPack()
    {
        if (this.redpackListObj.activeSelf)//如果是打开，点击关闭
        {
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("click_redpack_dissmiss", "点击红包列表消失");
            this.redpackListObj.SetActive(false);
        }
        else
        {
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("click_redpack_show", "点击红包列表展示");
            // The list is not shown here: the request sets clickType 2, and onRedPackListResult
            // opens the list once the data arrives.
            redPackListData();
        }

    }

    /// <summary>
    /// 领取红包奖励
    /// </summary>
    public void onClickRedPackReceive(int redPackId, string redPackMoneyNum)
    {
        // The event key includes the id, so id 3 gives click_redpack_item_3. The list is then
        // closed and the id and amount go to the activity.
        GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("click_redpack_item_" + redPackId, "红包点击" + redPackId);
        try
        {
            if (this.redpackListObj.activeSelf)
            {
                this.redpackListObj.SetActive(false);
            }

            mainActivity.Call("onRedPackReceive", redPackId, redPackMoneyNum);
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickRedPack ERROR" + ex.Message);
        }
    }

    /// <summary>
    /// 仅仅更新红包数据
    /// </summary>
    public void redPackListDataUpdate()
    {
        clickType = 1;
        try
        {
            mainActivity.Call("onGetRedPackList", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickRedPack ERROR" + ex.Message);
        }
    }

    private void redPackListData()
    {
        clickType = 2;
        try
        {
            mainActivity.Call("onGetRedPackList", new GameListenerHelper.ICallBackListener(this));
        }
        catch (System.Exception ex)
        {
            Debug.Log("onClickRedPack ERROR" + ex.Message);
        }
    }

    public void onRedPackListResult(LandEntity[] redPackList)
    {
        Debug.Log("onRedPackListSuccess6");
        redPack = redPackList;
        Debug.Log("onRedPackListSuccess7");
        // Example: countdowns 120 and 45 give minTime 45 and redPackNum 0, so a 45 s timer runs.
        // Countdowns 30, 0 and -5 give minTime -5 and redPackNum 2, so the badge shows 2 and no
        // timer runs.
        minTime = 100000;
        Debug.Log("onRedPackListSuccess8");
        redPackNum = 0;
        Debug.Log("onRedPackListSuccess9");
        for (int i = 0; i < redPack.Length; i++)
        {
            if (redPack[i].countDownSecond < minTime)
            {
                minTime = redPack[i].countDownSecond;
            }

            if (redPack[i].countDownSecond <= 0)
            {
                redPackNum = redPackNum + 1;
            }
        }
        Debug.Log("onRedPackListSuccess10");
        if (clickType == 2)
        {
            Debug.Log("onRedPackListSuccess11");
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("show_redpack_list", "红包列表展示");
            Debug.Log("onRedPackListSuccess12");
            this.redpackListObj.SetActive(true);
        }
        Debug.Log("onRedPackListSuccess13");
        isUpdate = true;
    }


    public void onError(string message)
    {
    }

    private void setRedPackTime(int second)
    {
        // Any running countdown is stopped first so that two coroutines never write the same
        // label. Zero or less only clears the text.
        if (redPackTimeControl != null)
        {
            StopCoroutine(redPackTimeControl);
        }
        if (second <= 0)
        {
            redPackTimeTv.text = "";
            return;
        }
        redPackTimeTv.text = UnityUtil.getCountdown(second);
        redPackTimeControl = StartCoroutine(redPackCountDown(second));
    }

    /// <summary>
    /// With 3, the text reads 3, 2, 1 and 0 one real-time second apart, unaffected by
    /// Time.timeScale. One second after 0 it clears the text and fetches the list again.
    /// </summary>
    IEnumerator redPackCountDown(int second)
    {
        this.redPackTime = second;
        while (redPackTime >= 0)
        {
            yield return new WaitForSecondsRealtime(1);
            if (redPackTime <= 0)
            {
                redPackTimeTv.text = "";
                StopCoroutine(redPackTimeControl);
                if (redPackTimeControl != null)
                {
                    redPackTimeControl = null;
                }
                redPackListDataUpdate();
            }
            else
            {
                redPackTime--;
                redPackTimeTv.text = UnityUtil.getCountdown(redPackTime);
            }
        }
    }
}
