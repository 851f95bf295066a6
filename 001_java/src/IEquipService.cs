using UnityEngine;

/// <summary>
/// 强化服务
/// </summary>
public interface IEnchService
{
    /// <summary>
    /// 获取强化消耗的金币
    /// </summary>
    int GetEnchCost(sbyte iRank, int iEquipLevel, sbyte iQuality);
    /// <summary>
    /// 剩余幸运进化次数
    /// </summary>
    int evolvChanceForFree { get; }

    /// <summary>
    /// 剩余幸运进化次数
    /// </summary>
    int freeEvolvChanceUsed { get; set; }

    /// <summary>
    /// 刷新强化仙玉的消耗
    /// </summary>
    /// <param name="iPart"></param>
    /// <param name="iRank"></param>
    /// <param name="iNextLevel"></param>
    /// <returns></returns>
    int RefreshPersentEcoin(sbyte iPart, sbyte iRank, int iNextLevel);
    /// <summary>
    /// 今日已经刷新的次数
    /// </summary>
    int RefreshAmountToday { get; set; }

}

/// <summary>
/// 道具服务
/// </summary>
public interface IEquipService
{
    /// <summary>
    /// 玩家拥有的道具
    /// </summary>
    Equip[] equips { get; set; }

    /// <summary>
    /// (获取道具)
    /// </summary>
    /// <param name="iFlags">过滤方式</param>
    /// <param name="iPartner">传用于过滤的伙伴</param>
    /// <returns></returns>
    Equip[] GetEquips(eDataTypeFlags iFlags, Partner iPartner = null);

    /// <summary>
    /// (获取伙伴道具)
    /// </summary>
    /// <param name="iFlags">过滤方式</param>
    /// <param name="iPartner">伙伴ID</param>
    /// <returns></returns>
    Equip[] GetPartnerEquips(int iPack);

    /// <summary>
    /// 获取玩家的道具
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    Equip GetEquip(int iPackID);

    /// <summary>
    /// 获取道具基础信息
    /// </summary>
    /// <param name="iEquipID"></param>
    /// <returns></returns>
    EquipBaseData GetEquipSourceData(int iEquipID);

    /// <summary>
    /// 增加道具
    /// </summary>
    /// <param name="iNewEquip"></param>
    void AddEquips(Equip[] equips);

    /// <summary>
    /// 删除道具
    /// </summary>
    bool RemoveEquip(int iPackID);

    /// <summary>
    /// 通过品质获取道具列表
    /// </summary>
    /// <param name="iQualityTypeID">品质类型ID</param>
    /// <returns>品质类型的道具列表</returns>
    Equip[] GetPackIdsWithQuality(eEquipQuality iQualityTypeID, Equip[] iDatas = null);

    /// <summary>
    /// 道具排序方法
    /// </summary>
    /// <param name="iSource">数据源</param>
    /// <param name="iSortFlag">类型</param>
    /// <param name="Desc">是否大到小</param>
    /// <returns></returns>
    Equip[] SortEquip(Equip[] iSource, eEquipSort iSortFlag, bool Desc);
}
