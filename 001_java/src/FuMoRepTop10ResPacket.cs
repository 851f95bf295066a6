/*
 * Holds the FuMo reputation top-ten ranking as four arrays of player ID, reputation, name and
 * icon, read at the same index. GetFuMoRepTop10RankingArray groups them into one
 * FuMoRepTop10RankingStruct per entry. It keeps the result in a private cache marked DontNeedWrite
 * and copies the array values into it again on each call.
 */
using TelnoRa.Framework;

/// <summary>
/// 请求附魔声望排行返回
/// </summary>
public class FuMoRepTop10ResPacket : GamePacket
{
    public int[] playerID;            //玩家ID
    public int[] repCount;            //声望数量
    public string[] name;             //玩家姓名
    public string[] icon;             //玩家头像

    //Begin 手动生成

    // 排行榜 - 缓存
    [NetIOStatus(NetIOStatus.eIOStatus.DontNeedWrite)]
    private FuMoRepTop10RankingStruct[] FuMoRepTop10RankingArray;

    /// <summary>
    /// The cache is sized from playerID.Length on the first call only, so repCount, name and icon
    /// must be at least that long.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.DontNeedWrite)]
    public FuMoRepTop10RankingStruct[] GetFuMoRepTop10RankingArray()
    {
        if(FuMoRepTop10RankingArray == null)
        {
            FuMoRepTop10RankingArray = new FuMoRepTop10RankingStruct[playerID.Length];
        }

        // Existing structs are reused and overwritten, so every caller shares the same objects,
        // which hold the latest values.
        for (int _Index = 0; _Index < playerID.Length; _Index++)
        {
            if(FuMoRepTop10RankingArray[_Index] == null)
            {
                FuMoRepTop10RankingArray[_Index] = new FuMoRepTop10RankingStruct();
            }

            FuMoRepTop10RankingArray[_Index].playerID = playerID[_Index];
            FuMoRepTop10RankingArray[_Index].repCount = repCount[_Index];
            FuMoRepTop10RankingArray[_Index].name = name[_Index];
            FuMoRepTop10RankingArray[_Index].icon = icon[_Index];
        }

        // The same array instance is returned on every call.
        return FuMoRepTop10RankingArray;
    }

    //End 手动生成

}

public class FuMoRepTop10RankingStruct
{
    public int playerID;            //玩家ID
    public int repCount;            //声望数量
    public string name;             //玩家姓名
    public string icon;             //玩家头像
}
