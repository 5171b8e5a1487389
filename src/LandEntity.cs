/// <summary>
/// 菜地、仓库物品和红包任务的数据
/// </summary>
[System.Serializable]
public class LandEntity
{
    public int id;
    public int status;
    public int ownNum;
    public int cloudSecond;
    public int countDownSecond;
}
