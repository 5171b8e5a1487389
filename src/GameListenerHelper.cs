/*
 * Carries replies from Android code back into C#. ICallBackListener is an AndroidJavaProxy for the
 * Java interface named in basePack, and the Java side calls its private methods by name with a
 * success flag and a string. On success, each method parses the string as JSON into an entity and
 * hands it to one of the listener interfaces below. On failure, it passes the raw string to that
 * listener's onError. Most methods then set GameClickControl's gameClick back to true so buttons
 * respond again.
 */
using LitJson;
using UnityEngine;

public class GameListenerHelper
{

    /// <summary>
    /// android回调到unity代码的包名
    /// </summary>
    private static string basePack =
        "com.ym.game.IUnitySendMessageCallback";

    ///<summary>
    ///unity调用android代码回调接口类
    ///包含了各种回调情况
    ///</summary>
    public class ICallBackListener : AndroidJavaProxy
    {
        /// <summary>
        /// Each constructor fills exactly one of these six fields and leaves the rest null. A proxy
        /// therefore only serves callbacks for the listener kind it was built with; a reply meant
        /// for another kind would dereference a null field.
        /// </summary>
        private readonly IHomeListener titleListener;
        private readonly IFarmListener farmListener;
        private readonly IHomeWareListener wareListener;
        private readonly IOrderListener orderListener;
        private readonly IRedPackListener redpackListener;
        private readonly IDialogListener dialogListener;
        
        public ICallBackListener(IHomeListener listener) : base(basePack)
        {
            this.titleListener = listener;
        }
        public ICallBackListener(IFarmListener listener) : base(basePack)
        {
            this.farmListener = listener;
        }
        public ICallBackListener(IHomeWareListener listener) : base(basePack)
        {
            this.wareListener = listener;
        }
        public ICallBackListener(IOrderListener listener) : base(basePack)
        {
            this.orderListener = listener;
        }
        public ICallBackListener(IRedPackListener listener) : base(basePack)
        {
            this.redpackListener = listener;
        }
        public ICallBackListener(IDialogListener listener) : base(basePack)
        {
            this.dialogListener = listener;
        }

        //获取首页数据接口
        private void onHomeSuccess(bool isSuccess, string result)
        {
            // Parsed with Unity's JsonUtility into HomeInfoEntity; renaming this method or
            // changing its (bool, string) parameters breaks the name-based call from Java.
            if (isSuccess)
            {
                var homeInfo = JsonUtility.FromJson<HomeInfoEntity>(result);
                titleListener.onHomeResult(homeInfo);
            }
            else
            {
                titleListener.onError(result);
            }

            // Runs after either branch, so click handlers that check GameClickControl work again
            // even after a failed request.
            GameClickControl.GetGameClick().gameClick = true;
        }

        //获取新手引导信息
        private void onGetGuideSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var guide = JsonUtility.FromJson<GuideEntity>(result);
                // Delivers the guide state to the farm listener, which stores it in PlayerPrefs.
                farmListener.onGuideSuccess(guide);
            }
            else
            {
                farmListener.onError(result);
            }

