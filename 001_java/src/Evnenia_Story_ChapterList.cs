/*
 * Shows one story's chapters as a paged list, four chapters per page, inside the chapter-list
 * panel that matches the story's mission type. DoStart reads the story id from SafeManager. It
 * then either requests chapter progress and shows a loading overlay, or treats cached progress as
 * ready. OnMessageHandler sets the ready flag when chapter data arrives. The next DoGetMethod call
 * then runs InitPage once, and later calls redraw the list with setPage whenever the
 * "TianMing_Page" value in SafeManager differs from the current page. Page state and several
 * "TianMing_*" keys are shared with other views through SafeManager, so the order of reads, writes
 * and removals matters.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Evnenia_Story_ChapterList : Evnenia_Base_Display, IDataCenterAdhesives
{
    public GameObject[] ObjectList;
    /// <summary>
    /// Slot indices into ObjectList. The five chapter-list panels sit at 7 to 11 in the same order
    /// as misstionTypeID, so 7 + misstionTypeID picks the panel for the story (type 2 gives slot 9,
    /// taskActivityChapterList).
    /// </summary>
    public enum ObjectNameType
    {
        None = -1,
        backBtnText = 0,
        backBtn,
        taskTitleName,
        taskNameShadow,
        L_Story_TitleFrame,
        taskDescription,
        taskIcon,
        taskMainChapterList,
        taskExtenChapterList,
        taskActivityChapterList,
        taskEliteChapterList,
        taskEverydayChapterList,
        prePageBtn,
        nextPageBtn,
        progressPage,
        bookIcon,
        MAX,
    }
    private bool isOK = false;
    private bool isChangeView = false;
    /// <summary>
    /// Raised when chapter progress is usable, either by the no-reload path in DoStart or by a
    /// CHAPTER_LIST or ACTIVITY_CHAPTER_LIST message. DoGetMethod consumes it to run InitPage and
    /// then clears it.
    /// </summary>
    private bool isTianMingProgressChapterReady = false;
    /// <summary>
    /// Stays false until InitPage has run, so DoGetMethod ignores page changes before the list
    /// exists.
    /// </summary>
    private bool isInitPageSuccess = false;
    /// <summary>
    /// Every chapter of the story, used for names, icons and page counts.
    /// </summary>
    private ChapterData[] chaptersAll;
    /// <summary>
    /// Chapters the player can reach. They are matched to chaptersAll by position, so an index past
    /// its end is drawn as locked.
    /// </summary>
    private ChapterData[] chaptersOpen;
    private int storyID;
    private StoryData SD;
    private TeldatiaLayerSlideAndExtern slide;
    /// <summary>
    /// One-based page numbers; allPage is never below 1.
    /// </summary>
    private int nowPage = 1;
    private int allPage = 1;
    /// <summary>
    /// Last step of a page change or first display: once the panel's sequence has moved in, the
    /// loading overlay closes and touch, which was turned off earlier, is turned back on.
    /// </summary>
    public void IsCompleteIn()
    {
        DC.GetDialogController().CloseLoading();
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }
    public void IsCompleteOut(){}

    /// <summary>
    /// Completion listener registered in DoStart. On success it plays the active panel's move-in
    /// sequence, which ends in IsCompleteIn. It does nothing while slide is null.
    /// </summary>
    public void IsCompleteExtern(bool s)
    {
        if (s)
        {
            if (slide != null)
            {
                ObjectList[7 + SD.misstionType.misstionTypeID].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(IsCompleteIn);
            } 
        }
    }

    public void DoStart( GameObject targetObject, object datacenter, string attentionData ) {
        ObjectList = new GameObject[(int)ObjectNameType.MAX];
        
        SetUpData( datacenter, attentionData, targetObject );
        DC.OnMessageHandle +=OnMessageHandler;
        FindGameObject( ref ObjectList, targetObject, null );
        // A leftover "TianMing_IsNew" flag is dropped on entry.
        if (SafeManager.Instance.ContainsKey("TianMing_IsNew"))
        {
            SafeManager.Instance.Remove("TianMing_IsNew");
        }
        bool needReload = true;
        // One-shot flag: it is removed here, so only this entry skips the server request and uses
        // cached progress.
        if (SafeManager.Instance.ContainsKey("TianMing_ChapterDontReload"))
        {
            needReload = false;
            SafeManager.Instance.Remove("TianMing_ChapterDontReload");
        }
        storyID = (int)SafeManager.Instance.Get("TianMing_LastStoryID");

        SD = DC.GetStoryData(storyID);

        ChangeText(DC.GetGameText(eGameText.BACK), ref	ObjectList[(int)ObjectNameType.backBtnText]);
       
        // Without story data an error dialog is shown and the method returns before slide is
        // assigned. Slide therefore stays null, and the listener and page setup below never run.
        if(SD == null)
        {
            DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.FORMATION_ERROR_DATA), DC.GetGameText(eGameText.CONFIRM), typeof(ReConnectiingServer).ToString(), string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
            TeldatiaDebug.LogError("------------------(SD == null;storyID = " + storyID + ")------------------");
            return;
        }
        // Reload path: the ready flag is only set later, when OnMessageHandler receives the
        // chapter list. Touch stays off until IsCompleteIn.
        if (needReload)
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GetChapterProgressByStoryIDCommand).ToString(), new object[] { storyID });
            NpcChatData TipsText = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
            
            string loadingText = TipsText == null ? string.Empty : TipsText.context;
            
            DC.GetDialogController().ShowLoading(loadingText);
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
        }
        else
        {
            // No-reload path: records the chapter page as the last view and marks data ready, so
            // the next DoGetMethod builds the page at once.
            SafeManager.Instance.Set("TianMing_LastView", eTianMingLastPageType.ChapterPage);
            isTianMingProgressChapterReady = true;
        }
        // The slide component lives on the panel for this story's mission type. It is reset to its
        // start position before any page is drawn.
        slide = ObjectList[7 + SD.misstionType.misstionTypeID].GetComponent<TeldatiaLayerSlideAndExtern>();
        slide.MovingToStart(true);
        slide.AddCompleteListener(IsCompleteExtern);
        TeldatiaThread.Start(ChangeIconList(new string[] { "story_book" }, new GameObject[] { ObjectList[(int)ObjectNameType.bookIcon] }, false, null,false));
        // Marks the chapter list as the current TianMing screen. DoDestroy removes
        // "TianMing_ChapterList" again.
        SafeManager.Instance.Set("TianMing_Record", 1);
        DC.tianMingLastPage = 1;
        SafeManager.Instance.Set("TianMing_ChapterList", 1);
    }

    /// <summary>
    /// Called on a daily-reset broadcast. It requests fresh progress and blocks touch, and the
    /// resulting CHAPTER_LIST message makes the next DoGetMethod rebuild the page through InitPage.
    /// </summary>
    void resetPage()
    {
      TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GetChapterProgressByStoryIDCommand).ToString(), new object[] { storyID });
      NpcChatData TipsText = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
      string loadingText = TipsText == null ? string.Empty : TipsText.context;
      DC.GetDialogController().ShowLoading(loadingText);
      TeldatiaGUIManager.Instance.SetTouchStatus(false);
    }

    public void DoGetMethod( GameObject targetObject, object datacenter, string attentionData )
    {
        // First build waits for both this view's progress flag and the service's activity-chapter
        // flag. Once both are set, InitPage runs and page tracking is enabled.
        if (isTianMingProgressChapterReady && DC.tianMingService.isActivityChapterReady)
        {
            InitPage();
            isTianMingProgressChapterReady = false;
            isInitPageSuccess = true;
            return;
        }
        if (!isInitPageSuccess) { return; }
        if (!SafeManager.Instance.ContainsKey("TianMing_LastView")) { return; }
        if((int)SafeManager.Instance.Get("TianMing_LastView") != (int)eTianMingLastPageType.ChapterPage) { return; }
        // Another component asks for a page by writing "TianMing_Page". A value different from
        // nowPage starts a page change: the panel slides back and moves out, then the new page is
        // drawn.
        if (SafeManager.Instance.ContainsKey("TianMing_Page") && (int)SafeManager.Instance.Get("TianMing_Page") != nowPage)
        {
            slide.MovingToStart(true);
            ObjectList[7 + SD.misstionType.misstionTypeID].GetComponent<TeldatiaLayerSequence>().SequenceMovingOut(IsCompleteOut);
            // The requested page is clamped into 1..allPage and written back. For example, with
            // allPage 3 a request for 5 becomes 3, and a request for 0 becomes 1.
            if((int)SafeManager.Instance.Get("TianMing_Page") > allPage)
            {
                SafeManager.Instance.Set("TianMing_Page", allPage);
            }
            if ((int)SafeManager.Instance.Get("TianMing_Page") < 1)
            {
                SafeManager.Instance.Set("TianMing_Page", 1);
            }
            nowPage = (int)SafeManager.Instance.Get("TianMing_Page");
            SafeManager.Instance.Set("TianMing_Page", nowPage);
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
            setPage(nowPage, allPage);
        }
    }
    
    public void DoDestroy() {
        if (DC != null)
        {
            DC.OnMessageHandle -= OnMessageHandler;
        }
        if (SafeManager.Instance.ContainsKey("TianMing_ChapterList"))
        {
            SafeManager.Instance.Remove("TianMing_ChapterList");
        }
    }
    /// <summary>
    /// Handles messages from DC. Both chapter-list messages mark data ready. A server broadcast
    /// carries its type as a byte in the first payload element, and only DailyReset is acted on.
    /// </summary>
    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((MSG_TYPE)iMsgCode)
        {
            case MSG_TYPE.ACTIVITY_CHAPTER_LIST:
                SafeManager.Instance.Set("TianMing_LastView", eTianMingLastPageType.ChapterPage);
                isTianMingProgressChapterReady = true;
                break;
            case MSG_TYPE.CHAPTER_LIST:
                isTianMingProgressChapterReady = true;
                break;
            case MSG_TYPE.SERVER_BROADCAST:
                byte iCode = (byte)iObject[0];
                eBroadcastType iBroadcastCode = (eBroadcastType)iCode;
                switch (iBroadcastCode)
                {
                    case eBroadcastType.DailyReset:
                        resetPage();
                        break;
                }
                break;
        }
    }

    public void InitPage()
    {
        // Activity stories (type 2) take chapters from the activity list and treat all of them as
        // open. Other types split all chapters from the enabled ones held in chapter progress.
        if (SD.misstionType.misstionTypeID == 2)
        {
            chaptersAll = DC.tianMingService.GetActivityChapterDataArray(storyID);
            chaptersOpen = chaptersAll;
            DC.tianMingService.CheckActivityChapterIndex(storyID);
        } else{
            chaptersAll = DC.tianMingService.GetChapterDataWithStoryID(storyID);
            chaptersOpen = DC.GetChapterProgressByStoryID(storyID).enabledChapterData;
        }
        ChangeText(SD.misstionType.name, ref ObjectList[(int)ObjectNameType.taskTitleName]);
        ChangeText(SD.misstionType.name, ref ObjectList[(int)ObjectNameType.taskNameShadow]);
        // Wires the back button to its command and to a handler that sends PAGE_CHANGE_VIEW with
        // false to DataModule.
        ObjectList[(int)ObjectNameType.backBtn].GetComponent<ButtonExternBase>().SetCommand(typeof(TianMingChapterbackBtn).ToString());
        ObjectList[(int)ObjectNameType.backBtn].AddComponent<Evnenia_Global_Tutorial_Btn>();
        OnButtonUpDelegateBtnLogic backBtn = this.AddComponent<OnButtonUpDelegateBtnLogic>(ObjectList[(int)ObjectNameType.backBtn]);
        backBtn.OnButtonUpHandle = () =>
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(DataModule).ToString(), (int)MSG_TYPE.PAGE_CHANGE_VIEW, false);
        };
        AutoTypeText text = ObjectList[(int)ObjectNameType.L_Story_TitleFrame].GetComponent<AutoTypeText>();
        
        text.SetUIText();
        // The title frame tip and NPC icon are only set when the story names an NPC asset other
        // than "-1".
        if (SD.assetNPC != null && SD.assetNPC != "-1")
        {
            // Types 2, 3 and 4 show the tip of a random open chapter. With no open chapters they
            // show the "no new chapter" text and close loading right away.
            if (SD.misstionType.misstionTypeID == 2 || SD.misstionType.misstionTypeID == 3 || SD.misstionType.misstionTypeID == 4)
            {
                if (chaptersOpen.Length > 0)
                {
                    text.SetTextContent(string.Empty, chaptersOpen[UnityEngine.Random.Range(0, chaptersOpen.Length)].tip);
                }
                else
                {
                    text.SetTextContent(string.Empty, DC.GetGameText(eGameText.NO_NEW_CHAPTER));
                    DC.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                }
            }
            else
            {   
                    // Other types show the tip of the last open chapter, or an empty tip when none
                    // are open.
                    if (chaptersOpen != null && chaptersOpen.Length > 0)
                    {
                        text.SetTextContent(string.Empty, chaptersOpen[chaptersOpen.Length - 1].tip);
                    }
                    else
                    {
                        text.SetTextContent(string.Empty, string.Empty);
                    }
                    
            }
            TeldatiaThread.Start(ChangeIconList(new string[] { SD.assetNPC }, new GameObject[] { ObjectList[(int)ObjectNameType.taskIcon] }, false, null,false));
        }
        
        text.StartAutoContent();
        ObjectList[7 + SD.misstionType.misstionTypeID].SetActive(true);
        // A stored last chapter of 0 opens the page of the last open chapter: 9 open gives (8)/4+1
        // = 3, and 0 open gives 0/4+1 = 1, since integer division truncates toward zero. Otherwise
        // the page comes from the stored value: 5 gives 5/4+1 = 2.
        if ((int)SafeManager.Instance.Get("TianMing_LastChapter") == 0)
        {
            nowPage = (chaptersOpen.Length - 1) / 4 + 1;
        }
        else
        {
            nowPage = ((int)SafeManager.Instance.Get("TianMing_LastChapter")) / 4 + 1;
        }
        SafeManager.Instance.Set("TianMing_Page", nowPage);
        // Total pages: 10 chapters give 9/4+1 = 3. An empty list still counts as one page.
        if (chaptersAll.Length <= 0)
        {
            allPage = 1;
        }
        else
        {
            allPage = (chaptersAll.Length - 1) / 4 + 1;
        }
        // The start page is capped at allPage so that setPage never indexes past chaptersAll.
        if(nowPage > allPage)
        {
            nowPage = allPage;
            SafeManager.Instance.Set("TianMing_Page", nowPage);
        }
        
        setPage(nowPage, allPage);
    }

    /// <summary>
    /// Draws one page: the "now / all" label, the visibility of the previous and next buttons, and
    /// up to four chapter entries on the slide's extra objects. For non-activity stories it then
    /// updates the story's new-chapter state.
    /// </summary>
    private void setPage(int nowPage, int allPage)
    {

        string text = nowPage.ToString() + " / " + allPage.ToString();
        ChangeText(text, ref ObjectList[(int)ObjectNameType.progressPage]);
        // With one page both arrows are hidden. Otherwise the first page hides only the previous
        // arrow, the last page hides only the next arrow, and any middle page shows both.
        if (allPage <= 1)
        {
            ObjectList[(int)ObjectNameType.prePageBtn].SetActive(false);
            ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(false);
        }
        else
        {
            if (nowPage <= 1)
            {
                ObjectList[(int)ObjectNameType.prePageBtn].SetActive(false);
                ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(true);
            }
            else if (nowPage >= allPage)
            {
                ObjectList[(int)ObjectNameType.prePageBtn].SetActive(true);
                ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(false);
            }
            else
            {
                ObjectList[(int)ObjectNameType.prePageBtn].SetActive(true);
                ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(true);
            }
        }
        SD = DC.GetStoryData(storyID);
        int count;
        // Entries on this page: 4 when the page is full, otherwise the remainder. For 10 chapters
        // on page 3, 10 < 12, so the count is 10 % 4 = 2. For an empty list the count is 0.
        if (chaptersAll.Length >= nowPage * 4)
        {
            count = 4;
        }
        else
        {
            count = chaptersAll.Length % 4;
        }
        slide.exampleExternObjectCount = count;
        slide.SetExternObjectPosition();
        // Slot i shows chapter index (nowPage-1)*4+i; page 2, slot 1 shows index 5. Each entry's
        // child names carry the mission type id, for example L_Story_ChapterList2.
        for (int i = 0; i < count; i++)
        {
            string objName = "L_Story_ChapterList" + SD.misstionType.misstionTypeID.ToString();
            GameObject chapterList = slide.externObjects[i].transform.FindChild(objName).gameObject;
            GameObject chapterName = chapterList.transform.FindChild("chapterName").gameObject;
            GameObject chapterShadow = chapterList.transform.FindChild("chapterNameShadow").gameObject;
            if (!slide.externObjects[i].GetComponent<Evnenia_Global_Tutorial_Btn>())
            {
                slide.externObjects[i].AddComponent<Evnenia_Global_Tutorial_Btn>();
                
            }

            // Partner and act icons are shown only when the chapter has them; "-1" means no act
            // icon.
            if (chaptersAll[(nowPage - 1) * 4 + i].partnerID != null)
            {
                chapterList.transform.FindChild("role").gameObject.SetActive(true);
                GameObject roleIcon = chapterList.transform.FindChild("role").FindChild("roleIcon").gameObject;
                TeldatiaThread.Start(ChangeIconList(new string[] { chaptersAll[(nowPage - 1) * 4 + i].partnerID.assetLittleIcon }, new GameObject[] { roleIcon }, true, null,false));
            }
            else
            {
                chapterList.transform.FindChild("role").gameObject.SetActive(false);
            }
            if (chaptersAll[(nowPage - 1) * 4 + i].assetIcon != "-1")
            {
                chapterList.transform.FindChild("actField").gameObject.SetActive(true);
                GameObject actIcon = chapterList.transform.FindChild("actField").gameObject;
                TeldatiaThread.Start(ChangeIconList(new string[] { chaptersAll[(nowPage - 1) * 4 + i].assetIcon }, new GameObject[] { actIcon }, true, null,false));
            }
            else
            {
                chapterList.transform.FindChild("actField").gameObject.SetActive(false);
            }
            bool isNew = false;
            bool isComplete = false;
            bool lockIcon = true;
            // Entries past the open list stay locked. Open entries read chapterState: 1 marks new,
            // 2 marks finished, and 3 locks again. The button also gets the chapter id and a
            // lastSection of -1.
            if ((nowPage - 1) * 4 + i < chaptersOpen.Length)
            {
                lockIcon = false;
                if (chaptersOpen[(nowPage - 1) * 4 + i].chapterState == 1)
                {
                    isNew = true;
                }
                else if(chaptersOpen[(nowPage - 1) * 4 + i].chapterState == 2)
                {
                    isComplete = true;
                }
                else if(chaptersOpen[(nowPage - 1) * 4 + i].chapterState == 3)
                {
                    lockIcon = true;
                }
                slide.externObjects[i].GetComponent<TianMingChapterBtnLogic>().nowChapterID = chaptersOpen[(nowPage - 1) * 4 + i].chapterID;
                // For activity stories the button's nowChapter is set to the index of the matching
                // chapterID in the story's regular chapter list. If no chapter matches, the value
                // is left unchanged.
                if (SD.misstionType.misstionTypeID == 2)
                {
                    ChapterData[] CD = DC.tianMingService.GetChapterDataWithStoryID(SD.storyID);
                    for (int j = 0; j < CD.Length; j++)
                    {
                        if (chaptersAll[(nowPage - 1) * 4 + i].chapterID == CD[j].chapterID)
                        {
                            slide.externObjects[i].GetComponent<TianMingChapterBtnLogic>().nowChapter = j;
                        }
                    }
                }
                slide.externObjects[i].GetComponent<TianMingChapterBtnLogic>().lastSection = -1;
            }
            chapterList.transform.FindChild("new").gameObject.SetActive(isNew);
            chapterList.transform.FindChild("finish").gameObject.SetActive(isComplete);
            chapterList.transform.FindChild("lockIcon").gameObject.SetActive(lockIcon);
            // Locked entries show a numbered placeholder (index 5 gives chapter number 6) instead
            // of the chapter's real name.
            if (lockIcon)
            {
                ChangeText(DC.GetGameText(eGameText.CHAPTER_NUM, DC.NumberConvertToText((nowPage - 1) * 4 + i + 1)), ref chapterShadow);
                ChangeText(DC.GetGameText(eGameText.CHAPTER_NUM, DC.NumberConvertToText((nowPage - 1) * 4 + i + 1)), ref chapterName);
            }
            else
            {
                ChangeText(chaptersAll[(nowPage - 1) * 4 + i].name, ref chapterShadow);
                ChangeText(chaptersAll[(nowPage - 1) * 4 + i].name, ref chapterName);
            }
        }
        // Activity stories stop here. For other types, GetUpperBound(0) gives -1 on an empty open
        // list, which skips the update. Otherwise the story is marked NewOpen when its last open
        // chapter has state 1, and None when it has any other state.
        if (SD.misstionType.misstionTypeID == 2) { return; }
        int lastIndex = chaptersOpen.GetUpperBound(0);
        if (lastIndex > -1){
            if (chaptersOpen[lastIndex].chapterState != 1)
            {
                DC.tianMingService.setStoryDataState(chaptersOpen[lastIndex].storyID.storyID, eTianMingStateType.None);
            }
            else
            {
                DC.tianMingService.setStoryDataState(chaptersOpen[lastIndex].storyID.storyID, eTianMingStateType.NewOpen);
            }
        }
    }

    /// <summary>
    /// Maps child object names to ObjectNameType slots. The V_Story_* panel names map to the
    /// task*ChapterList slots, and any other name gives None (-1).
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch(inStr)
        {
            case "backBtnText":
                return (int)ObjectNameType.backBtnText;
            case "backBtn":
                return (int)ObjectNameType.backBtn;
            case "taskTitleName":
                return (int)ObjectNameType.taskTitleName;
            case "taskNameShadow":
                return (int)ObjectNameType.taskNameShadow;
            case "L_Story_TitleFrame":
                return (int)ObjectNameType.L_Story_TitleFrame;
            case "taskDescription":
                return (int)ObjectNameType.taskDescription;
            case "taskIcon":
                return (int)ObjectNameType.taskIcon;
            case "V_Story_MainChapterList":
                return (int)ObjectNameType.taskMainChapterList;
            case "V_Story_ExtenChapterList":
                return (int)ObjectNameType.taskExtenChapterList;
            case "V_Story_ActivityChapterList":
                return (int)ObjectNameType.taskActivityChapterList;
            case "V_Story_EliteChapterList":
                return (int)ObjectNameType.taskEliteChapterList;
            case "V_Story_DayChapterList":
                return (int)ObjectNameType.taskEverydayChapterList;
            case "prePageBtn":
                return (int)ObjectNameType.prePageBtn;
            case "nextPageBtn":
                return (int)ObjectNameType.nextPageBtn;
            case "progressPage":
                return (int)ObjectNameType.progressPage;
            case "bookIcon":
                return (int)ObjectNameType.bookIcon;
            default:
                return (int)ObjectNameType.None;
        }
    }
}
