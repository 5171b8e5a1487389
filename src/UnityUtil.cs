public class UnityUtil
{
    /// <summary>
    /// 倒计时文字 时:分:秒，例如 330 秒为 "00:05:30"
    /// </summary>
    public static string getCountdown(int second)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second % 3600 / 60, second % 60);
    }
}