            GameClickControl.GetGameClick().gameClick = true;
        }

        private void onCloudSpeedSuccess(bool isSuccess, string result)
        {
            Debug.Log("onCloudSpeedSuccess1" + isSuccess + "result" + result);
            if (isSuccess)
            {
                Debug.Log("onCloudSpeedSuccess2");
                // Parsed with JsonUtility, unlike most replies here, which use LitJson's
                // JsonMapper.
                var speed = JsonUtility.FromJson<StatusEntity>(result);
                Debug.Log("onCloudSpeedSuccess3");
                farmListener.onSpeedUpSuccess(speed);
            }
            else
            {
                Debug.Log("onCloudSpeedSuccess5");
                farmListener.onError(result);
            }

            GameClickControl.GetGameClick().gameClick = true;
        }

        //获取菜地列表
        private void onFarmLandListSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                // LitJson maps the reply into LandListEntity, and only its landList array is
                // forwarded.
                var json = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
                farmListener.onInitFarmResult(json.landList);
            }
            else
            {
                farmListener.onError(result);
            }

            GameClickControl.GetGameClick().gameClick = true;
        }

        //菜地解锁
        private void onLandUnLockSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                // StatusEntity carries the status, type, id and price fields that the unlock
                // handler branches on.
                var status = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
                farmListener.onUnLockLandSuccess(status);
            }
            else
            {
                farmListener.onError(result);
            }

            GameClickControl.GetGameClick().gameClick = true;
        }

        //加速成功
        private void onUseAcceleratorsSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var status = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
                farmListener.onUseAcceleratorSuccess(status);
            }
            else
            {
                farmListener.onError(result);
            }

            GameClickControl.GetGameClick().gameClick = true;
        }

        //购买种子
        private void onBuySeedSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var status = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
                farmListener.onBuySeedResult(status);
            }
            else
            {
                farmListener.onError(result);
            }

            GameClickControl.GetGameClick().gameClick = true;
        }
        //获取仓库信息
        private void onHomeWareListSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                // Reuses LandListEntity for the warehouse; this reply leaves gameClick unchanged.
                var json = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
                wareListener.onHomeWareListResult(json.landList);
            }
            else
            {
                wareListener.onError(result);
            }
        }
        //获取订单列表
        private void onOrderListSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var json = JsonMapper.ToObject<LandListEntity>(new JsonReader(result));
                // Passes the whole entity rather than one of its arrays.
                orderListener.onGetOrderListResult(json);
            }
            else
            {
                orderListener.onError(result);
            }

            GameClickControl.GetGameClick().gameClick = true;
        }

        //订单领取
        private void onOrderReceiveSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var status = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
                orderListener.onOrderReceiveResult(status);
            }
            else
            {
                orderListener.onError(result);
            }
            GameClickControl.GetGameClick().gameClick = true;
        }

        //种子视频获取

        private void onIncrVideoSeedSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var status = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
                farmListener.onVideoSeedResult(status);
            }
            else
            {
                farmListener.onError(result);
            }

            GameClickControl.GetGameClick().gameClick = true;
        }

        //加速剂视频领取
        private void onIncrVideoAcceleratorsSuccess(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                var status = JsonMapper.ToObject<StatusEntity>(new JsonReader(result));
                farmListener.onVideoAcceleratorsResult(status);
            }
            else
            {
                farmListener.onError(result);
            }

            GameClickControl.GetGameClick().gameClick = true;
        }
        //获取红包任务列表
        private void onRedPackListSuccess(bool isSuccess,string result)
        {
            Debug.Log("onRedPackListSuccess1" + isSuccess + "result" + result);
            if (isSuccess)
            {
                Debug.Log("onRedPackListSuccess2");
                JsonReader jsonReader = new JsonReader(result);
                Debug.Log("onRedPackListSuccess3");
                // Forwards the redPackList array of the same entity type; gameClick is not touched
                // on either branch.
                LandListEntity red = JsonMapper.ToObject<LandListEntity>(jsonReader);
                Debug.Log("onRedPackListSuccess4");
                redpackListener.onRedPackListResult(red.redPackList);
                Debug.Log("onRedPackListSuccess5");
            }
            else
            {
                redpackListener.onError(result);
            }
        }
        //每日云朵是否看过广告
        private void onGetCheckCloud(bool isSuccess, string result)
        {
            if (isSuccess)
            {
                // The daily cloud check reuses GuideEntity as its shape; gameClick is not touched
                // here.
                var checkCloud = JsonUtility.FromJson<GuideEntity>(result);
                dialogListener.onGetCheckCloudListResult(checkCloud);
            }
            else
            {
                dialogListener.onError(result);
            }
        }
    }
    //对话框事件回调
    public interface IDialogListener
    {
        void onGetCheckCloudListResult(GuideEntity bean);
        void onError(string message);
    }
    //首页顶部接口数据
    public interface IHomeListener
    {
        void onHomeResult(HomeInfoEntity home);

        void onError(string message);
    }
    //农场事件回调
    public interface IFarmListener
    {
        /// <summary>
        /// The result methods each receive one kind of farm reply from ICallBackListener, and
        /// onError receives the raw failure string.
        /// </summary>
        void onInitFarmResult(LandEntity[] landList);

        void onSpeedUpSuccess(StatusEntity status);

        void onUnLockLandSuccess(StatusEntity status);

        void onUseAcceleratorSuccess(StatusEntity status);

        void onBuySeedResult(StatusEntity status);

        void onVideoSeedResult(StatusEntity status);

        void onVideoAcceleratorsResult(StatusEntity status);
        void onError(string message);
        void onGuideSuccess(GuideEntity guide);
    }
    //仓库事件回调
    public interface IHomeWareListener
    {
        void onHomeWareListResult(LandEntity[] landList);

        void onError(string message);
    }
    //红包订单事件回调
    public interface IOrderListener
    {
        void onGetOrderListResult(LandListEntity order);

        void onOrderReceiveResult(StatusEntity order);

        void onError(string message);
    }
    //红包任务回调事件
    public interface IRedPackListener
    {
        void onRedPackListResult(LandEntity[] order);
        void onError(string message);
    }
}
