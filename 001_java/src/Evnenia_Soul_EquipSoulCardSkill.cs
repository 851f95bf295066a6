/*
 * Lists the combo skills a partner can equip, split into active and passive sets and paged six at
 * a time, and sends the equip request to the server. Tab buttons choose the set and page buttons
 * move NowPage. UpdateComboList rebuilds each page, and its clone-complete callback binds one
 * entry per clone, then waits for every icon before sliding the page in. An equip click sends a
 * ChangeSoulCardRequestCommand and shows a loading text. The reply returns through
 * OnMessageHandle, where ShowDailog reports an error, asks for confirmation when other partners
 * already hold the skill, or lets the screen close.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class Evnenia_Soul_EquipSoulCardSkill : Evnenia_Base_Display, IDataCenterAdhesives
{
    enum eObjName : int
    {
        None = -1,
        Global_ExitBtn = 0,
        TitleName,
        TitleNameShadow,
        Btn_ActiveSkill,
        Btn_PassiveSkill,
        EquipSkillContentList,
        PageLayer,
        Btn_PrePage,
        Btn_NextPage,
        ProgressPage,
        QBtn,
        MAX
    }

    enum eBtnName : int
    {
        None = -1,
        Btn_IconText = 0,
        Btn_IconTextShadow,
        Btn_IconSelected,
        Btn_EquipBtn,
        Btn_EquipText,
        Btn_EquipText_Shadow,
        Btn_ChingBtn,
        Btn_ChingText,
        Btn_ChingText_Shadow,
        MAX
    }

    GameObject[] _objectsFromUI = new GameObject[(int)eObjName.MAX];
    GameObject[] _btnObj = new GameObject[(int)eBtnName.MAX];
    /// <summary>
    /// One slot per clone on a page, sized to MAX_PAGE_COUNT, which is also the most clones
    /// UpdateComboList asks for.
    /// </summary>
    GameObject[] _btnObjforEquip = new GameObject[6];
    GameObject[] _btnObjforSwitch = new GameObject[6]; 

    const int SELECT_SKILL_1 = 0;
    const int SELECT_SKILL_2 = 1;
    const int MAX_PAGE_COUNT = 6; //페이지당 최대 리스트 개수

    /// <summary>
    /// Points at activeComboData or passiveComboData, whichever tab is current; paging and clone
    /// binding index into it.
    /// </summary>
    ComboSkillData[] comboList;
    ComboSkillData[] activeComboData;
    ComboSkillData[] passiveComboData;

    TeldatiaLayerSlideAndExtern _cloneContent_list;

    Evnenia_Soul_EquipState InstanceOfEvnenia_Soul_EquipState;

    /// <summary>
    /// The partner's active combo skill taken just before a request; it is stored under
    /// Soul_Card_Change_Skill when the change succeeds.
    /// </summary>
    ComboSkillData _oldComboSkillData;

    //ListBox안의 리스트 오브젝트 (아이템)
    GameObject _equipSkillContentList;

    GameObject _btnActiveSelected;
    GameObject _btnPassiveSelected;

    int SelectSkillType; // 0: active, 1: passive.
    int NowPage;
    int partnerPackId;

    /// <summary>
    /// Combo skill ID of the latest equip click, kept so ShowDailog can save it for the
    /// confirmation commands.
    /// </summary>
    int requestComboSkill;

    /// <summary>
    /// Set by ShowDailog. When true, a server reply does not close the screen.
    /// </summary>
    bool isNotChangeComboSkillDirectly;

    public Evnenia_Soul_EquipSoulCardSkill() { }

    public void DoStart(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
        this.SetUpData(iDataCenter, iAttentionData, iTargetObject);

        FindGameObject(ref _objectsFromUI, iTargetObject);

        setPlayInfoAndGlobalButtonOpenOrClose(Switch.Close);

        // Subscribed before any request can be sent, and removed in DoDestroy so a closed screen
        // receives no more replies.
        DC.OnMessageHandle += OnMessageHandle;

        SetInitailData();

        // Sent after SetInitailData, so the button already carries its EventHandlerBtnLogic with
        // SELECT_SKILL_1 when the message arrives.
        _objectsFromUI[(int)eObjName.Btn_ActiveSkill].SendMessage(EffectStatus.ButtonUp.ToString());
    }

    public void DoGetMethod(GameObject iTargetObject, System.Object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
        DC.soulCardService.RemoveNewComboSkillList();

        var _assetModule = TeldatiaGUIManager.Instance.GetAssetModule();
        // Releases all assets held by the GUI asset module, if one exists.
        if (_assetModule != null) _assetModule.UnloadAll();
    }

    void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((eMsgCode)iMsgCode)
        {
            // Both reply codes share one path. The loading text closes first, then ShowDailog sets
            // isNotChangeComboSkillDirectly, which decides whether the screen stays open for an
            // error or a confirmation dialog.
            case eMsgCode.ChangeSoulCardRequestRes:
            case eMsgCode.ChangeSoulCardRes:
                DC.GetDialogController().CloseLoading();

                ShowDailog(iMsgCode, iObject);

                if (isNotChangeComboSkillDirectly) return;

                // Reached only on a clean success: the previous skill and an OK flag are left in
                // SafeManager, the exit button is pressed by message, and the equip-state screen
                // resets its combo skill.
                SafeManager.Instance.Set("Soul_Card_Change_Skill", _oldComboSkillData);
                SafeManager.Instance.Set("Soul_Card_Changed_Ok", true);
                _objectsFromUI[(int)eObjName.Global_ExitBtn].SendMessage(EffectStatus.ButtonUp.ToString(), SendMessageOptions.DontRequireReceiver);
                InstanceOfEvnenia_Soul_EquipState.RestComboSkill();
                break;
                    
            default:
                break;
        }
    }

    void SetInitailData()
    {
        _equipSkillContentList = _objectsFromUI[(int)eObjName.EquipSkillContentList];
        _cloneContent_list = _equipSkillContentList.GetComponent<TeldatiaLayerSlideAndExtern>();
        activeComboData = DC.soulCardService.GetActiveComboSkillDataCanEquip();
        passiveComboData = DC.soulCardService.GetPassiveComboSkillDataCanEquip();

        // Unboxing cast, which throws if no int was stored under this key before the screen
        // opened.
        partnerPackId = (int)SafeManager.Instance.Get("Role_List_PackID");
        // Takes the first TeldatiaAdhesives under the parent. If its adhesive is not an
        // Evnenia_Soul_EquipState, the reference is null and the success path in OnMessageHandle
        // throws.
        InstanceOfEvnenia_Soul_EquipState = TargetObject.transform.parent.gameObject.GetComponentInChildren<
            TeldatiaAdhesives>()._IDataCenterAdhesives
            as Evnenia_Soul_EquipState;

        _objectsFromUI[(int)eObjName.QBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
        ChangeText(DC.GetSubFunctionData(eSubFunction.ComboSkill).name, ref _objectsFromUI[(int)eObjName.TitleName]);
        ChangeText(DC.GetSubFunctionData(eSubFunction.ComboSkill).name, ref _objectsFromUI[(int)eObjName.TitleNameShadow]);

        // _btnObj is shared scratch space that each FindGameObject call overwrites, so each tab's
        // selected marker is copied out right after its own search.
        FindGameObject(ref _btnObj, _objectsFromUI[(int)eObjName.Btn_ActiveSkill], GetEnumFromStringForBtn);
        _btnActiveSelected = _btnObj[(int)eBtnName.Btn_IconSelected];
        ChangeText(DC.GetGameText(eGameText.ACTIVE_COMBOSKILL), ref _btnObj[(int)eBtnName.Btn_IconText]);
        ChangeText(DC.GetGameText(eGameText.ACTIVE_COMBOSKILL), ref _btnObj[(int)eBtnName.Btn_IconTextShadow]);

        FindGameObject(ref _btnObj, _objectsFromUI[(int)eObjName.Btn_PassiveSkill], GetEnumFromStringForBtn);
        _btnPassiveSelected = _btnObj[(int)eBtnName.Btn_IconSelected];
        ChangeText(DC.GetGameText(eGameText.PASSIVE_COMBOSKILL), ref _btnObj[(int)eBtnName.Btn_IconText]);
        ChangeText(DC.GetGameText(eGameText.PASSIVE_COMBOSKILL), ref _btnObj[(int)eBtnName.Btn_IconTextShadow]);

        //ComboSkill Type버튼 이벤트 핸들러 추가하기
        EventHandlerBtnLogic eventBtnLogic = this.AddComponent<EventHandlerBtnLogic>(_objectsFromUI[(int)eObjName.Btn_ActiveSkill]);
        // Both tabs share OnChangeSkillClick and differ only in EnterValue, SELECT_SKILL_1 or
        // SELECT_SKILL_2, which that handler compares.
        eventBtnLogic.OnClickHandler = OnChangeSkillClick;
        eventBtnLogic.EnterValue = SELECT_SKILL_1;
        //ComboSkill Type버튼 이벤트 핸들러 추가하기
        eventBtnLogic = this.AddComponent<EventHandlerBtnLogic>(_objectsFromUI[(int)eObjName.Btn_PassiveSkill]);
        eventBtnLogic.OnClickHandler = OnChangeSkillClick;
        eventBtnLogic.EnterValue = SELECT_SKILL_2;

        //앞으로 보내는 버튼 이벤트 핸들러 추가
        eventBtnLogic = this.AddComponent<EventHandlerBtnLogic>(_objectsFromUI[(int)eObjName.Btn_PrePage]);
        // The page buttons ignore their value; their handlers only step NowPage.
        eventBtnLogic.OnClickHandler = OnPrePageClick;
        //뒤로 보내는 버튼 이벤트 핸들러 추가
        eventBtnLogic = this.AddComponent<EventHandlerBtnLogic>(_objectsFromUI[(int)eObjName.Btn_NextPage]);
        eventBtnLogic.OnClickHandler = OnNextPageClick;
    }

    void OnChangeSkillClick(int iValue)
    {
        // Any value other than SELECT_SKILL_1 shows the passive highlight and loads the passive
        // list.
        switchToSelectActiveBtn(iValue == SELECT_SKILL_1);
        SetupComboList(iValue);
    }

    void switchToSelectActiveBtn(bool state)
    {
        _btnActiveSelected.SetActive(state);
        _btnPassiveSelected.SetActive(!state);
    }

    void OnEquipClick(int _valueOfComboId)
    {
        // Type 0x00 marks the first request; the give-up command resends the same request with
        // 0x01.
        var _requestChangeComboSkillType = (byte)0x00;

        requestComboSkill = _valueOfComboId;
        // Read before the request is sent, so the success path can store which skill was replaced.
        _oldComboSkillData = DC.GetPartner(partnerPackId).GetActiveComboSkill();

        // The first equip also completes the ComboSkillEquip tutorial step and clears the
        // CardEquip new mark.
        if (DC.IsFunctionNew(eSubFunction.CardEquip))
        {
            ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), new object[] { (int)eStepTutorialSub.ComboSkillEquip });
            DC.RemoveFunctionNew(eSubFunction.CardEquip);
        }
        
        ExceCommand(typeof(ChangeSoulCardRequestCommand).ToString(), new object[] { partnerPackId, requestComboSkill, _requestChangeComboSkillType });

        //대기 텍스트
        NpcChatData _npcWaitingData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 7);
        var _waitingTalk = _npcWaitingData == null ? string.Empty : _npcWaitingData.context;
        DC.GetDialogController().ShowLoading(_waitingTalk);
    }

    void OnPrePageClick(int iValue)
    {
        // There is no bounds check here; NowPage stays in range because UpdateArrow hides the
        // previous button on page 0 and the next button on the last page.
        NowPage--;
        _equipSkillContentList.SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);
        UpdateComboList(comboList, NowPage);
    }

    void OnNextPageClick(int iValue)
    {
        NowPage++;
        _equipSkillContentList.SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);
        UpdateComboList(comboList, NowPage);
    }

    void SetupComboList(int iSelectSkill)
    {
        // Switching tabs always restarts at page 0.
        NowPage = 0;
        comboList = iSelectSkill == SELECT_SKILL_1 ? activeComboData : passiveComboData;
        UpdateComboList(comboList, NowPage);//0페이지로 업데이트
    }

    protected void UpdateComboList(ComboSkillData[] iComboList, int iNowPage, int iPageCount = 0)
    {
        //몇 페이지가 나와야할까계
        int PageMaxCount = iComboList.Length / MAX_PAGE_COUNT;
        if (iComboList.Length % MAX_PAGE_COUNT > 0) PageMaxCount++;
        // Added here and removed at the end of SlideListCreateFinished, so the callback is
        // attached only while a rebuild is pending.
        _cloneContent_list.AddCompleteListener(SlideListCreateFinished);
        // Clones to create are 0 for an empty list, the remainder on the last page, and 6
        // otherwise. With 14 skills, page 2 gets 14 - 6*2 = 2 and pages 0 and 1 get 6.
        _cloneContent_list.exampleExternObjectCount = 
            iComboList.Length == 0 ? 0 :
            iNowPage == PageMaxCount - 1 ? iComboList.Length - (MAX_PAGE_COUNT * iNowPage) : MAX_PAGE_COUNT;
        _cloneContent_list.SetExternObjectPosition();

        // Uses the field NowPage, which every caller has already set to the page it passes in.
        UpdateArrow(_cloneContent_list, NowPage, PageMaxCount);
    }

    void SlideListCreateFinished(bool iStatus)
    {
        EquipComboSkillContenSetting _contentSetting;
        OpenReviewBtnLogic _openReviewBtnLogic;
        EventHandlerBtnLogic _eventBtnLogic;

        ComboSkillData comboSkillData;

        GameObject _objectList;

        // Clone i shows comboList[NowPage*6 + i]; on page 2 of 14 skills that is entries 12 and
        // 13.
        int _updateOffeset = NowPage * MAX_PAGE_COUNT;

        for (int i = 0, length = _cloneContent_list.externObjects.Length; i < length; i++)
        {
            comboSkillData = comboList[_updateOffeset + i];

            _objectList = _cloneContent_list.externObjects[i];

            // Refills the shared _btnObj from this clone's children. The equip and switch buttons
            // are copied into per-slot arrays before the next clone overwrites it.
            FindGameObject(ref _btnObj, _objectList, GetEnumFromStringForBtn);
            _btnObjforEquip[i] = _btnObj[(int)eBtnName.Btn_EquipBtn];
            _btnObjforSwitch[i] = _btnObj[(int)eBtnName.Btn_ChingBtn];

            this.AddComponent<Evnenia_Global_Tutorial_Btn>(_btnObjforEquip[i]);

            _eventBtnLogic = this.AddComponent<EventHandlerBtnLogic>(_btnObjforEquip[i]);
            // The combo skill ID travels as EnterValue, which is how OnEquipClick learns which
            // skill to request.
            _eventBtnLogic.EnterValue = comboSkillData.comboSkillID;
            _eventBtnLogic.OnClickHandler = OnEquipClick;

            ChangeText(DC.GetGameText(eGameText.EQUIP), ref _btnObj[(int)eBtnName.Btn_EquipText]);
            ChangeText(DC.GetGameText(eGameText.EQUIP), ref _btnObj[(int)eBtnName.Btn_EquipText_Shadow]);

            _btnObjforEquip[i].SetActive(true);
            _btnObjforSwitch[i].SetActive(false);

            _contentSetting = this.AddComponent<EquipComboSkillContenSetting>(_cloneContent_list.externObjects[i]);
            // Entries are drawn in the Finish state with no extra text; the last argument flags
            // skills the soul card service reports as new.
            _contentSetting.SetUpDataForUI(
                comboList[_updateOffeset + i].assetLittleIcon, 
                comboList[_updateOffeset + i].name,
                comboList[_updateOffeset + i].quality.assetQualityComboSkill,
                comboSkillData.description,
                eComboSkillState.Finish, 
                string.Empty,
                DC.soulCardService.IsNewCombo(comboSkillData));
            _openReviewBtnLogic = 
                this.AddComponent<OpenReviewBtnLogic>(
                _cloneContent_list.externObjects[i]);
            // Tapping the entry opens the combo skill review for the same comboList element.
            _openReviewBtnLogic.Target = OpenReviewBtnLogic.eTarget.GoToComboSkillReview;
            _openReviewBtnLogic.SetObjects(
                comboList[_updateOffeset + i]
                );
        }

        _cloneContent_list.RemoveCompleteListener(SlideListCreateFinished);

        //내부 리스트 Create 끝났는지 체크하는 로직
        TeldatiaThread.Start(CreateListFinished());
    }

    IEnumerator CreateListFinished()
    {
        // Waits one frame, then blocks on each clone in turn until its icon load is done, so the
        // slide-in starts only when every icon on the page is ready.
        yield return null;
        for (int i = 0; i < _cloneContent_list.externObjects.Length; i++)
        {
            var _contentSetting = _cloneContent_list.externObjects[i].GetComponent<EquipComboSkillContenSetting>();
            _cloneContent_list.externObjects[i].AddComponent<Evnenia_Global_Tutorial_Btn>();
            while (!_contentSetting.IsLoadIconFinished) yield return null;
        }

        _cloneContent_list.CheckAllChildPosition();
        var sequence = _cloneContent_list.GetComponent<TeldatiaLayerSequence>();
        sequence.SequenceMovingIn(()=> 
        {
            // Touch input is switched on only after the slide-in sequence completes.
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
        });
    }

    void UpdateArrow(TeldatiaLayerSlideAndExtern _cloneContent_list, int newPageIndex = -1, int nowPageCount = 1)
    {
        if (_cloneContent_list != null)
        {
            // -1 means ask the slide list for its current page; this screen always passes NowPage
            // instead.
            int nowPage = newPageIndex == -1 ? (int)_cloneContent_list.SendReviceObjectSlidePage() : newPageIndex;
            // With one page or none, the page layer is hidden. Otherwise the text is 1-based, so
            // index 1 of 3 pages shows 2 and 3 in the DIVIDE text.
            if (nowPageCount > 1)
            {
                _objectsFromUI[(int)eObjName.PageLayer].SetActive(true);
                ChangeText(DC.GetGameText(eGameText.DIVIDE, (nowPage + 1).ToString(), nowPageCount.ToString()),
                    ref _objectsFromUI[(int)eObjName.ProgressPage]);
                if (nowPage > 0)
                    _objectsFromUI[(int)eObjName.Btn_PrePage].SetActive(true);
                else
                    _objectsFromUI[(int)eObjName.Btn_PrePage].SetActive(false);

                if (nowPage == nowPageCount - 1)
                    _objectsFromUI[(int)eObjName.Btn_NextPage].SetActive(false);
                else
                    _objectsFromUI[(int)eObjName.Btn_NextPage].SetActive(true);
            }
            else
            {
                _objectsFromUI[(int)eObjName.PageLayer].SetActive(false);
            }
        }
    }

    void ShowDailog(params object[] iArgs)
    {
        // iArgs holds the message code followed by the handler's object array, so the second
        // element carries the server payload.
        var _resultMsgCode = (eMsgCode)(int)iArgs[(int)Index.OfFirstData];

        var _serverData = iArgs[(int)Index.OfSecondData];
        var _errorState = Error_Code.Success;
        var _arrayFromServer = new int[0];

        /* 서버에서 넘어온 정보 해체 */
        _errorState = (Error_Code)((object[])_serverData)[(int)Index.OfFirstData];
        // Only the request reply carries a second element, the pack IDs of partners already
        // holding this skill. For ChangeSoulCardRes the array stays empty, so the screen closes.
        if (_resultMsgCode == eMsgCode.ChangeSoulCardRequestRes) _arrayFromServer = (int[])((object[])_serverData)[(int)Index.OfSecondData];

        // Any code above Success is an error. Connection and crypto failures show a dialog with
        // the code, parse errors are silent, and other codes throw; each handled error keeps the
        // screen open.
        if (_errorState > Error_Code.Success)
        {
            switch (_errorState)
            {
                case Error_Code.Fail_Connect:
                case Error_Code.Crypto_Failed:
                    DC.GetDialogController().ShowDialog(
                        DC.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        DC.GetGameText(eGameText.MSG_C_ERROR_CODE, (byte)_errorState),
                        string.Empty,
                        string.Empty);
                    break;

                case Error_Code.Response_Parsing_Error:
                    break;

                default:
                    throw new ArgumentException("Not define this ErrorCode");
            }

            isNotChangeComboSkillDirectly = Switch.Open;
            return;
        }

        var _lengthAlreadyEquipSoulCard = _arrayFromServer.Length;        

        if (_lengthAlreadyEquipSoulCard > 0)
        {
            var _builder = new StringBuilder();
            var _ok = DC.GetGameText(eGameText.EQUIP);
            var _okString = typeof(GUI_EquipComboSkillBtnCommand).ToString();
            var _cancel = DC.GetGameText(eGameText.CANCEL);
            var _cancelString = typeof(GUI_GiveUpEquipComboSkillBtnCommand).ToString();
            var _title = DC.GetGameText(eGameText.COMBO_SKILL_EQUIP);
            string _eachPartnerName = default(string);

            isNotChangeComboSkillDirectly = Switch.Open;

            // Saved for whichever command the dialog runs; both commands read these keys and
            // remove them.
            SafeManager.Instance.Set("Partner_PackId", partnerPackId);
            SafeManager.Instance.Set("ComboID", requestComboSkill);

            _builder.Append(DC.GetGameText(eGameText.MSG_C_COMBO_SKILL_CARD));

            // The first name is appended as is and each later one through the STRING_COMMA text;
            // the closing question follows the loop.
            for (var i = 0; i < _lengthAlreadyEquipSoulCard; i++)
            {
                _eachPartnerName = DC.GetPartner(_arrayFromServer[i]).detail.name;
                if (i != 0) _builder.Append(DC.GetGameText(eGameText.STRING_COMMA, _eachPartnerName));
                else _builder.Append(_eachPartnerName);
            }

            _builder.Append(DC.GetGameText(eGameText.MSG_C_ALREADY_EQUIP_CHECK_CONTINUE));

            // The cancel button runs GUI_GiveUpEquipComboSkillBtnCommand and the equip button runs
            // GUI_EquipComboSkillBtnCommand.
            DC.GetDialogController().ShowDialog(_title, _builder.ToString(), _cancel, _cancelString, _ok, _okString);
        }
        else isNotChangeComboSkillDirectly = Switch.Close;
    }

    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "Global_ExitBtn":
                return (int)eObjName.Global_ExitBtn;

            case "titleName":
                return (int)eObjName.TitleName;

            case "titleNameShadow":
                return (int)eObjName.TitleNameShadow;

            case "btn_skill1":
                return (int)eObjName.Btn_ActiveSkill;

            case "btn_skill2":
                return (int)eObjName.Btn_PassiveSkill;

            case "V_Soul_EquipSkill_ListBox":
                return (int)eObjName.EquipSkillContentList;

            case "pageLayer":
                return (int)eObjName.PageLayer;

            case "prePageBtn":
                return (int)eObjName.Btn_PrePage;

            case "nextPageBtn":
                return (int)eObjName.Btn_NextPage;

            case "progressPage":
                return (int)eObjName.ProgressPage;

            case "Global_QBtn":
                return (int)eObjName.QBtn;

            default:
                return (int)eObjName.None;
        }
    }

    int GetEnumFromStringForBtn(string inStr)
    {
        // Used for both tab buttons and every list clone; all results land in the shared _btnObj
        // array.
        switch (inStr)
        {
            case "iconText":
                return (int)eBtnName.Btn_IconText;

            case "iconTextShadow":
                return (int)eBtnName.Btn_IconTextShadow;

            case "selected":
                return (int)eBtnName.Btn_IconSelected;

            case "equipBtn":
                return (int)eBtnName.Btn_EquipBtn;

            case "equipText":
                return (int)eBtnName.Btn_EquipText;

            case "equipText_Shadow":
                return (int)eBtnName.Btn_EquipText_Shadow;

            case "chingBtn":
                return (int)eBtnName.Btn_ChingBtn;

            case "chingText":
                return (int)eBtnName.Btn_ChingText;

            case "chingText_Shadow":
                return (int)eBtnName.Btn_ChingText_Shadow;

            default:
                return (int)eBtnName.None;
        }
    }
}
