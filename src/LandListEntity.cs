/// <summary>
/// 菜地列表、仓库列表和红包任务列表
/// </summary>
[System.Serializable]
public class LandListEntity
{
    public LandEntity[] landList;
    public LandEntity[] redPackList;
}
