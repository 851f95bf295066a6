/// <summary>
/// One player of the WuYing (arena) ranking, opponent and revenge lists, as the list replies
/// bring them; WuYingService builds the player's own entry from the player data.
/// </summary>
public class RankingStruct
{
    public int playerRanking;
    public int playerID;
    public string name;
    public int playerIconID;
    public byte vipLevel;

    /// <summary>
    /// The ranking tier (its icon) of this entry's rank: looked up on each read, since the rank of
    /// the reused self entry changes.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public WuYingRankingData WuYingRankingData
    {
        get
        {
            IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
            return dataCenter.wuYingService.GetWuYingRankingData(this.playerRanking);
        }
    }
}
