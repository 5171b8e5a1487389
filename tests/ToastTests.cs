/*
 * Creates a toast through the scene's ToastManager, then checks its text, a half-faded image after
 * 1.5 seconds, and that the toast is removed by 2.1 seconds.
 */
using UnityEngine;
using Xunit;

public class ToastTests
{
    [Fact]
    public void ToastShowsItsTextThenFadesAndIsGone()
    {
        Scene.Start("{}");
        Scene.Get<ToastManager>("Toast").CreatToast("你好");
        Assert.Equal("你好", Scene.Text("Toast/toastItem(Clone)/text"));
        Engine.Run(1.5f);
        var alpha = Scene.Get<UnityEngine.UI.Image>("Toast/toastItem(Clone)/image").color.a;
        Assert.InRange(alpha, 0.3f, 0.7f);
        Engine.Run(0.6f);
        Assert.Null(GameScene.Find("Toast/toastItem(Clone)"));
    }
}
