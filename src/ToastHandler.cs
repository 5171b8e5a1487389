/*
 * Shows a toast text on an image. After a one-second delay, DOTween fades both to transparent over
 * one second and then destroys the object.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ToastHandler : MonoBehaviour
{
    public Image image;

    public Text text;

    public int moveY;

    //初始化
    public void InitToast(string str, Action callback)
    {
        this.text.text = str;
        int useLeg = str.Length;
        if (useLeg > 10)
        {
            int i = useLeg / 10;
        }
        this.FadeOut(callback);
    }

    ///alpha逐渐递减
    public void FadeOut(Action callback)
    {
        // Only the image tween's completion runs callback, before destroying the object. callback
        // is called directly, so it must not be null.
        Tweener t = this.image.DOFade(0, 1).OnComplete(() =>
        {
            callback();
            Destroy(this.gameObject);
        });
        Tweener t1 = this.text.DOFade(0, 1);
        t.SetDelay(1);
        t1.SetDelay(1);
    }

    public void Move(float speed, int targetPos)
    {
    }
}
