/*
 * Every frame, and on enable, shows TitleControl's bottom red-pack count with the 次 suffix,
 * looking up TitleView by name each time.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedPackNum : MonoBehaviour
{
    public Text textNumTv;
    private void OnEnable()
    {
        textNumTv.text = GameObject.Find("TitleView").GetComponent<TitleControl>().getBottomRedPackNum + "次";
    }

    private void Update()
    {
        textNumTv.text = GameObject.Find("TitleView").GetComponent<TitleControl>().getBottomRedPackNum + "次";
    }
}
