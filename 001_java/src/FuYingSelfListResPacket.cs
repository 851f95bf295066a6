/// <summary>
/// 请求！我的对战列表
/// </summary>
public class FuYingSelfListResPacket : GamePacket
{
    /// <summary>
    /// Parallel arrays: index i across all of them describes one battle.
    /// </summary>
    public int[] fuYingBattleSerialID;        //附魔对战序列号
    public int[] battlePlayerID;              //对手ID
    public string[] battlePlayerName;         //对手玩家名字
    public int[] battlePlayerIcon;            //头像ID
    public byte[] state;                      //记录状态
    /// <summary>
    /// Only meaningful when the matching state entry is 2.
    /// </summary>
    public byte[] iGotReward;                 //0未领奖，1已领 仅当state等于2有效
    public int[] battlePlayerLevel;           //对手玩家等级
}
