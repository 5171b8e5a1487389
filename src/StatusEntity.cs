/// <summary>
/// 解锁、加速、购买种子等操作的结果
/// </summary>
[System.Serializable]
public class StatusEntity
{
    public int id;
    public int type;
    public int status;
    public int num;
    public int needCoin;
    public int videoNum;
    public int awardNum;
    public int cloudSecond;
}
