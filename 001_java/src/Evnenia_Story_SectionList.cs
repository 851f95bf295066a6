/*
 * Drives a paged screen that lists the sections of one chapter, eight per page, shows the details
 * of the selected section and sets up the normal and repeat-fight buttons. DoStart reads the story
 * and chapter from SafeManager keys, sends a section-progress request and shows a loading dialog.
 * Message 95 in OnMessageHandler then calls InitPage, which wires the buttons, builds the slide
 * pages through SetSlide and SetExternObject, and sets the ready flag. After that, DoGetMethod
 * first attaches the goods prefabs to the bonus fields. It then redraws the details whenever
 * TianMing_LastSection changes and keeps nowPage in step with the slider. SafeManager entries such
 * as TianMing_LastSection, TianMing_Page and TianMing_IsNew carry the selection between this
 * screen and the rest of the program, and the two static counts hold the fight count chosen here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Evnenia_Story_SectionList:Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Upper bound on fights in one repeat-fight request; DoStart and OnFightingClick put it back
	/// into Current_MultiForceNum, and UpadatUI_MultiForceEnergyNum passes it to
	/// Get_MultiForceLeftFightTimes_limitByMax for the larger repeat buttons.
	/// </summary>
	public const int constMax_MultiForceNum = 5;
	/// <summary>
	/// Bound for the single repeat-fight button and its 02 widgets; OnFightingClick02 switches
	/// Current_MultiForceNum to it.
	/// </summary>
	public const int constMax_Once_MultiForceNum = 1;
    /// <summary>
    /// Remaining fights capped by Current_MultiForceNum, ignoring energy, as written by
    /// SetActive_FightingBtn_Normal_or_MultiForce; OnFightingClick02 forces it to 1. Being static,
    /// it is shared by all instances and keeps its value after this screen is destroyed.
    /// </summary>
    public static int Static_MultiForce_LeftFightTimes_LimitByMax;
    /// <summary>
    /// Cap used by SetActive_FightingBtn_Normal_or_MultiForce: 5 after DoStart or a normal fight
    /// click, 1 after OnFightingClick02.
    /// </summary>
    public Int32 Current_MultiForceNum = constMax_MultiForceNum;

	/// <summary>
	/// Slot indices into ObjectList. None is -1, so backBtn starts at 0, and MAX equals the number
	/// of slots and sizes the array in DoStart. A new widget needs a member before MAX and a
	/// matching case in GetEnumFromString.
	/// </summary>
	public enum ObjectNameType
	{
		None = -1,
		backBtn,
		backBtnText,
		chapterName,
		chapterNameShadow,
		sectionListTop,
		sectionDescription,
		expText,
		moneyText,
		enterBtn,
		challngeCount,
		energyCost,
		energyCostNum,
		enterShadow,
		iconField1,
		iconField2,
		bonusName1,
		bonusName2,
		prePageBtn,
		nextPageBtn,
		progressPage,
		leftArrow,
		rightArrow,
        bookIcon,
        enterBtnAct,
        enterBtnAct1_multiForce,
        moveText,
        enterBtn_multiForce,
        energyCostNum_multiForce,
        energyCost_multiForce,
        enterShadow_multiForce,
        challngeCount1,
        offBtn_multiForce_off,
        onBtn_multiForce,
        raids_multiForce_off,
        raidsText_multiForce_off,
        raidsTextNum_multiForce_off,
        raids_multiForce,
        raidsText_multiForce,
        raidsTextNum_multiForce,
        WhiteBg01,
        WhiteBg02,
		onBtn_multiForce02,
		raids_multiForce02,
		raidsText_multiForce02,
		raidsTextNum_multiForce02,
		offBtn_multiForce_off02,
		raids_multiForce_off02,
		raidsTextNum_multiForce_off02,
		raidsText_multiForce_off02,
		MAX
	}

    /// <summary>
    /// The three layouts SetBtnFuntionKind can apply: usable (red) repeat buttons, repeat buttons
    /// shown in their gray off form, or only the normal enter button.
    /// </summary>
    private enum eBtnFuntionKind
    {
        HaveMultiForceBtn_CanUse_Red=0,
        HaveMultiForceBtn_CanNotUse_Gray=1,
        No_MultiForceBtn=2
    }
    /// <summary>
    /// Widgets indexed by (int)ObjectNameType; the array is recreated and refilled on every
    /// DoStart.
    /// </summary>
    public GameObject[] ObjectList;
    /// <summary>
    /// Section data of the current chapter, set in InitPage. Indices match TianMing_LastSection and
    /// the 0-based numbers given to SetExternObject, and page p starts at index (p - 1) * 8.
    /// </summary>
    private SectionData[] sections;
    /// <summary>
    /// 1-based page currently shown; allPage below is the page count computed by SetSlide.
    /// </summary>
    private int nowPage = 1;
    private int allPage = 1;

    /// <summary>
    /// Read from TianMing_LastStoryID in DoStart and used for every progress lookup afterwards.
    /// </summary>
    private int storyID;
    
    private StoryData SD;
    private ChapterData[] chapterDataArray;
    /// <summary>
    /// -1 until DoGetMethod first selects a section. It is compared with TianMing_LastSection to
    /// detect a new selection, so setting it back to -1 forces a full detail redraw.
    /// </summary>
    private int selectSection;
    /// <summary>
    /// True once both bonus fields hold a global_goods_prefab child; setBounsItemIcon and
    /// concealBounsItemIcon look that child up by name, so no details are drawn before it is set.
    /// </summary>
    private bool isGlobalGoodsPrefabOK = false;
    /// <summary>
    /// Outer slider holding one page object per eight sections. It is assigned on message 95, so
    /// code that touches it must run after TianMingProgressSectionReady becomes true.
    /// </summary>
    private TeldatiaLayerSlideAndExtern sectionListTop;
    /// <summary>
    /// False until the slider first reports the page held in nowPage; until then DoGetMethod does
    /// not copy the slider page into nowPage.
    /// </summary>
    private bool isInitOK = false;
    /// <summary>
    /// Whether the details panel is shown. DoGetMethod recomputes it from the first section of the
    /// current page, and it gates the detail redraw.
    /// </summary>
    private bool isShowSectionInfomation = true;
    /// <summary>
    /// Set in DoStart when TianMing_IsNew was present; lets SetExternObject advance the stored
    /// section once, to the new section right after it.
    /// </summary>
    private bool isNext = false;

    /// <summary>
    /// Last value passed to setLockSectionInfomation, so its button changes run only when the value
    /// flips. It starts true, so the first false call hides the buttons.
    /// </summary>
    private bool mLast_ObjActiveState= true;

    /// <summary>
    /// Set on message 95 and cleared by resetPage; DoGetMethod returns at once while it is false.
    /// </summary>
    private bool TianMingProgressSectionReady = false;

    /// <summary>
    /// Count of slots that SetExternObject found neither locked nor level limited; SetSlide uses it
    /// to pick a default section.
    /// </summary>
    private int mUnlockSectionCount = 0;

    /// <summary>
    /// Fight count for the next repeat-fight request. SetActive_FightingBtn_Normal_or_MultiForce
    /// sets it from remaining fights and energy, and OnFightingClick02 sets it to 1. A value of 0
    /// makes UpadatUI_MultiForceEnergyNum show a count of 1.
    /// </summary>
    public static int StaticMultiForceNum_WillSendToServer = 2;
    /// <summary>
    /// Entry point of the screen. ObjectList and the message handler are set up before the progress
    /// request is sent, because message 95 calls InitPage, which uses them. SD is loaded before
    /// checkActivityChapterActive reads it.
    /// </summary>
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
		// Each visit starts with the 5-fight cap, whatever a previous single-fight click left in
		// this field.
		Current_MultiForceNum=constMax_MultiForceNum;
        isInitOK = false;
        // OnFightingClick_Setting writes TianMing_IsNew when a section in state 0 (the state that
        // shows the new label) was entered. The key is removed here, so only this visit advances
        // the selection.
        if (SafeManager.Instance.ContainsKey("TianMing_IsNew")) 
        {
            isNext = true;
            SafeManager.Instance.Remove("TianMing_IsNew");

        }
        else
        {
            isNext = false;
        }
        // Lets the first setPage call move the slider to the stored page; setPage clears the flag
        // afterwards.
        SafeManager.Instance.Set("TianMing_IsSlide", true);
        selectSection = -1;
        ObjectList = new GameObject[(int)ObjectNameType.MAX];
        SetUpData(datacenter, attentionData, targetObject);

        DC.OnMessageHandle += OnMessageHandler;
        FindGameObject(ref ObjectList, targetObject);
        isGlobalGoodsPrefabOK = false;
        // The cast needs TianMing_LastStoryID to hold an int.
        storyID = (int)SafeManager.Instance.Get("TianMing_LastStoryID");
        
        SD = DC.GetStoryData(storyID);
        checkActivityChapterActive();
        // Chapters of the story; resetPage indexes this array again with TianMing_LastChapter.
        chapterDataArray = DC.tianMingService.GetChapterDataWithStoryID(storyID);

		// An index into chapterDataArray, not a chapter ID; the request below sends the ID found
		// at that index.
		int chapterIndex = (int)SafeManager.Instance.Get("TianMing_LastChapter");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GetSectionProgressByChapterIDCommand).ToString(), new object[] { storyID, chapterDataArray[chapterIndex].chapterID });

        // A random NPC tip becomes the loading text; with no tip, the dialog gets an empty string.
        NpcChatData NCD = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 1);
        String NTips = NCD == null ? string.Empty : NCD.context;
        DC.GetDialogController().ShowLoading(NTips);

		// Touch stays off until message 95 turns it back on.
		TeldatiaGUIManager.Instance.SetTouchStatus(false);
        TeldatiaThread.Start(ChangeIconList(new String[]
				{ "story_book" }, new GameObject[]
				{ ObjectList[(int)ObjectNameType.bookIcon] }));
        
        // Records the section list as the last page visited. DoDestroy removes
        // TianMing_SectionList again, but the other two values stay.
        SafeManager.Instance.Set("TianMing_Record", 2);
        DC.tianMingLastPage = 2;

        SafeManager.Instance.Set("TianMing_SectionList", 2);


    }


    /// <summary>
    /// Reloads the chapter after a daily reset broadcast. It clears the ready flag and the
    /// selection, so DoGetMethod pauses and then redraws everything, and it repeats DoStart's
    /// progress request, loading dialog and touch lock. Clearing isGlobalGoodsPrefabOK makes the
    /// next ready DoGetMethod call add the goods prefabs again before any details.
    /// </summary>
    private void resetPage()
    {
        TianMingProgressSectionReady = false;
        int chapterIndex = (int)SafeManager.Instance.Get("TianMing_LastChapter");

        selectSection = -1;
        isGlobalGoodsPrefabOK = false;
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GetSectionProgressByChapterIDCommand).ToString(), new object[] { storyID, chapterDataArray[chapterIndex].chapterID });

        NpcChatData NCD = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 1);
        String NTips = NCD == null ? string.Empty : NCD.context;
        DC.GetDialogController().ShowLoading(NTips);

        TeldatiaGUIManager.Instance.SetTouchStatus(false);
    }

    /// <summary>
    /// Returns how many fights a repeat request may hold for the selected section. Remaining =
    /// challngeCount - currentChallngeCount, capped at iMaxMultiForceTimes, then cut to
    /// floor(energy / energyCost) when energy cannot pay for all of them. Example: 10 allowed and 3
    /// used with cap 5 gives 5; with cost 6 and energy 20, the check 30 &gt; 20 holds, so
    /// floor(3.33) = 3 is returned. When the floor is 0, the capped count is kept, so energy 4
    /// still returns 5. selectSection must be a valid index.
    /// </summary>
    public int Get_MultiForceLeftFightTimes_limitByMax(int iMaxMultiForceTimes)
    {
        int iCountnum = sections[selectSection].challngeCount - sections[selectSection].currentChallngeCount;
        iCountnum = (iCountnum >= iMaxMultiForceTimes) ? iMaxMultiForceTimes : iCountnum;
        if ((sections[selectSection].energyCost * iCountnum) > DC.energy)
        {
            float fValue = (float)DC.energy / (float)sections[selectSection].energyCost;
            int i = Mathf.FloorToInt(fValue);
            if (i != 0)
            {
                iCountnum = i;
            }
        }
        return iCountnum;
    }
    /// <summary>
    /// Works across repeated calls and does nothing until message 95 has set the ready flag and
    /// InitPage has stored TianMing_LastView. The first ready call only adds the two goods prefabs
    /// and returns. Later calls redraw the details when TianMing_LastSection changes, clamp a
    /// TianMing_Page set elsewhere, and sync nowPage with the slider.
    /// </summary>
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        if (!TianMingProgressSectionReady)
        {
            return;
        }
        if (!SafeManager.Instance.ContainsKey("TianMing_LastView"))
        {
            return;
        }
        // Index of the section to show; this method also writes it, choosing the first section of
        // a newly shown page.
        int tianMingLastSection = (int)SafeManager.Instance.Get("TianMing_LastSection");
        if (!isGlobalGoodsPrefabOK)
        {
            GameObject temp = null;
            // AddIconWithParent places the goods prefab under each bonus field and hands the new
            // object back through temp. The object is renamed so that later lookups by that name
            // find it.
            bool isSuccess = AddIconWithParent("global_goods_prefab", ObjectList[(int)ObjectNameType.iconField1], out temp);
            if (isSuccess)
            {
                temp.gameObject.name = "global_goods_prefab";
            }
            bool isSuccess2 = AddIconWithParent("global_goods_prefab", ObjectList[(int)ObjectNameType.iconField2], out temp);
            if (isSuccess2)
            {
                temp.gameObject.name = "global_goods_prefab";
            }
            // Both must succeed; otherwise the next call tries again before drawing anything.
            isGlobalGoodsPrefabOK = isSuccess && isSuccess2;
            return;
        }
        if (isShowSectionInfomation)
        {
            // Runs only when the stored selection differs from the one drawn.
            if (selectSection != tianMingLastSection)
            {
                if (selectSection >= 0)
                {
                    // Eight sections per page: section 13 sits in page object 1, slot 5.
                    int group = selectSection / 8;
                    int position = selectSection % 8;
                    TeldatiaLayerSlideAndExtern teldatiaLayerSlideAndExtern = (sectionListTop.externObjects[group].transform.FindChild("V_Story_SectionList2")).GetComponent<TeldatiaLayerSlideAndExtern>();
                    teldatiaLayerSlideAndExtern.externObjects[position].transform.FindChild("selected_0").gameObject.SetActive(false);
                    teldatiaLayerSlideAndExtern.externObjects[position].transform.FindChild("selected_1").gameObject.SetActive(false);
                    teldatiaLayerSlideAndExtern.externObjects[position].transform.FindChild("selected_2").gameObject.SetActive(false);
                }
                selectSection = tianMingLastSection;
                int group2 = selectSection / 8;
                int position2 = selectSection % 8;
                TeldatiaLayerSlideAndExtern teldatiaLayerSlideAndExtern2 = (sectionListTop.externObjects[group2].transform.FindChild("V_Story_SectionList2")).GetComponent<TeldatiaLayerSlideAndExtern>();

                // A section is locked when its challenge count is -1 or its state is 3, and level
                // limited when its levelLimit exceeds the player's level. Either case keeps the
                // difficulty frame below hidden.
                bool isLock = sections[selectSection].currentChallngeCount == -1 || sections[selectSection].sectionState == 3;
                bool isLevelLimit = sections[selectSection].levelLimit > (Int32)DC.playerLevel;
                WuYingPlayerDeitalResPacket iOtherPlayerDeitalResPacket = DC.GetOtherPlayerDeital(DC.playerID);
                Int32 iCurrent_Sevant_Power = 0;
                // Team power: without a detail packet for the player's own ID, sum the non-null
                // partners of the battle array; otherwise sum the packet's partners that have a
                // positive ID.
                if (iOtherPlayerDeitalResPacket == null)
                {
                    var _tcol = DC.battleArray().Where((Partner x) => { return x != null; });
                    foreach (Partner partner in _tcol)
                    {
                        iCurrent_Sevant_Power = iCurrent_Sevant_Power + partner.GetPower();
                    }
                }
                else
                {
                    var _tcol = iOtherPlayerDeitalResPacket.wuYingPartnerData.Where((WuYingPartnerData x) => { return x.partnerID > 0; });
                    foreach (WuYingPartnerData wuyingPartnerData in _tcol)
                    {
                        iCurrent_Sevant_Power = iCurrent_Sevant_Power + ((Partner)wuyingPartnerData).GetPower();
                    }
                }
                Int32 iSecond_Sevant_Power = sections[selectSection].enemyGroupPower;
                // The settings are percentages, so a setting of 120 becomes 1.2.
                float fRate_Hard = DC.GetOtherSettings(eOtherSettings.TIANMING_LVLDFCT_HARD) / 100f;
                float fRate_Normal = DC.GetOtherSettings(eOtherSettings.TIANMING_LVLDFCT_NORM) / 100f;
                // All three frames are cleared first, so at most one stays on.
                teldatiaLayerSlideAndExtern2.externObjects[position2].transform.FindChild("selected_0").gameObject.SetActive(false);
                teldatiaLayerSlideAndExtern2.externObjects[position2].transform.FindChild("selected_1").gameObject.SetActive(false);
                teldatiaLayerSlideAndExtern2.externObjects[position2].transform.FindChild("selected_2").gameObject.SetActive(false);

                // The frame depends on enemy power against team power: at least power * hard rate
                // shows selected_2, else at least power * normal rate shows selected_1, else
                // selected_0. Example: team 10000, hard 1.2, normal 0.8 and enemy 9000 fails 12000
                // but meets 8000, so selected_1 is shown.
                if (iSecond_Sevant_Power >= (iCurrent_Sevant_Power * fRate_Hard))//困難
                {
                    teldatiaLayerSlideAndExtern2.externObjects[position2].transform.FindChild("selected_2").gameObject.SetActive(!isLock && !isLevelLimit);
                }
                else
                {
                    if (iSecond_Sevant_Power >= (iCurrent_Sevant_Power * fRate_Normal))//中
                    {
                        teldatiaLayerSlideAndExtern2.externObjects[position2].transform.FindChild("selected_1").gameObject.SetActive(!isLock && !isLevelLimit);
                    }
                    else
                    {
                        teldatiaLayerSlideAndExtern2.externObjects[position2].transform.FindChild("selected_0").gameObject.SetActive(!isLock && !isLevelLimit);
                    }
                }

                // Adds the tutorial component only once per section object, even when the
                // selection returns to it.
                if (!(teldatiaLayerSlideAndExtern2.externObjects[position2].GetComponent<Evnenia_Global_Tutorial_Btn>()))
                {
                    teldatiaLayerSlideAndExtern2.externObjects[position2].AddComponent<Evnenia_Global_Tutorial_Btn>();
                }
                // Name and description are joined by '#' and passed as one string to the
                // description widget.
                String sectionNameOrDescription = sections[selectSection].sectionName + '#' + sections[selectSection].description;
                ChangeText(sectionNameOrDescription, ref ObjectList[(int)ObjectNameType.sectionDescription]);
                // Both reward lines reuse the TIME_FORMAT_MINUTE text, with the label and the
                // amount as its arguments.
                String MinuetMonsey = DC.GetGameText(eGameText.TIME_FORMAT_MINUTE, new object[]
                    { DC.GetGameText(eGameText.GOT_EXP), sections[selectSection].bonusExp.ToString() });
                ChangeText(MinuetMonsey, ref ObjectList[(int)ObjectNameType.expText]);
                String get_goldie_text = DC.GetGameText(eGameText.TIME_FORMAT_MINUTE, new object[]
                    { DC.GetGameText(eGameText.GOT_MONEY), sections[selectSection].bonusCoin.ToString() });
                ChangeText(get_goldie_text, ref ObjectList[(int)ObjectNameType.moneyText]);
                // Shows remaining / total fights, for example 7 / 10 after 3 are used. The text is
                // red when no fights remain (used equals total), else it uses the COLOR_WRITE
                // text.
                String challenge_text01 = DC.GetGameText(eGameText.CHALLENGE_AMOUNT) + DC.GetGameText(eGameText.DIVIDE, new object[] { sections[selectSection].challngeCount - sections[selectSection].currentChallngeCount, sections[selectSection].challngeCount });
                if (sections[selectSection].currentChallngeCount == sections[selectSection].challngeCount)
                {
                    ChangeText(DC.GetGameText(eGameText.COLOR_RED, new object[] { challenge_text01 }), ref ObjectList[(int)ObjectNameType.challngeCount]);
                }
                else
                {
                   ChangeText(DC.GetGameText(eGameText.COLOR_WRITE, new object[] { challenge_text01 }), ref ObjectList[(int)ObjectNameType.challngeCount]);
                 }
                // The same text goes to challngeCount1, which is the copy shown in the
                // repeat-fight layouts.
                String challenge_text02 = challenge_text01;
                if (sections[selectSection].currentChallngeCount == sections[selectSection].challngeCount)
                {
                    ChangeText(DC.GetGameText(eGameText.COLOR_RED, new object[] { challenge_text02 }), ref ObjectList[(int)ObjectNameType.challngeCount1]);
                }
                else
                {
                   ChangeText(DC.GetGameText(eGameText.COLOR_WRITE, new object[] { challenge_text02 }), ref ObjectList[(int)ObjectNameType.challngeCount1]);
                 }




                // An icon ID of -1 means that slot has no bonus item.
                if (sections[selectSection].bounsItemIcon1 == -1)
                {
                    concealBounsItemIcon(ObjectList[(int)ObjectNameType.iconField1], ObjectList[(int)ObjectNameType.bonusName1]);
                }
                else
                {
                    setBounsItemIcon(ObjectList[(int)ObjectNameType.iconField1], sections[selectSection].bounsItemIcon1, ObjectList[(int)ObjectNameType.bonusName1]);

                }
                if (sections[selectSection].bounsItemIcon2 == -1)
                {
                    concealBounsItemIcon(ObjectList[(int)ObjectNameType.iconField2], ObjectList[(int)ObjectNameType.bonusName2]);
                }
                else
                {
                    setBounsItemIcon(ObjectList[(int)ObjectNameType.iconField2], sections[selectSection].bounsItemIcon2, ObjectList[(int)ObjectNameType.bonusName2]);
                }

                ChangeText(DC.GetGameText(eGameText.COST_ENERGY), ref ObjectList[(int)ObjectNameType.enterShadow]);
                ChangeText(sections[selectSection].energyCost.ToString(), ref ObjectList[(int)ObjectNameType.energyCostNum]);

                // Picks the button layout and sets StaticMultiForceNum_WillSendToServer. It must
                // run before UpadatUI_MultiForceEnergyNum, which reads that value; the story ID is
                // read from SafeManager again rather than from storyID.
                SetActive_FightingBtn_Normal_or_MultiForce((int)SafeManager.Instance.Get("TianMing_LastStoryID"), selectSection,
                    sections[selectSection].currentChallngeCount, sections[selectSection].challngeCount, sections[selectSection].energyCost);

                ChangeText(DC.GetGameText(eGameText.COST_ENERGY), ref ObjectList[(int)ObjectNameType.enterShadow_multiForce]);
                ChangeText(sections[selectSection].energyCost.ToString(), ref ObjectList[(int)ObjectNameType.energyCostNum_multiForce]);

                UpadatUI_MultiForceEnergyNum();
            }
        }
         
        // A TianMing_Page value that differs from nowPage is clamped into 1..allPage and shown,
        // and the selection moves to that page's first section: page 3 selects section 16.
        if (SafeManager.Instance.ContainsKey("TianMing_Page") && (int)SafeManager.Instance.Get("TianMing_Page") != nowPage)
        {
            if ((int)SafeManager.Instance.Get("TianMing_Page") > allPage)
            {
                SafeManager.Instance.Set("TianMing_Page", allPage);
            }
            if ((int)SafeManager.Instance.Get("TianMing_Page") < 1)
            {
                SafeManager.Instance.Set("TianMing_Page", 1);
            }
            nowPage = (int)SafeManager.Instance.Get("TianMing_Page");
            setPage(nowPage, allPage);
            SafeManager.Instance.Set("TianMing_LastSection", (nowPage - 1) * 8);
        }

		{//V4.0,section滑式改動
			// The slider reports a 0-based page. Before initialization, the method waits until the
			// slider reports the page in nowPage and then sets isInitOK. After that, a slider page
			// that differs from nowPage becomes the current page and selects its first section.
			int iPage= (int)sectionListTop.SendReviceObjectSlidePage() + 1;
			if(isInitOK)
			{
				if(iPage!=nowPage)
				{
					nowPage = iPage;
					SafeManager.Instance.Set("TianMing_Page", nowPage);
					setPage(nowPage, allPage);
					SafeManager.Instance.Set("TianMing_LastSection", (nowPage - 1) * 8);
				}
 
				// Whether the details are shown depends on the first section of the current page,
				// not on the selected one. A locked or level-limited first section hides the
				// panel, which also stops the detail redraw above.
				bool isLock = sections[(nowPage - 1)*8].currentChallngeCount == -1 || sections[(nowPage - 1)*8].sectionState == 3;
				bool isLevelLimit = sections[(nowPage - 1)*8].levelLimit >(Int32) DC.playerLevel;
				if (isLock || isLevelLimit)
				{
					isShowSectionInfomation = false; 
				}
				else
				{
					isShowSectionInfomation = true;
				}
                setLockSectionInfomation(isShowSectionInfomation);
			}
			else
			{
				if(iPage==nowPage)
				{
					// isInitOK is false in this branch, so this sets it to true.
					isInitOK = !isInitOK;
				}
			}
		}//V4.0   
    }

    /// <summary>
    /// Writes the fight count and its total energy cost onto the usable and gray variants of both
    /// repeat-fight buttons. The larger buttons use Get_MultiForceLeftFightTimes_limitByMax(5), and
    /// the single ones use a cap of 1. Example: cost 6 and a count of 3 shows 18. Needs a valid
    /// selectSection.
    /// </summary>
    public void UpadatUI_MultiForceEnergyNum()
    {
        // A zero count left by SetActive_FightingBtn_Normal_or_MultiForce, which only happens with
        // no fights left, still displays 1.
        int iRealFightNum = Evnenia_Story_SectionList.StaticMultiForceNum_WillSendToServer == 0 ? 1 : Get_MultiForceLeftFightTimes_limitByMax(Evnenia_Story_SectionList.constMax_MultiForceNum);
        ChangeText(string.Format(DC.GetGameText(eGameText.CLEAR_ALL_ENEMYS), iRealFightNum), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.raids_multiForce_off]);
        ChangeText((sections[selectSection].energyCost * iRealFightNum).ToString(), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.raidsTextNum_multiForce_off]);
        ChangeText(DC.GetGameText(eGameText.COST_ENERGY), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.raidsText_multiForce_off]);

        ChangeText(string.Format(DC.GetGameText(eGameText.CLEAR_ALL_ENEMYS), iRealFightNum), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.raids_multiForce]);
        ChangeText((sections[selectSection].energyCost * iRealFightNum).ToString(), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.raidsTextNum_multiForce]);
        ChangeText(DC.GetGameText(eGameText.COST_ENERGY), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.raidsText_multiForce]);

        // The single-fight buttons show at most one fight's cost, because the count is capped at
        // 1.
        int _Temp_iRealFightNumMina = Evnenia_Story_SectionList.StaticMultiForceNum_WillSendToServer == 0?1: Get_MultiForceLeftFightTimes_limitByMax(Evnenia_Story_SectionList.constMax_Once_MultiForceNum);
        ChangeText(DC.GetGameText(eGameText.CLEAR_ALL_ENEMYS_ONE), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.raids_multiForce_off02]);
        ChangeText((sections[selectSection].energyCost * _Temp_iRealFightNumMina).ToString(), ref ObjectList[(int) Evnenia_Story_SectionList.ObjectNameType.raidsTextNum_multiForce_off02]);
        ChangeText(DC.GetGameText(eGameText.COST_ENERGY), ref ObjectList[(int) Evnenia_Story_SectionList.ObjectNameType.raidsText_multiForce_off02]);

		ChangeText(DC.GetGameText(eGameText.CLEAR_ALL_ENEMYS_ONE), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.raids_multiForce02]);
		ChangeText((sections[selectSection].energyCost * _Temp_iRealFightNumMina).ToString(), ref ObjectList[(int) Evnenia_Story_SectionList.ObjectNameType.raidsTextNum_multiForce02]);
		ChangeText(DC.GetGameText(eGameText.COST_ENERGY), ref ObjectList[(int) Evnenia_Story_SectionList.ObjectNameType.raidsText_multiForce02]);
    }

    /// <summary>
    /// Unsubscribes from DC and removes the TianMing_SectionList key that DoStart set; the static
    /// counts and the other SafeManager keys are kept.
    /// </summary>
    public void DoDestroy()
    {
        if (DC != null)
        {
            DC.OnMessageHandle -= OnMessageHandler;
        }
        if (SafeManager.Instance.ContainsKey("TianMing_SectionList"))
        {
            SafeManager.Instance.Remove("TianMing_SectionList");
        }
    }

    /// <summary>
    /// Message codes: 95 finishes the load started by DoStart or resetPage, 104 rechecks the
    /// activity chapter, 184 carries a broadcast type, and 185 refreshes the repeat-fight widgets.
    /// </summary>
    private void OnMessageHandler(Int32 iMsgCode, String iSender, params object[] iObject)
    {
        if (iMsgCode == 95)
        {
            // sectionListTop is bound here, before InitPage, because SetSlide uses it.
            sectionListTop = ObjectList[(int)ObjectNameType.sectionListTop].GetComponent<TeldatiaLayerSlideAndExtern>();
            InitPage();
            DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            TianMingProgressSectionReady = true;
        }
        else if (iMsgCode == 104)
        {
            checkActivityChapterActive();
        }
        else if (iMsgCode == 184){
            // The first argument must be a boxed byte; unboxing any other type throws
            // InvalidCastException.
            byte broadcast_type = (byte)iObject[0];
            eBroadcastType eType = (eBroadcastType)broadcast_type;
            switch (eType)
            {
                // Only the daily reset broadcast is handled; other types fall through and are
                // ignored.
                case eBroadcastType.DailyReset:
                    resetPage();
                    break;
            }
        }
        else if (iMsgCode == 185)
        {
            UpadatUI_MultiForceEnergyNum();
            // Uses selectSection directly, so a section must already have been selected.
            SetActive_FightingBtn_Normal_or_MultiForce((int)SafeManager.Instance.Get("TianMing_LastStoryID"), selectSection, sections[selectSection].currentChallngeCount, sections[selectSection].challngeCount, sections[selectSection].energyCost);
        }
    }
    /// <summary>
    /// Builds the screen from the section progress held in DC: it stores the sections, sets the
    /// fixed texts, hooks up the fight buttons and then lays out the pages. sectionData[0] supplies
    /// the chapter name, so the chapter needs at least one section.
    /// </summary>
    public void InitPage()
    {
        int chapterIndex = (int)SafeManager.Instance.Get("TianMing_LastChapter");
        GetChapterProgressByStoryIDResPacket CP = DC.GetChapterProgressByStoryID(storyID);
        // The chapter ID comes from the chapter progress packet at index TianMing_LastChapter.
        GetSectionProgressByChapterIDResPacket SP = DC.GetSectionProgressByChapterID(CP.chapterIDs[chapterIndex]);
        ChapterData CD = SP.sectionData[0].chapterID;
        sections = SP.sectionData;
        ObjectList[(int)ObjectNameType.backBtn].GetComponent<ButtonExternBase>().SetCommand(typeof(TianMingSectionbackBtn).ToString());
        ObjectList[(int)ObjectNameType.backBtn].AddComponent<Evnenia_Global_Tutorial_Btn>();

        ChangeText(DC.GetGameText(eGameText.BACK), ref ObjectList[(int)ObjectNameType.backBtnText]);
        ChangeText(CD.name, ref ObjectList[(int)ObjectNameType.chapterName]);
        ChangeText(CD.name, ref ObjectList[(int)ObjectNameType.chapterNameShadow]);
        String fightingText = DC.GetGameText(eGameText.CHALLENGE);
        ChangeText(fightingText, ref ObjectList[(int)ObjectNameType.energyCost]);
        ChangeText(fightingText, ref ObjectList[(int)ObjectNameType.energyCost_multiForce]);

        // enterBtn and enterBtn_multiForce reuse their existing TianMingEnterBtnLogic as
        // non-repeat buttons, and both call OnFightingClick.
        TianMingEnterBtnLogic _Temp = ObjectList[(int)ObjectNameType.enterBtn].GetComponent<TianMingEnterBtnLogic>();
		_Temp.Set_isMultiForce(false);
        _Temp.OnClick(OnFightingClick);

        _Temp = ObjectList[(int)ObjectNameType.enterBtn_multiForce].GetComponent<TianMingEnterBtnLogic>();
        _Temp.Set_isMultiForce(false);
        _Temp.OnClick(OnFightingClick);


        // The repeat buttons get a newly added TianMingEnterBtnLogic marked as repeat:
        // onBtn_multiForce calls OnFightingClick with the 5-fight cap, and onBtn_multiForce02
        // calls OnFightingClick02 for one fight.
        _Temp = ObjectList[(int)ObjectNameType.onBtn_multiForce].AddComponent<TianMingEnterBtnLogic>();
        _Temp.Set_isMultiForce(true);
		_Temp.OnClick(OnFightingClick);
		_Temp = ObjectList[(int)ObjectNameType.onBtn_multiForce02].AddComponent<TianMingEnterBtnLogic>();
		_Temp.Set_isMultiForce(true);
        _Temp.OnClick(OnFightingClick02);
        if (!(ObjectList[(int)ObjectNameType.enterBtn].GetComponent<Evnenia_Global_Tutorial_Btn>()))
        {
            ObjectList[(int)ObjectNameType.enterBtn].AddComponent<Evnenia_Global_Tutorial_Btn>();
        }
        // Storing TianMing_LastView releases DoGetMethod's second guard.
        SafeManager.Instance.Set("TianMing_LastView", eTianMingLastPageType.SectionPage);
        SetSlide();
    }

    /// <summary>
    /// Click handler for the normal and larger repeat buttons; it restores the cap before recording
    /// the click.
    /// </summary>
    private void OnFightingClick()
    {
        Current_MultiForceNum = Evnenia_Story_SectionList.constMax_MultiForceNum;//-----正常戰鬥，連續次數為5
        OnFightingClick_Setting();
    }

    /// <summary>
    /// Shared click bookkeeping. It stores the world position of the selected section's icon in
    /// TianMing_LastSectionPosition. When that section is in state 0, it sets TianMing_IsNew, which
    /// the next DoStart turns into isNext so the list moves on to the following new section.
    /// </summary>
    private void OnFightingClick_Setting()
    {
        int lastSelectSection = (int)SafeManager.Instance.Get("TianMing_LastSection");
        int group = lastSelectSection / 8;
        int position = lastSelectSection % 8;
        TeldatiaLayerSlideAndExtern teldatiaLayerSlideAndExtern = (sectionListTop.externObjects[group].transform.FindChild("V_Story_SectionList2")).GetComponent<TeldatiaLayerSlideAndExtern>();
        SafeManager.Instance.Set("TianMing_LastSectionPosition", teldatiaLayerSlideAndExtern.externObjects[position].transform.FindChild("sectionIcon").position);
        if (sections[lastSelectSection].sectionState == 0)
        {
            SafeManager.Instance.Set("TianMing_IsNew", true);
        }
    }
    //連續戰鬥1次
    private void OnFightingClick02()
    {
		// Forces both static counts and the cap to 1, so the request covers one fight, then
		// records the click like the other buttons.
		StaticMultiForceNum_WillSendToServer=1;
		Static_MultiForce_LeftFightTimes_LimitByMax = 1;
		Current_MultiForceNum=Evnenia_Story_SectionList.constMax_Once_MultiForceNum;
		OnFightingClick_Setting();
    }

	/// <summary>
	/// Chooses the button layout and the count for the next repeat request. The count is the
	/// remaining fights capped at Current_MultiForceNum, cut to what energy can pay, and raised to
	/// 1 while any fight is left. Example: 10 allowed and 8 used gives 2; with cost 6 and energy
	/// 10, 12 cannot be paid, so floor(1.67) = 1. Repeat buttons appear only for stories of type 0
	/// to 3 whose selected section is cleared.
	/// </summary>
	private void SetActive_FightingBtn_Normal_or_MultiForce(int iStoryID, int iCurrentSelectSectionIndex, int iCurrentFightTimes, int iMaxFightTimes, int iOneFightNeedEnergyCost)
	{
        StoryData SD = DC.GetStoryData(iStoryID);
		bool isThisStoryNormalType = SD.misstionType.misstionTypeID == 0 || SD.misstionType.misstionTypeID == 1 || SD.misstionType.misstionTypeID == 3 || SD.misstionType.misstionTypeID == 2;
		bool isThisSectionClear = IsThisSectionClear(iStoryID, iCurrentSelectSectionIndex);

        int iMiniCount = iMaxFightTimes- iCurrentFightTimes;     //--剩餘最大次數
        iMiniCount = (iMiniCount >= Current_MultiForceNum) ? Current_MultiForceNum : iMiniCount;
        // Written before the energy check, so it holds the fight limit without regard to energy.
        Static_MultiForce_LeftFightTimes_LimitByMax = iMiniCount;

        int iCanFightTimesByCurrentEnergy =0;
        int _Temp_NeedEnergy = iOneFightNeedEnergyCost * iMiniCount;
        //-----可用能量戰鬥次數
        if (DC.energy >= _Temp_NeedEnergy)
        {
            iCanFightTimesByCurrentEnergy = iMiniCount;
        }
        else
        {
            // Integer floor of energy / cost, e.g. 10 / 6 gives 1.
            float fValue = (float)DC.energy / (float)iOneFightNeedEnergyCost;
            int i = Mathf.FloorToInt(fValue);
            iCanFightTimesByCurrentEnergy = i;
        }

        // After this step, the count can stay 0 only when the current fight count equals the
        // maximum; that is the case in which the gray layout is chosen.
        if (iCurrentFightTimes != iMaxFightTimes )
        {
            if (iCanFightTimesByCurrentEnergy == 0)//不可用能量戰鬥次數=0,則戰鬥次數=1。
            {
                iCanFightTimesByCurrentEnergy = 1;
            }
        }
        StaticMultiForceNum_WillSendToServer = iCanFightTimesByCurrentEnergy;
        if (isThisStoryNormalType && isThisSectionClear)
        {
            //存在複戰按鈕
            if (iCanFightTimesByCurrentEnergy ==0)
            {//複戰按鈕灰色
                SetBtnFuntionKind(eBtnFuntionKind.HaveMultiForceBtn_CanNotUse_Gray);
            }
            else
            {//複戰按鈕紅色
                SetBtnFuntionKind(eBtnFuntionKind.HaveMultiForceBtn_CanUse_Red);
            }
        }
        else
        {//不存在複戰按鈕
            SetBtnFuntionKind(eBtnFuntionKind.No_MultiForceBtn);
        }
	}

	/// <summary>
	/// Reads the state from the progress packet rather than from sections. State 2 counts as
	/// cleared, and an index at or past the end of the state array returns false.
	/// </summary>
	private bool IsThisSectionClear(int iStoryID, int iCurrentSelectSectionIndex)
	{
		int chapterIndex = (int)SafeManager.Instance.Get("TianMing_LastChapter");
		GetChapterProgressByStoryIDResPacket CP = DC.GetChapterProgressByStoryID(iStoryID);
		GetSectionProgressByChapterIDResPacket SP = DC.GetSectionProgressByChapterID(CP.chapterIDs[chapterIndex]);
        if (iCurrentSelectSectionIndex < SP.sectionState.Length)
        {
            return (Int32)SP.sectionState[iCurrentSelectSectionIndex] == 2;//這關屬於已經通關狀態
        }
        else {
            return false;
        }
	}

	/// <summary>
	/// Shows one layout. Red and gray both show the repeat panel and challngeCount1 and hide
	/// enterBtnAct; they differ only in whether the on or the off button pair is visible. The plain
	/// layout hides every repeat button and shows enterBtnAct and challngeCount. Each case writes
	/// the current energy into moveText.
	/// </summary>
	private void SetBtnFuntionKind(eBtnFuntionKind iBtnFuntionKind)
	{
		switch (iBtnFuntionKind)
		{
		case eBtnFuntionKind.HaveMultiForceBtn_CanUse_Red:
            ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.onBtn_multiForce].SetActive(true);
            ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.onBtn_multiForce02].SetActive(true);
            ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.offBtn_multiForce_off].SetActive(false);
            ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.offBtn_multiForce_off02].SetActive(false);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.enterBtnAct1_multiForce].SetActive(true);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.challngeCount1].SetActive(true);
			ChangeText(string.Format(DC.GetGameText(eGameText.NOW_ENERY_VALUE), DC.energy.ToString()), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.moveText]);
            ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.enterBtnAct].SetActive(false);
            // challngeCount is emptied rather than hidden, since challngeCount1 carries the same
            // text in this layout.
            ChangeText("", ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.challngeCount]);
			break;
		case eBtnFuntionKind.HaveMultiForceBtn_CanNotUse_Gray:
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.onBtn_multiForce].SetActive(false);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.onBtn_multiForce02].SetActive(false);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.offBtn_multiForce_off].SetActive(true);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.offBtn_multiForce_off02].SetActive(true);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.enterBtnAct1_multiForce].SetActive(true);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.challngeCount1].SetActive(true);
			ChangeText(string.Format(DC.GetGameText(eGameText.NOW_ENERY_VALUE),DC.energy.ToString()), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.moveText]);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.enterBtnAct].SetActive(false);
            ChangeText("", ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.challngeCount]);
			break;
		case eBtnFuntionKind.No_MultiForceBtn:
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.offBtn_multiForce_off].SetActive(false);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.offBtn_multiForce_off02].SetActive(false);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.onBtn_multiForce].SetActive(false);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.onBtn_multiForce02].SetActive(false);
			ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.enterBtnAct1_multiForce].SetActive(false);
			ChangeText("", ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.challngeCount1]);
            ChangeText(string.Format(DC.GetGameText(eGameText.NOW_ENERY_VALUE), DC.energy.ToString()), ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.moveText]);
            ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.enterBtnAct].SetActive(true);
            ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.challngeCount].SetActive(true);

			break;
		}
	}
    
    /// <summary>
    /// Lays out the pages with one slot for each section whose challenge count is above -1, plus
    /// one more when any section is not, at eight slots per page. Example: 15 sections with 13
    /// playable gives 14 slots, split into 2 pages of 8 and 6. It then picks the page from
    /// TianMing_LastSection.
    /// </summary>
    private void SetSlide()
    {
        int challengeSectionCount = sections.Count((SectionData x) => { return x.currentChallngeCount > -1; });
        bool isHaveBossSection = challengeSectionCount < sections.Length;
        int setpage = challengeSectionCount + (isHaveBossSection ? 1 : 0);//是否含有最後boss關卡，有就加1
        // (n - 1) / 8 + 1 rounds up: 16 slots give 2 pages, 17 give 3.
        sectionListTop.exampleExternObjectCount = (int)((setpage - 1) / 8 + 1);
        sectionListTop.SetExternObjectPosition();
        for (int i = 0; i < sectionListTop.exampleExternObjectCount; i++)
        {
            GameObject V_Story_SectionList = sectionListTop.externObjects[i];
            TeldatiaLayerSlideAndExtern TeldatiaLayerSlideAndExtern = (V_Story_SectionList.transform.FindChild("V_Story_SectionList2")).GetComponent<TeldatiaLayerSlideAndExtern>();
            int viewCount = 0;
            // Full pages hold 8 and the last page holds the rest: with 14 slots, 14 - 16 < 0, so
            // page 1 shows 14 % 8 = 6. At 16 slots the first test already gives 8 for page 1.
            if (setpage - 8 * (i + 1) >= 0)
            {
                viewCount = 8;
            }
            else
            {
                viewCount = setpage % 8;
            }
            TeldatiaLayerSlideAndExtern.exampleExternObjectCount = viewCount;
            TeldatiaLayerSlideAndExtern.SetExternObjectPosition();
            for (int j = 0; j < viewCount; j++)
            {
                // Slot j on page i shows section 8 * i + j, so the slots follow array order.
                SetExternObject(TeldatiaLayerSlideAndExtern.externObjects[j].transform, sections[8 * i + j], sections[8 * i + j].sectionState, 8 * i + j);
            }
        }
        // -1 means no stored selection, so mUnlockSectionCount - 1 is used: section 4 when 5 slots
        // were counted as unlocked.
        if ((int)SafeManager.Instance.Get("TianMing_LastSection") == -1)
        {
            SafeManager.Instance.Set("TianMing_LastSection",(mUnlockSectionCount-1));
        }
        // SetExternObject may have moved TianMing_LastSection, so the page is derived from the
        // stored value after the loop: section 12 gives page 2.
        nowPage = (int)SafeManager.Instance.Get("TianMing_LastSection") / 8 + 1;
        SafeManager.Instance.Set("TianMing_Page", nowPage);
        allPage = (int)((setpage - 1) / 8 + 1);
		setPage(nowPage, allPage);
    }

    /// <summary>
    /// Writes "now / all" and shows only the page buttons and arrows that lead somewhere: none for
    /// a single page, only forward on the first page, only back on the last. It moves the slider
    /// only while TianMing_IsSlide is set, which DoStart sets and this method clears.
    /// </summary>
    private void setPage(int nowPage, int allPage)
    {
        String pageText = nowPage.ToString() + " / " + allPage.ToString();
        ChangeText(pageText, ref ObjectList[(int)ObjectNameType.progressPage]);

        if (allPage <= 1)
        {
            ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(false);
            ObjectList[(int)ObjectNameType.prePageBtn].SetActive(false);
            ObjectList[(int)ObjectNameType.leftArrow].SetActive(false);
            ObjectList[(int)ObjectNameType.rightArrow].SetActive(false);
        }
        else
        {
            if (nowPage <= 1)
            {
                ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(true);
                ObjectList[(int)ObjectNameType.prePageBtn].SetActive(false);
                ObjectList[(int)ObjectNameType.leftArrow].SetActive(false);
                ObjectList[(int)ObjectNameType.rightArrow].SetActive(true);
            }
            else
            {
                if (nowPage >= allPage)
                {
                    ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(false);
                    ObjectList[(int)ObjectNameType.prePageBtn].SetActive(true);
                    ObjectList[(int)ObjectNameType.leftArrow].SetActive(true);
                    ObjectList[(int)ObjectNameType.rightArrow].SetActive(false);
                }
                else
                {
                    ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(true);
                    ObjectList[(int)ObjectNameType.prePageBtn].SetActive(true);
                    ObjectList[(int)ObjectNameType.leftArrow].SetActive(true);
                    ObjectList[(int)ObjectNameType.rightArrow].SetActive(true);
                }
            }
        }
        // The cast needs TianMing_IsSlide to hold a bool; DoStart stores one before any setPage
        // call.
        if ((bool)SafeManager.Instance.Get("TianMing_IsSlide"))
        {
            sectionListTop.MovingToTargetPage(nowPage - 1);
            SafeManager.Instance.Set("TianMing_IsSlide", false);
        }
    }

    /// <summary>
    /// Draws one section slot: the icon (the default quest icon when assetBossIcon is "-1"), the
    /// lock or level overlay, and the button data in TianMingSectionBtnLogic. The lock check wins
    /// over the level limit, and only slots that pass both are counted in mUnlockSectionCount and
    /// show their number.
    /// </summary>
    private void SetExternObject(Transform V_Story_stage, SectionData sectionData, sbyte preSectionState, int number)
    {
       

        Transform new_label = V_Story_stage.FindChild("new");
        Transform section_number = V_Story_stage.FindChild("sectionNumber");
        Transform sectionIcon = V_Story_stage.FindChild("sectionIcon");
        Transform selected_0 = V_Story_stage.FindChild("selected_0");
        Transform selected_1 = V_Story_stage.FindChild("selected_1");
        Transform selected_2 = V_Story_stage.FindChild("selected_2");
        Transform dark = V_Story_stage.FindChild("dark");
        Transform lockIcon = V_Story_stage.FindChild("lockIcon");
        Transform levelNumber = V_Story_stage.FindChild("levelNumber");


        bool isLock = sectionData.currentChallngeCount == -1 || sectionData.sectionState == 3;
        bool isLevelLimit = sectionData.levelLimit >(Int32) DC.playerLevel;

        // Hidden first; only the unlocked branch shows the number again.
        section_number.gameObject.SetActive(false);
        
        if (sectionData.assetBossIcon.Equals("-1"))
        {
            TeldatiaThread.Start(ChangeIconList(new String[]
                   { "quest_icon" }, new GameObject[]
                   { sectionIcon.gameObject }));
        }
        else
        {
            TeldatiaThread.Start(ChangeIconList(new string[]{sectionData.assetBossIcon}, new GameObject[]{sectionIcon.gameObject}));
        }
        sectionIcon.gameObject.SetActive(true);
        selected_0.gameObject.SetActive(false);
        selected_1.gameObject.SetActive(false);
        selected_2.gameObject.SetActive(false);
        if (isLock)
        {
            new_label.gameObject.SetActive(false);
            dark.gameObject.SetActive(true);
            lockIcon.gameObject.SetActive(true);
            levelNumber.gameObject.SetActive(false);
            // The button gets the slot's 0-based section number even when it is locked.
            TianMingSectionBtnLogic tmsbl = V_Story_stage.GetComponent<TianMingSectionBtnLogic>();
            tmsbl.isLock = true;
            tmsbl.sectionNumber = number;
            // Locked and level-limited slots get the ban sound asset.
            V_Story_stage.GetComponent<EffectPlayAudio>().assetID = SoundKey.se_ui_ban;
			// When the section needs a combo skill, releasing the button sends message 130 to the
			// player info module with an unlock tip naming that skill.
			if(sectionData.requireComboSkill != null)
            {
                OnButtonUpDelegateBtnLogic _Temp = this.AddComponent<OnButtonUpDelegateBtnLogic>(V_Story_stage.gameObject);
                _Temp.OnButtonUpHandle = new System.Action(()=>{
                    TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Global_PlayerInfo).ToString(), 130, DC.GetGameText(eGameText.UNLOCK_TIP_ITEM, sectionData.requireComboSkill.name));
                });
            }
        }
        else if (isLevelLimit)
        {
            new_label.gameObject.SetActive(false);
            dark.gameObject.SetActive(true);
            lockIcon.gameObject.SetActive(true);
            levelNumber.gameObject.SetActive(true);
            GameObject t = levelNumber.gameObject;
            ChangeText(DC.GetGameText(eGameText.LEVEL, new object[]{ sectionData.levelLimit.ToString()}),ref t);
            TianMingSectionBtnLogic tmsbl = V_Story_stage.GetComponent<TianMingSectionBtnLogic>();
            tmsbl.isLock = true;
            tmsbl.sectionNumber = number;
            V_Story_stage.GetComponent<EffectPlayAudio>().assetID = SoundKey.se_ui_ban;
        }
        else
        {
            mUnlockSectionCount++;
            new_label.gameObject.SetActive(sectionData.sectionState == 0);

            // With isNext set, the state-0 section right after the stored one becomes the
            // selection once, and the page follows it. Clearing isNext stops later slots from
            // advancing again. Example: stored section 6 and slot 7 in state 0 moves the selection
            // to 7.
            if (sectionData.sectionState == 0 && (int)SafeManager.Instance.Get("TianMing_LastSection") == number - 1 && isNext)
            {
                isNext = false;
                SafeManager.Instance.Set("TianMing_LastSection", number);
                nowPage = (int)SafeManager.Instance.Get("TianMing_LastSection") / 8 + 1;
                SafeManager.Instance.Set("TianMing_Page", nowPage);
            }
            dark.gameObject.SetActive(false);
            lockIcon.gameObject.SetActive(false);
            levelNumber.gameObject.SetActive(false);
            section_number.gameObject.SetActive(true);
            GameObject t = section_number.gameObject;
            // Stories of mission type 3 label their slots with the section name; the others show
            // number + 1, turning the 0-based index into a 1-based label.
            if (sectionData.chapterID.storyID.misstionType.misstionTypeID == 3)
            {
                ChangeText(sectionData.sectionName, ref t);
            }
            else
            {
                ChangeText(DC.NumberConvertToText(number + 1), ref t);
            }
			TianMingSectionBtnLogic tmsbl = V_Story_stage.GetComponent<TianMingSectionBtnLogic>();
			tmsbl.isLock = false;
			tmsbl.sectionNumber = number;
        }
    }

    /// <summary>
    /// Shows or hides the detail panel. DoGetMethod passes isShowSectionInfomation, so true means
    /// show. The fight buttons change only when the value differs from the previous call: false
    /// hides them all and clears moveText, and true rebuilds them through
    /// SetActive_FightingBtn_Normal_or_MultiForce for selectSection.
    /// </summary>
    private void setLockSectionInfomation(Boolean isLock)
    {
        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.WhiteBg01].SetActive(isLock);
        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.WhiteBg02].SetActive(isLock);
        if (mLast_ObjActiveState != isLock)
        {
            mLast_ObjActiveState = isLock;
            if (!isLock)
            {
                ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.onBtn_multiForce].SetActive(isLock);
                ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.onBtn_multiForce02].SetActive(isLock);
                ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.offBtn_multiForce_off].SetActive(isLock);
                ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.offBtn_multiForce_off02].SetActive(isLock);
                ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.challngeCount1].SetActive(isLock);
                ChangeText("", ref ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.moveText]);
                ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.enterBtnAct1_multiForce].SetActive(isLock);
                ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.enterBtnAct].SetActive(isLock);
            }
            else
            {
                // selectSection must be a valid index when the panel reappears.
                SetActive_FightingBtn_Normal_or_MultiForce((int)SafeManager.Instance.Get("TianMing_LastStoryID"), selectSection, sections[selectSection].currentChallngeCount, sections[selectSection].challngeCount, sections[selectSection].energyCost);
            }
        }

        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.iconField1].SetActive(isLock);
        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.iconField2].SetActive(isLock);
        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.bonusName1].SetActive(isLock);
        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.bonusName2].SetActive(isLock);
        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.sectionDescription].SetActive(isLock);
        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.expText].SetActive(isLock);
        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.moneyText].SetActive(isLock);
        ObjectList[(int)Evnenia_Story_SectionList.ObjectNameType.challngeCount].SetActive(isLock);
    }

    /// <summary>
    /// Fills one bonus field with a goods item: it hides the dark cover, loads the small icon,
    /// writes the name and points the field's review button at that goods ID. The frame depends on
    /// the type: weapon, armor and blood jade use the quality background, soul cards use the soul
    /// background, and plain items hide the frame; any other type leaves the frame as it was.
    /// </summary>
    private void setBounsItemIcon(GameObject iconField, int goodsID, GameObject bonusName)
    {
        // Needs the global_goods_prefab child that DoGetMethod adds before any details are drawn.
        GameObject icon_dim = iconField.transform.FindChild("global_goods_prefab").FindChild("goodsDark").gameObject;
        icon_dim.SetActive(false);

        BagGoods BD = EquipItemProxy.GetGoods(goodsID);

        GameObject icon = iconField.transform.FindChild("global_goods_prefab").FindChild("goods").gameObject;
        icon.SetActive(true);
        TeldatiaThread.Start(ChangeIconList(new string[]{BD.GetDetailProxy().assetLittleIcon}, new GameObject[]{icon}));

        bonusName.SetActive(true);
        ChangeText(BD.GetDetailProxy().name, ref bonusName);

        OpenReviewBtnLogic s = iconField.GetComponent<OpenReviewBtnLogic>();
        s.Target = OpenReviewBtnLogic.eTarget.GoToGoodsReview;
        s.SetObjects(new object[] { goodsID });

        /***
         * Weapon  
         * Item    
         * Armor   
         * BloodJade
         * SoulCard 
         */
        switch (BD.GetGoodsType())
        {
            
            case eItemType.Weapon:
            case eItemType.Armor:
            case eItemType.BloodJade:
                GameObject qualityFrame = iconField.transform.FindChild("global_goods_prefab").FindChild("qualityFrame").gameObject;
                qualityFrame.SetActive(true);
                
                TeldatiaThread.Start(ChangeIconList(new string[]{BD.GetDetailProxy().quality.assetQualityBack}, new GameObject[]{qualityFrame}));
                break;
            case eItemType.SoulCard:
                GameObject soulQualityFrame = iconField.transform.FindChild("global_goods_prefab").FindChild("qualityFrame").gameObject;
                soulQualityFrame.SetActive(true);
                
                TeldatiaThread.Start(ChangeIconList(new string[]{BD.GetDetailProxy().quality.assetQualitySoulBack}, new GameObject[]{soulQualityFrame}));
                break;
            case eItemType.Item:
                GameObject itemFrame = iconField.transform.FindChild("global_goods_prefab").FindChild("qualityFrame").gameObject;
                itemFrame.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Empties a bonus field: the dark cover goes on, the icon and frame go off, the name is
    /// cleared and hidden, and the review target is set to None.
    /// </summary>
    private void concealBounsItemIcon(GameObject iconField, GameObject bonusName)
    {
        GameObject icon_dim = iconField.transform.FindChild("global_goods_prefab").FindChild("goodsDark").gameObject;
        icon_dim.SetActive(true);

        GameObject icon = iconField.transform.FindChild("global_goods_prefab").FindChild("goods").gameObject;
        icon.SetActive(false);
        
        GameObject qualityFrame = iconField.transform.FindChild("global_goods_prefab").FindChild("qualityFrame").gameObject;
        qualityFrame.SetActive(false);
        
        ChangeText(string.Empty, ref bonusName);
        
        bonusName.SetActive(false);

        OpenReviewBtnLogic s = iconField.GetComponent<OpenReviewBtnLogic>();
        s.Target = OpenReviewBtnLogic.eTarget.None;
    }


    /// <summary>
    /// For stories of mission type 2, asks the service whether the activity's last chapter is still
    /// active. If it is not, a dialog is shown whose confirm command is ChangeView2Chapter. Called
    /// from DoStart and on message 104.
    /// </summary>
    private void checkActivityChapterActive()
    {
        if (SD.misstionType.misstionTypeID == 2 && !DC.tianMingService.IsActivityLastChapterActive(storyID))
        {
            DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.CAN_NOT_CHALLENGE_TIME_OVER), DC.GetGameText(eGameText.CONFIRM), typeof(ChangeView2Chapter).ToString(), string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
        }
    }

    /// <summary>
    /// Maps a child object name to its ObjectNameType slot; each member from backBtn to
    /// raidsText_multiForce_off02 has a case. Two names differ from their members: chapterTitleName
    /// fills chapterName, and V_Story_SectionListTop fills sectionListTop.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "backBtn":
                return (int)ObjectNameType.backBtn;

            case "backBtnText":
                return (int)ObjectNameType.backBtnText;

            case "chapterTitleName":
                return (int)ObjectNameType.chapterName;

            case "chapterNameShadow":
                return (int)ObjectNameType.chapterNameShadow;

            case "V_Story_SectionListTop":
                return (int)ObjectNameType.sectionListTop;

            case "sectionDescription":
                return (int)ObjectNameType.sectionDescription;

            case "expText":
                return (int)ObjectNameType.expText;

            case "moneyText":
                return (int)ObjectNameType.moneyText;

            case "enterBtn":
                return (int)ObjectNameType.enterBtn;

            case "challngeCount":
                return (int)ObjectNameType.challngeCount;

            case "energyCost":
                return (int)ObjectNameType.energyCost;

            case "energyCostNum":
                return (int)ObjectNameType.energyCostNum;

            case "enterShadow":
                return (int)ObjectNameType.enterShadow;

            case "iconField1":
                return (int)ObjectNameType.iconField1;

            case "iconField2":
                return (int)ObjectNameType.iconField2;

            case "bonusName1":
                return (int)ObjectNameType.bonusName1;

            case "bonusName2":
                return (int)ObjectNameType.bonusName2;

            case "prePageBtn":
                return (int)ObjectNameType.prePageBtn;

            case "nextPageBtn":
                return (int)ObjectNameType.nextPageBtn;

            case "progressPage":
                return (int)ObjectNameType.progressPage;

            case "leftArrow":
                return (int)ObjectNameType.leftArrow;

            case "rightArrow":
                return (int)ObjectNameType.rightArrow;
			case "bookIcon":
				return (int)ObjectNameType.bookIcon;
            case "enterBtnAct":
                return (int)ObjectNameType.enterBtnAct;
            case "enterBtnAct1_multiForce":
                return (int)ObjectNameType.enterBtnAct1_multiForce;
            case "moveText":
                return (int)ObjectNameType.moveText;
            case "enterBtn_multiForce":
                return (int)ObjectNameType.enterBtn_multiForce;
            case "energyCostNum_multiForce":
                return (int)ObjectNameType.energyCostNum_multiForce;
            case "energyCost_multiForce":
                return (int)ObjectNameType.energyCost_multiForce;
            case "enterShadow_multiForce":
                return (int)ObjectNameType.enterShadow_multiForce;
            case "challngeCount1":
                return (int)ObjectNameType.challngeCount1;
            case "offBtn_multiForce_off":
                return (int)ObjectNameType.offBtn_multiForce_off;
            case "onBtn_multiForce":
                return (int)ObjectNameType.onBtn_multiForce;
            case "raids_multiForce_off":
                return (int)ObjectNameType.raids_multiForce_off;
            case "raidsText_multiForce_off":
                return (int)ObjectNameType.raidsText_multiForce_off;
            case "raidsTextNum_multiForce_off":
                return (int)ObjectNameType.raidsTextNum_multiForce_off;
            case "raids_multiForce":
                return (int)ObjectNameType.raids_multiForce;
            case "raidsText_multiForce":
                return (int)ObjectNameType.raidsText_multiForce;
            case "raidsTextNum_multiForce":
                return (int)ObjectNameType.raidsTextNum_multiForce;
            case "WhiteBg01":
                return (int)ObjectNameType.WhiteBg01;
            case "WhiteBg02":
                return (int)ObjectNameType.WhiteBg02;
			case "onBtn_multiForce02":
				return (int)ObjectNameType.onBtn_multiForce02;
			case "raids_multiForce02":
				return (int)ObjectNameType.raids_multiForce02;
			case "raidsText_multiForce02":
				return (int)ObjectNameType.raidsText_multiForce02;
			case "raidsTextNum_multiForce02":
				return (int)ObjectNameType.raidsTextNum_multiForce02;
			case "offBtn_multiForce_off02":
				return (int)ObjectNameType.offBtn_multiForce_off02;
			case "raids_multiForce_off02":
				return (int)ObjectNameType.raids_multiForce_off02;
			case "raidsTextNum_multiForce_off02":
				return (int)ObjectNameType.raidsTextNum_multiForce_off02;
			case "raidsText_multiForce_off02":
				return (int)ObjectNameType.raidsText_multiForce_off02;
            // Any other name gets None (-1), which is not a valid ObjectList index.
            default:
                return (int)ObjectNameType.None;
        }
    }
}
