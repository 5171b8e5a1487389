using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 仓库物品：果实、种子或加速剂图标和数量
/// </summary>
public class WareItem : MonoBehaviour
{
    public RipeFruit fruitImg;
    public seed seedImg;
    public GameObject jsjImg;
    public Text wareNumTv;

    public void setFruitType(int id)
    {
        showIcon(fruitImg.gameObject);
        fruitImg.setFruitType(id);
    }

    public void setSeedType(int id)
    {
        showIcon(seedImg.gameObject);
        seedImg.setSeedType(id);
    }

    public void setJsjType(int id)
    {
        showIcon(jsjImg);
    }

    public void setWareNum(int num)
    {
        wareNumTv.text = "" + num;
    }

    private void showIcon(GameObject icon)
    {
        fruitImg.gameObject.SetActive(icon == fruitImg.gameObject);
        seedImg.gameObject.SetActive(icon == seedImg.gameObject);
        jsjImg.SetActive(icon == jsjImg);
    }
}
