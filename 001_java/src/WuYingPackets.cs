using UnityEngine;
using System.Xml.Serialization;


/// <summary>
/// 挑戰(5.13) 挑戰請求(點也進入挑戰下一人按鈕 或是進入挑戰遊戲)	(編號4423)
/// </summary>
public class WuYingPvPDataPacket : GamePacket
{
    /// <summary>
    /// 此次處於第幾戰
    /// </summary>
    public int battleNumber;

    /// <summary>
    /// 0:戰鬥輸了
    /// 1:戰鬥贏了
    /// 其他:不處理
    /// </summary>
    public byte winLose;

    /// <summary>
    /// 挑戰對象的名字
    /// </summary>
    public string targetPlayerName;

    /// <summary>
    /// 戰鬥中成為敗方者的全部武將資訊
    /// </summary>
    public Partner[] partners_data;

    /// <summary>
    /// 取得戰利品
    /// </summary>
    public Item[] items_data;

    /// <summary>
    /// 陣容編號
    /// </summary>
    public int formationID;

    /// <summary>
    /// 挑戰失敗時 的原本排名
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public int selfOldRanking = -1;
}

/// <summary>
/// [武影亂舞][挑戰請求] [client -> 伺服器]
/// </summary>
public class WuYingChallengePacket : GamePacket
{
    /// <summary>
    /// 挑戰對象的排名
    /// </summary>
    public int targetRanking;

    /// <summary>
    /// 是否使用錢幣
    /// </summary>
    public byte useCoin;
}

/// <summary>
/// [武影亂舞][挑戰者名稱] [伺服器->client] (回應4424)
/// </summary>
public class WuYingChallengeResPacket : GamePacket
{
    /// <summary>
    /// 代表錯誤代碼
    /// 0.成功挑戰
    /// 1.付款不足餘額
    /// 2.需求錢幣為負數
    /// 3.付款有失違
    /// </summary>
    public byte errorCode;
}
/// <summary>
/// 武影亂舞 排行榜列表 [client -> 伺服器] (請求 4425)
/// </summary>
public class WuYingRankingListPacket : GamePacket
{
}


/// <summary>
/// [武影亂舞][玩家詳細資料] [client -> 伺服器]
/// </summary>
public class WuYingPlayerDeitalPacket : GamePacket
{
	public int playerID;
}

public class WuYingPlayerDeitalResPacket : GamePacket
{
	public int highestRanking;
	public int lastingDays;
	public int winTimes;
	public int loseTimes;
	public int highestSerialWins;
	public WuYingPartnerData[] wuYingPartnerData;
	public int[] partnerLineup;
	public int playerRanking;
	public int playerID;
	public int playerLevel;
	public string name;
	public byte vipLevel;
	public byte playerActiveScore;
	public int formationID;
	[NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
	public RankingStruct rankingStruck;
    /// <summary>
    /// Not cached. Each read asks the player service.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public int playerIcon
    {
        get
        {
            IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
            return dataCenter.playerService.GetPlayerIcon(this.playerID);
        }
    }
}

public class WuYingPartnerData
{
	public int partnerID;
	
	public int partnerLevel;
	public Equip[] equips_data;
	public SoulCard[] soulCard_data; // 武魂卡
    /// <summary>
    /// 武将技能ID
    /// </summary>
    public PartnerSkill[] partnerSkill;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    private PartnerData mDetail;

    [NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
    public PartnerData detail
    {
        get
        {
            // The reference row is fetched again when the partner id changes.
            if (this.mDetail == null || this.mDetail.partnerID != this.partnerID)
            {
                IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                this.mDetail = dataCenter.GetPartnerData(this.partnerID);
            }
            return this.mDetail;
        }        
    }

	/// <summary>
	/// Filled on the client, not sent in the packet.
	/// </summary>
	[NetIOStatus(NetIOStatus.eIOStatus.CLIENT)]
	public FormationSkillData[] formationSkillData;

	/// <summary>
	/// The fighting power of this partner, as the Partner it converts to reckons it.
	/// </summary>
	public int GetPower()
	{
		return ((Partner)this).GetPower();
	}

}
