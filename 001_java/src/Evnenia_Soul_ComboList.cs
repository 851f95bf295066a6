/*
 * Shows combo skills as a paged list of six entries, switching between active and passive combos
 * through two tab buttons. DoStart loads both combo arrays once, wires the tabs, page arrows and
 * back button, then opens the active tab by sending ButtonUp to it. Each tab or page change runs
 * UpdateComboList, which sizes the slide list for the page and registers SlideListCreateFinished.
 * That callback fills every slot and starts CreateListFinished, which waits for icons before
 * playing the move-in and turning touch back on. NowPage, SelectSkillType and comboList are shared
 * by these steps and must be set before UpdateComboList runs.
 */
using LorleRa.MyExt;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Extension;

public class Evnenia_Soul_ComboList : Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Slot order of m_objectList, filled by GetEnumFromString from scene object names.
	/// </summary>
	public enum eObjName
	{
		None = -1,

        backBtn,
		backBtnText,
		btn_skill1,
		btn_skill2,
		prePageBtn,
		nextPageBtn,
		progressPage,
		pageLayer,
		comboList,
		titleName,
        titleNameShadow,
        Global_FTitle,
		V_Soul_ComboSkill_TView,
        combo_stageRoot,
        questBtn,
		MAX,
	}

    /// <summary>
    /// Child slots of each tab button, matched by GetButtonFromString.
    /// </summary>
    enum ePageButtonName
    {
        None = -1,
        iconText,
        iconTextShadow,
        selected,
        MAX,
    };

	private const int SELECT_SKILL_1 = 0;
	private const int SELECT_SKILL_2 = 1;
    /// <summary>
    /// Entries per page; SlideListCreateFinished uses it to find a page's first entry.
    /// </summary>
    private const int maxPageCount = 6;

	private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
	private GameObject[] m_skill1_button = new GameObject[(int)ePageButtonName.MAX];
	private GameObject[] m_skill2_button = new GameObject[(int)ePageButtonName.MAX];

	private TeldatiaLayerSlideAndExtern item_list;

    /// <summary>
    /// Array of the open tab, either activeComboData or passiveComboData.
    /// </summary>
    private ComboSkillData[] comboList;
    private ComboSkillData[] activeComboData;
    private ComboSkillData[] passiveComboData;

	/// <summary>
	/// SELECT_SKILL_1 or SELECT_SKILL_2; decides whether slots get a view-skill button.
	/// </summary>
	private int SelectSkillType;
    /// <summary>
    /// Zero-based page of comboList on screen.
    /// </summary>
    private int NowPage;

	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		SetUpData(iDataCenter, iAttentionData , iTargetObject);
		FindGameObject(ref m_objectList, iTargetObject);
		FindGameObject(ref m_skill1_button, m_objectList[(int)eObjName.btn_skill1], GetButtonFromString);
		FindGameObject(ref m_skill2_button, m_objectList[(int)eObjName.btn_skill2], GetButtonFromString);

        activeComboData = DC.soulCardService.GetAllActiveComboSkillDataOrderByQuality();
        passiveComboData = DC.soulCardService.GetAllPassiveComboSkillDataOrderByQuality();
		item_list = m_objectList[(int)eObjName.comboList].GetComponent<TeldatiaLayerSlideAndExtern>();

        setPlayInfoAndGlobalButtonOpenOrClose(Switch.Close);

        NowPage = 0;

		SetupStaticData();
        // Sends ButtonUp to the active tab so the list is first filled through that button.
        m_objectList[(int)eObjName.btn_skill1].SendMessage(EffectStatus.ButtonUp.ToString());
	}

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // When Space is pressed the combo list receives ButtonDown; DontRequireReceiver avoids an
        // error if no component handles it.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            m_objectList[(int)eObjName.comboList].SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);
        }
    }

    public void DoDestroy()
    {
        // Clears the service's list of new combos when the screen closes, as OnBackClick does.
        DC.soulCardService.RemoveNewComboSkillList();

        ITeldatiaAssetModule assetModule = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>();

        if (assetModule != null)
            assetModule.UnloadAll();
    }

	private void SetupStaticData()
	{
        //-- Change TextUI	
		ChangeText(DC.GetGameText(eGameText.BACK), ref m_objectList[(int)eObjName.backBtnText]);
		ChangeText(DC.GetGameText(eGameText.ACTIVE_COMBOSKILL), ref m_skill1_button[(int)ePageButtonName.iconText]);
        ChangeText(DC.GetGameText(eGameText.ACTIVE_COMBOSKILL), ref m_skill1_button[(int)ePageButtonName.iconTextShadow]);
        ChangeText(DC.GetGameText(eGameText.PASSIVE_COMBOSKILL), ref m_skill2_button[(int)ePageButtonName.iconText]);
        ChangeText(DC.GetGameText(eGameText.PASSIVE_COMBOSKILL), ref m_skill2_button[(int)ePageButtonName.iconTextShadow]);
        
        //-- add BtmLogic
        EventHandlerBtnLogic btnlogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.btn_skill1]);
		btnlogic.OnClickHandler = OnSkill1Click;

		btnlogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.btn_skill2]);
		btnlogic.OnClickHandler = OnSkill2Click;

		btnlogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.prePageBtn]);
		btnlogic.OnClickHandler = OnPrePageClick;

		btnlogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.nextPageBtn]);
		btnlogic.OnClickHandler = OnNextPageClick;

		btnlogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.backBtn]);
		btnlogic.OnClickHandler = OnBackClick;

		ChangeText(DC.GetSubFunctionData(eSubFunction.ComboSkill).name, ref m_objectList[(int)eObjName.titleName]);
        ChangeText(DC.GetSubFunctionData(eSubFunction.ComboSkill).name, ref m_objectList[(int)eObjName.titleNameShadow]);

        // The quest button is shown only when isAllWeb_Switch is true.
        m_objectList[(int)eObjName.questBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
	}

	private void SetupComboList(int iSelectSkill)
	{
        // Any value other than SELECT_SKILL_1 picks the passive array.
        comboList = iSelectSkill == SELECT_SKILL_1 ? activeComboData : passiveComboData;
        UpdateComboList(comboList, NowPage);
	}

    protected void UpdateComboList(ComboSkillData[] iComboList, int iNowPage, int iPageCount = 0)
    {
        // This local shadows the class constant and holds the page count. Example: 13 entries give
        // 2, plus 1 for the remainder, so 3 pages; 12 entries give 2; an empty list still counts
        // as 1 page.
        int maxPageCount = (int)(iComboList.Length / 6);

        if (iComboList.Length % 6 > 0 || iComboList.Length == 0)
            ++maxPageCount;

        // Passes NowPage rather than iNowPage; every caller here passes NowPage for both.
        UpdateArrow(item_list, NowPage, maxPageCount);

        // Registered before the layout call; SlideListCreateFinished removes it again when it
        // runs.
        item_list.AddCompleteListener(SlideListCreateFinished);

        // The last page holds the remainder and every other page holds 6. Example: 13 entries on
        // page 2 give 13 - 12 = 1 slot; an empty list on page 0 gives 0.
        item_list.exampleExternObjectCount = iNowPage == maxPageCount - 1 ? iComboList.Length - 6 * iNowPage : 6;
        item_list.SetExternObjectPosition();
    }

    public void SlideListCreateFinished(bool iStatus)
    {
        item_list.RemoveCompleteListener(SlideListCreateFinished);

        ComboSkillData _comboSkillData;
        SkillData _skillData;
        string _progress_str = string.Empty;
        // First entry of the page, using the class constant 6: page 2 starts at entry 12, and slot
        // i shows entry 12 + i.
        int _content_pageIndex = NowPage * maxPageCount;

        for (int i = 0; i < item_list.externObjects.Length; i++)
        {
            _comboSkillData = comboList[_content_pageIndex + i];
            _skillData = _comboSkillData.skillID;

            eComboSkillState _state = _comboSkillData.GetState();
            
            // Non and Collection show collected over required cards and Finish shows the finish
            // text; any other state keeps the string from the previous slot because _progress_str
            // is declared outside the loop.
            switch (_state)
            {
                case eComboSkillState.Non:
                    _progress_str = DC.GetGameText(eGameText.DIVIDE, _comboSkillData.GetCollectionCount(), _comboSkillData.GetRequestCardCount());
                    break;
                case eComboSkillState.Collection:
                    _progress_str = DC.GetGameText(eGameText.DIVIDE, _comboSkillData.GetCollectionCount(), _comboSkillData.GetRequestCardCount());
                    break;
                case eComboSkillState.Finish:
                    _progress_str = DC.GetGameText(eGameText.COMBO_SKILL_FINISH);
                    break;
            }

            // Holds everything the slot displays: icon, name, description, state, progress, new
            // mark and quality frame.
            ComboSkillContentSetting _contentSetting = AddComponent<ComboSkillContentSetting>(item_list.externObjects[i]);
			_contentSetting.SetupData(comboList[_content_pageIndex + i].assetLittleIcon, comboList[_content_pageIndex + i].name, 
            _comboSkillData.description, _state, _progress_str, DC.soulCardService.IsNewCombo(_comboSkillData), comboList[_content_pageIndex + i].quality.assetQualityComboSkill);

            // Tapping the slot opens the combo skill review for this entry.
            OpenReviewBtnLogic tButtonLogic = AddComponent<OpenReviewBtnLogic>(item_list.externObjects[i]);
			tButtonLogic.Target = OpenReviewBtnLogic.eTarget.GoToComboSkillReview;
            tButtonLogic.SetObjects(comboList[_content_pageIndex + i]);

			// The view-skill button is found by this fixed child path, which the slot prefab must
			// keep.
			GameObject obj_ViewSkillBtn = item_list.externObjects[i].transform.Find("L_Soul_ComboSkill_ListContent2/viewSkillBtn").gameObject;

			// Only active combos get a working view-skill button, linked to the overlay view and
			// stage root from m_objectList.
			if(SelectSkillType == SELECT_SKILL_1)
			{
                obj_ViewSkillBtn.SetActive(true);
				ComboSkillCheck tComboCheck = AddComponent<ComboSkillCheck>( obj_ViewSkillBtn );
                tComboCheck.enabled = true;

				tComboCheck.csd = comboList[_content_pageIndex + i];
                tComboCheck.setAsset();
				tComboCheck.V_Soul_ComboSkill_TView = m_objectList[(int)eObjName.V_Soul_ComboSkill_TView];
                tComboCheck.combo_stageRoot = m_objectList[(int)eObjName.combo_stageRoot];
			}
			else
			{
				obj_ViewSkillBtn.SetActive(false);
			}
        }

        // The finishing work runs as a coroutine so it can wait across frames for icons.
        TeldatiaThread.Start(this.CreateListFinished());
    }
    private IEnumerator CreateListFinished()
    {
        yield return null;
        for (int i = 0; i < item_list.externObjects.Length; i++)
        {
            ComboSkillContentSetting _contentSetting = item_list.externObjects[i].GetComponent<ComboSkillContentSetting>();

            // Waits on each slot in turn until its icon has loaded, so the move-in starts only
            // once all are ready.
            while (_contentSetting.IsLoadIconFinished == false)
                yield return null;
        }
        item_list.CheckAllChildPosition();
        TeldatiaLayerSequence sequence = item_list.GetComponent<TeldatiaLayerSequence>();
        sequence.SequenceMovingIn(delegate()
        {
            // Touch is turned back on only when the move-in sequence completes.
            TeldatiaGUIManager.Instance.SetTouchStatus( true );
        });
    }

	protected void UpdateArrow(TeldatiaLayerSlideAndExtern item_list, int newPageIndex = -1, int nowPageCount = 1)
	{
		if(item_list != null)
		{
			// -1 asks the slide list for its current page; otherwise the given page is used.
			int nowIndex = newPageIndex == -1 ? (int)item_list.SendReviceObjectSlidePage() : newPageIndex;

			// With more than one page the layer shows page over total, hiding the previous arrow
			// on the first page and the next arrow on the last. Example: index 0 of 3 shows 1/3
			// with only the next arrow.
			if(nowPageCount > 1)
			{
				m_objectList[(int)eObjName.pageLayer].SetActive(true);
				ChangeText(DC.GetGameText(eGameText.DIVIDE, (nowIndex+1).ToString(), nowPageCount.ToString()), ref m_objectList[(int)eObjName.progressPage] );

				if(nowIndex > 0)
				{
					m_objectList[(int)eObjName.prePageBtn].SetActive(true);
				}
				else
				{
					m_objectList[(int)eObjName.prePageBtn].SetActive(false);
				}

				if(nowIndex == nowPageCount-1)
				{
					m_objectList[(int)eObjName.nextPageBtn].SetActive(false);
				}
				else
				{
					m_objectList[(int)eObjName.nextPageBtn].SetActive(true);
				}
			}
			else
			{
				// A single page hides the whole page layer.
				m_objectList[(int)eObjName.pageLayer].SetActive(false);
			}
		}
	}

	//>>--- ButtonEvent ---

	private void OnSkill1Click(int iValue)
	{
		m_skill1_button[(int)ePageButtonName.selected].SetActive(true);
		m_skill2_button[(int)ePageButtonName.selected].SetActive(false);
        NowPage = 0;
		// Set before SetupComboList because SlideListCreateFinished reads SelectSkillType.
		SelectSkillType = SELECT_SKILL_1;
		SetupComboList(SELECT_SKILL_1);
	}

	private void OnSkill2Click(int iValue)
	{
		m_skill1_button[(int)ePageButtonName.selected].SetActive(false);
		m_skill2_button[(int)ePageButtonName.selected].SetActive(true);
        NowPage = 0;
        // Set before SetupComboList because SlideListCreateFinished reads SelectSkillType.
        SelectSkillType = SELECT_SKILL_2;
		SetupComboList(SELECT_SKILL_2);
	}

	public void OnPrePageClick(int iValue)
	{
		// Not bounds-checked here; the range rests on UpdateArrow hiding this button on the first
		// page.
		NowPage--;

		m_objectList[(int)eObjName.comboList].SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);	
		// Scrolls the list back to its start before the new page is laid out.
		m_objectList[(int)eObjName.comboList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>().MovingToStart( true );
		
		UpdateComboList(comboList, NowPage);
	}

	public void OnNextPageClick(int iValue)
	{
		// Kept in range by UpdateArrow hiding the next arrow on the last page.
		NowPage++;

		m_objectList[(int)eObjName.comboList].SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);
		m_objectList[(int)eObjName.comboList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>().MovingToStart( true );

		UpdateComboList(comboList, NowPage);
	}
	
	public void OnBackClick(int iValue)
	{
		DC.soulCardService.RemoveNewComboSkillList();
	}

	//<<---

	//>>--- Util ---

	private int GetButtonFromString(string inStr)
	{
		switch(inStr)
		{
		case "iconText":
			return (int)ePageButtonName.iconText;
        case "iconTextShadow":
			return (int)ePageButtonName.iconTextShadow;
		case "selected":
			return (int)ePageButtonName.selected;
		default: 
			return (int)ePageButtonName.None;
		}
	}

	/// <summary>
	/// Scene names differ from slot names for comboList, combo_stageRoot and questBtn; unknown
	/// names give None.
	/// </summary>
	protected override int GetEnumFromString(string inStr)
	{
		switch(inStr)
		{
		case "backBtn":
			return (int)eObjName.backBtn;
		case "backBtnText":
			return (int)eObjName.backBtnText;
		case "btn_skill1":
			return (int)eObjName.btn_skill1;
		case "btn_skill2":
			return (int)eObjName.btn_skill2;
		case "prePageBtn":
			return (int)eObjName.prePageBtn;
		case "nextPageBtn":
			return (int)eObjName.nextPageBtn;
		case "progressPage":
			return (int)eObjName.progressPage;
		case "pageLayer":
			return (int)eObjName.pageLayer;
		case "V_Soul_ComboSkill_ListBox":
			return (int)eObjName.comboList;
		case "titleName":
			return (int)eObjName.titleName;
        case "titleNameShadow":
            return (int)eObjName.titleNameShadow;
        case "Global_FTitle":
            return (int)eObjName.Global_FTitle;
		case "V_Soul_ComboSkill_TView":
			return (int)eObjName.V_Soul_ComboSkill_TView;
        case "L_combo_stageRoot":
            return (int)eObjName.combo_stageRoot;
        case "Global_QBtn":
            return (int)eObjName.questBtn;
        default: 
			return (int)eObjName.None;
		}
    }
}
