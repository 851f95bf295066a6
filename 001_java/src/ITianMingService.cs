/*
 * Declares the story mode service: enabled stories and per-mode story data, and lookups that lead
 * from story to chapters to sections. It also covers chapter and section progress packets, the
 * last selection made, request and response packets for story battles, and activity chapter and
 * book state. AddTianMingChapterProgress and AddTianMingSectionProgress pair with the Get method
 * that takes the same story or chapter ID.
 */
using UnityEngine;

public interface ITianMingService
{
    StoryDataStruct[] enabledStoryIDs { get; set; }
    StoryData activityStoryData { get; }
    StoryData eliteStoryData { get; }
    StoryData everydayStoryData { get; }
    StoryData teachingStoryData { get; }
    TianMingModeData[] allTianMingModeData { get; }
    TianMingModeData[] GetTianMingModeData();
    int challengeSectionID { get; set; }
    int[] GetEnemyIDs(int iGroupID);
    /// <summary>
    /// Stories lead to chapters and chapters to sections, each step through its own int ID.
    /// </summary>
    StoryData GetStoryData(int iStoryID);
    SectionData GetSectionData(int iSection);
    void AddTianMingChapterProgress(int iStroyID, GetChapterProgressByStoryIDResPacket iProgress);
    void AddTianMingSectionProgress(int iChapterID, GetSectionProgressByChapterIDResPacket iProgress);
    GetChapterProgressByStoryIDResPacket GetChapterProgressByStoryID(int iStroyID);
    GetSectionProgressByChapterIDResPacket GetSectionProgressByChapterID(int iChapterID);
    ChapterData[] GetChapterDataWithStoryID(int iStroyID);
    SectionData[] GetSectionDataWithChapterID(int iChapterID);

    /// <summary>
    /// These last-selection values hold page, mode, partner, chapter and section as plain ints,
    /// separate from the packet properties below.
    /// </summary>
    int tianMingLastPage { get; set; }
    int tianMingLastMode { get; set; }
    int tianMingLastPartner { get; set; }
    int tianMingLastChapter { get; set; }
    int tianMingLastSection { get; set; }
    bool tianMingIsNewElite { get; set; }
    NewFunctionEvent[] tianMingNewFunctionEvents { get; set; }

    SectionData GetLastSectionData();

    /// <summary>
    /// Request and response packets for story battles are held as settable properties, one for each
    /// packet type.
    /// </summary>
    StoryRequestPacket storyRequestPacket { get; set; }

    PVEType CurrentPVEType { get; set; }

    StoryResponsePacket storyResponsePacket { get; set; }

    StoryMulitRequestResPacket storyMulitRequestResPacket { get; set; }

    StoryResultRequestPacket storyResultRequestPacket { get; set; }

    StoryResultRequestResPacket storyResultRequestResPacket { get; set; }

    bool isActivityChapterReady { get; set; }  //活動的故事是否已有回應

    ChapterData[] GetActivityChapterDataArray(int storyID); //取得每週會出現的活動(固定從storyID開始)

    void setStoryDataState(int _storyID, eTianMingStateType _tianMingStateType); //可以用來修改任何關卡的狀態

    void initSectionSaveList(); //取得活動當前應該要幾個sectionList

    void addSectionSave2List(int sectionID);    //添加SectionList中的section

    bool isShowActivityBook { get; set; }   //是否要顯示進入活動的按鈕

    void CheckCanShowActivityBook();  //檢查是否有活動要進行改變按鈕顯示狀態

    void CheckActivityChapterIndex(int storyID); //檢查章節是否點起來了(沒點起來不能往最後開啟的activity走)

    bool IsActivityLastChapterActive(int storyID);   //檢查活動關卡章節的最後一個關卡是否是ACTIVE，以判斷是否可以繼續玩活動關卡

}
