/// <summary>
/// 请求！战斗下注列表--FuYingWagerList
/// </summary>
public class FuYingWagerListResPacket : GamePacket
{
    /// <summary>
    /// Compared against eErrorCode, which declares only NO_BATTLE (-1) and no success member.
    /// </summary>
    public sbyte errorCode;                  //错误码
    public int[] fuYingBattleSerialID;    //附魔对战序列号
    public sbyte[] isWager;               //是否下注
    public sbyte[] isLeftTeamWin;         //左边队伍是否胜利
    public int[] battlePlayerID;             //对手ID
    public string[] battlePlayerName;        //对手玩家名字
    /// <summary>
    /// Given in ten-thousandths, so 2500 means a 25% rate.
    /// </summary>
    public int[] supportingRate;             //支持返回万分比
    public int[] battlePlayerIcon;           //头像ID
    public int[] battlePlayerLevel;          //对手玩家等级

    public int[] wagerSerialID;               //下注序列号，取消下注用！
    public int[] battleFyRgID;                //对战小队报名序号（当所下注是方向时，id指向的是正确的对战小队的序号）

    public enum eErrorCode
    {
        NO_BATTLE = -1,
    }
}
