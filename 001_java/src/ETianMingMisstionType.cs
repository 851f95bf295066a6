//天命任務列表
public enum eTianMingMisstionType
{
    /// <summary>
    /// Max is 6, one past TeachingMission, and can serve as a count of mission kinds.
    /// </summary>
    MainMission = 0,        //主線任務
    SubMission = 1,         //支線任務
    ActivityMission = 2,    //活動任務
    EliteMission = 3,       //精英任務
    EverydayMission = 4,    //每日任務
    TeachingMission = 5,    //新手教學
    Max,                    //終結標記
}
