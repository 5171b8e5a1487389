/*
 * Checks that GameListenerHelper.ICallBackListener, built around one listener, turns host
 * callbacks passed to Invoke by name into calls on that listener. The test class is both kinds of
 * listener and logs each call in got, so one list shows what arrived and in what order.
 */
using System.Collections.Generic;
using Xunit;

public class BridgeTests : GameListenerHelper.IOrderListener, GameListenerHelper.IDialogListener
{
    readonly List<string> got = new List<string>();

    public void onGetOrderListResult(LandListEntity order) => got.Add("orders " + order.landList.Length);
    public void onOrderReceiveResult(StatusEntity order) => got.Add("received " + order.num);
    public void onGetCheckCloudListResult(GuideEntity bean) => got.Add("cloud " + bean.status);
    public void onError(string message) => got.Add("error " + message);

    [Fact]
    public void HostCallbacksReachTheListenerTheProxyWasMadeWith()
    {
        var orders = new GameListenerHelper.ICallBackListener((GameListenerHelper.IOrderListener)this);
        var dialog = new GameListenerHelper.ICallBackListener((GameListenerHelper.IDialogListener)this);
        // A true flag marks success and the string is JSON, so the two entries in landList must
        // come out as "orders 2".
        orders.Invoke("onOrderListSuccess", new object[] {true, "{\"landList\": [{\"id\": 1}, {\"id\": 2}]}"});
        orders.Invoke("onOrderReceiveSuccess", new object[] {true, "{\"num\": 4}"});
        dialog.Invoke("onGetCheckCloud", new object[] {true, "{\"status\": 1}"});
        Assert.Equal(new[] {"orders 2", "received 4", "cloud 1"}, got);
    }

    [Fact]
    public void FailedCallbackReachesOnErrorWithTheHostsMessage()
    {
        var orders = new GameListenerHelper.ICallBackListener((GameListenerHelper.IOrderListener)this);
        // With a false flag the string is not parsed; it is expected to reach onError unchanged.
        orders.Invoke("onOrderListSuccess", new object[] {false, "网络错误"});
        Assert.Equal(new[] {"error 网络错误"}, got);
    }
}
