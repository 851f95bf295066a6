#region 取得好友「青行灯」狀態

/// <summary>
/// 取得好友「青行灯」格式
/// </summary>
public class LineFriendStruct
{
    /// <summary>
    /// line的ID
    /// </summary>
    public string playerMID;

    /// <summary>
    /// 玩家的名称
    /// </summary>
    public string playerName;

    /// <summary>
    /// 战力
    /// </summary>
    public int fightingForce;

    /// <summary>
    /// 等级
    /// </summary>
    public int lv;
}

#endregion
