/// <summary>
/// 阵型服务
/// </summary>
public interface IFormationService
{
    /// <summary>
    /// 正在进行装备的阵型
    /// </summary>
    FormationData FormationDataNow { get; }

    /// <summary>
    /// 装备阵型
    /// </summary>
    void SetFormation(int iValue);

    /// <summary>
    /// 通过阵型Id,获取阵型源数据(基础数据)
    /// </summary>
    /// <param name="_id">阵型ID</param>
    /// <returns></returns>
    FormationData GetFormationData(int id);

    /// <summary>
    /// 获得已有阵型源数据列表
    /// </summary>
    /// <returns></returns>
    FormationData[] GetHasFormationDataList();

    /// <summary>
    /// 正在修炼的阵型导师
    /// </summary>
    FormationTeacherData FormationTeacherNow { get; }

    /// <summary>
    /// 领悟需要的道具
    /// </summary>
    /// <returns></returns>
    ItemData GetNeedItem();

    /// <summary>
    /// 获取阵型信息
    /// </summary>
    Formation GetFormationInfo(int id);

    /// <summary>
    /// 通过阵型Id,获取阵型信息(玩家的数据,带PackID)
    /// </summary>
    /// <param name="_id">阵型ID</param>
    /// <returns></returns>
    Formation GetFormationInfoFromPackId(int iPackID);

    /// <summary>
    /// 获取阵型修炼值
    /// </summary>
    int GetExp { get; }

    /// <summary>
    /// 阵型导师数组
    /// </summary>
    FormationTeacherData GetTeacherDataFromID(int id);

    /// <summary>
    /// 修炼返回处理
    /// </summary>
    void OnAddExpResponse(sbyte error_code,int iAddExp,Formation iStudyFormation,Formation iLevelUpFormation,Item iReturnItem);

    /// <summary>
    /// 装备阵型
    /// </summary>
    void OnEquipFormationResponse(sbyte error_code, int iFormationID);

    /// <summary>
    /// 配置导师
    /// </summary>
    /// <param name="id">导师ID</param>
    /// <param name="exp">导师加成</param>
    void SetupFormationTeacher(int id, int exp);

    /// <summary>
    /// 配置自己拥有的阵型
    /// </summary>
    /// <param name="list"></param>
    void SetupSelfFormationList(Formation[] iList);

    /// <summary>
    /// 配置修炼消耗数量
    /// </summary>
    /// <param name="count"></param>
    void SetupStudyCount(int count);

    /// <summary>
    /// 获得退回的道具
    /// </summary>
    ItemData GetStudyReturnItemData();

    /// <summary>
    /// 获得剩余免费次数
    /// </summary>
    /// <returns></returns>
    int GetFreeStudyAmount();


    /// <summary>
    /// 挑战赋值
    /// </summary>
    void ChallengeGetFormationData(Partner[] partner, int formationData);

    /// <summary>
    /// 玩伴详细信息
    /// </summary>
    void GetPlayerDeitalFormationData(WuYingPartnerData[] partner, FormationData formationData, int[] partnerLineup);
}
