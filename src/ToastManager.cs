using UnityEngine;

/// <summary>
/// 在自身下面创建提示
/// </summary>
public class ToastManager : MonoBehaviour
{
    public GameObject toastItem;

    public void CreatToast(string str)
    {
        var toast = Instantiate(toastItem, transform);
        toast.GetComponent<ToastHandler>().InitToast(str, () => { });
    }
}
