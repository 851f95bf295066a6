/// <summary>
/// 请求附英战报--FuYingReplayRes
/// </summary>
public class FuYingReplayResPacket : GamePacket
{
    /// <summary>
    /// Check this before reading the team fields.
    /// </summary>
    public byte errorCode;                        //错误码
    public int battleNumber;                      //战斗情况码
    //左边
    public string leftTeamTargetPlayerName;       //玩家名字
    public int leftTeamPhotoID;                   //头像ID
    /// <summary>
    /// The left side's team. The matching name, photo, formation and player ID fields describe the
    /// same side.
    /// </summary>
    public Partner[] leftTeamPartnersData;        //战斗小队数据
    public int leftTeamFormationID;               //小队布阵ID
    //右边
    public string rightTeamTargetPlayerName;      //玩家名字
    public int rightTeamPhotoID;                  //头像ID
    /// <summary>
    /// The right-side fields mirror the left-side ones in the same layout.
    /// </summary>
    public Partner[] rightTeamPartnersData;       //战斗小队数据
    public int rightTeamFormationID;              //小队布阵ID
    public int leftTeamPlayerID;                  //左边玩家ID
    public int rightTeamPlayerID;                 //右边

    public enum eErrorCode
    {
        SUCCESS = 0,
    }
}
