using System;
using System.Xml.Serialization;


/// <summary>
/// Demon-boss state record. Field names match the packet data and must not be renamed.
/// </summary>
public class FuMoBossStruct
{
      /** * 0:處理中 1:成功 2:失敗 3:逃跑 */
	 public byte state;
	 /** 大將擁有者 */
	 public string ownerName;
	 /** BOSS階等 */
	 public int bossLV;
	 /** 逃跑時間 */
	 public long fleeTime;
	 /** 造成傷害 */
	 public int harm; 
	 /** 消耗體力值 */
	 public int energyCost;
	 /** BOSS序號 */
	 public int bossSerialID; 
	 /** BOSSID */
	 public int bossID;
	 /** 血量 */
	 public int hp;
	 /** 場景上限 */
	 public int peoples;
	 /** 大將擁有者PlayerID */
	 public int ownerID;
     /// <summary>
     /// 1最終覺醒
     /// </summary>
     public byte isAwake;   

    /// <summary>
    /// Parameterless constructor, presumably for packet deserialisation.
    /// </summary>
    public FuMoBossStruct()
    {
    }
}

/// <summary>
/// One row of the boss-fight ranking list.
/// </summary>
public class FuMoRankingStruct
{
    /// <summary>
    /// 排名
    /// </summary>
    public int ranking;
    /// <summary>
    /// 玩家名稱
    /// </summary>
    public string name;
    /// <summary>
    /// 玩家vip等级
    /// </summary>
    public byte vip;
    /// <summary>
    /// 伏魔代币
    /// </summary>
    public int reputation;
    /// <summary>
    /// 武将id
    /// </summary>
    public int partnerID;
    /// <summary>
    /// 玩家ID
    /// </summary>
    public int playerID;

    public FuMoRankingStruct()
    {
    }
}

/// <summary>
/// One supporter row with the damage dealt.
/// </summary>
public class FuMoSupportStruct : System.Object
{
    /// <summary>
    /// 玩家名稱
    /// </summary>
    public string name;
    /// <summary>
    /// 傷害
    /// </summary>
    public int harm;
    /// <summary>
    /// 玩家ID
    /// </summary>
    public int playerID;
    public int playerIcon;

    public FuMoSupportStruct()
    {
    }
}
