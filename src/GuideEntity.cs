/// <summary>
/// 新手引导状态
/// </summary>
[System.Serializable]
public class GuideEntity
{
    public int status;
}
