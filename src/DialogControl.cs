using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏弹窗
/// </summary>
public class DialogControl : MonoBehaviour
{
    public GameObject cloudSpeedDialog;
    public Text cloudSpeedNumTv;
    public GameObject useSpeedWaterDialog;
    public GameObject seedNotEnoughDialog;
    public Text seedCoinTv;
    public GameObject getJiasuDialog;
    public Text jiasuAwardTv;
    public GameObject coinNotEnoughDialog;
    public GameObject getBoxDialog;
    public GameObject jieSuoDiKuaiDialog;
    public seed jieSuoSeed;

    private int cloudSpeedNum;
    private int seedVideoNum;
    private int jiasujiNum;

    ///剩余云朵加速次数
    public int CloudSpeedNum
    {
        get { return cloudSpeedNum; }
        set
        {
            cloudSpeedNum = value;
            cloudSpeedNumTv.text = value + "次";
        }
    }

    ///剩余免费领取种子次数
    public int SeedVideoNum
    {
        get { return seedVideoNum; }
    }

    ///剩余免费领取加速剂次数
    public int getJiasujiNum
    {
        get { return jiasujiNum; }
    }

    public void closeCloudSpeedDialog()
    {
        cloudSpeedDialog.SetActive(false);
    }

    public void closeUseSpeedWater()
    {
        useSpeedWaterDialog.SetActive(false);
    }

    public void showSeedNotEnough(int id, int needCoin, int videoNum)
    {
        seedVideoNum = videoNum;
        seedCoinTv.text = "" + needCoin;
        seedNotEnoughDialog.SetActive(true);
    }

    public void closeSeedNotEnough()
    {
        seedNotEnoughDialog.SetActive(false);
    }

    public void showGetJiasu(int awardNum, int num)
    {
        jiasujiNum = num;
        jiasuAwardTv.text = "" + awardNum;
        getJiasuDialog.SetActive(true);
    }

    public void closeGetJiasu()
    {
        getJiasuDialog.SetActive(false);
    }

    public void showCoinNotEnough()
    {
        coinNotEnoughDialog.SetActive(true);
    }

    public void showGetBox()
    {
        getBoxDialog.SetActive(true);
    }

    public void closeGetBox()
    {
        getBoxDialog.SetActive(false);
    }

    ///解锁地块弹窗，显示种下的菜
    public void showJieSuoDiKuai(int id)
    {
        jieSuoDiKuaiDialog.SetActive(true);
        jieSuoSeed.setSeedType(id);
    }
}
