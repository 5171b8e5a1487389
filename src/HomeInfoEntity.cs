/// <summary>
/// 首页顶部数据
/// </summary>
[System.Serializable]
public class HomeInfoEntity
{
    public int coins;
    public int cents;
    public int subClockNum;
    public int acceleratorsNum;
    public int boxNum;
    public int plantBoxNum;
    public int cloudNum;
    public int cloudSecond;
    public string imgUrl;
}
