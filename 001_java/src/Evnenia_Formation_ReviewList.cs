/*
 * Shows the player's owned formations as a paged list of up to six items and lets the player equip
 * one. DoStart caches named children, subscribes to DC's OnMessageHandle and calls
 * UpdateFormationCount, which sizes the slide list for nowPage. When the slide script reports its
 * items are ready, SlideListCreateFinished fills them and plays the move-in sequence. Touch input
 * stays disabled from the start of a rebuild until ListMoveInFinished. Equipping sends
 * FormationExchangeCommand and waits for NET_RESPONSE_FORMATION_CHANGE, which either refreshes the
 * equip buttons or shows an error dialog.
 */
using UnityEngine;

class Evnenia_Formation_ReviewList : Evnenia_Base_Display, IDataCenterAdhesives
{
	public enum eObjName
	{
		None					= -1,
		titleText, 	//	= 0 
		titleTextShadow, 	//	= 1 
		pageLayer, 	//	= 2 
		prePageBtn, 	//	= 3 
		nextPageBtn, 	//	= 4 
		pageText, 	//	= 5 
		CheckListTop, 	//	= 6 
		MAX, 	//	= 7 
	}

	private GameObject[] m_objectList		= new GameObject[(int) Evnenia_Formation_ReviewList.eObjName.MAX];

    /// <summary>
    /// Items per page: page p shows entries p*6 to p*6+5 of the owned-formation list.
    /// </summary>
    private const int maxPageCoount = 6;
    /// <summary>
    /// Set while an equip request is outstanding so that further clicks are ignored. It is cleared
    /// when the response arrives, whatever its code.
    /// </summary>
    private bool bIsEquiping = false;
    /// <summary>
    /// Zero-based index of the page shown; nowPageCount is the total computed in
    /// UpdateFormationCount.
    /// </summary>
    private int nowPage = 0;
    private int nowPageCount = 0;

    /// <summary>
    /// The AttentionData values checked here. Lineup selects the view title and lineup mode for the
    /// item buttons; any other value gets the equip title.
    /// </summary>
    private const string FormationPage = "Formation";
    private const string LineupPage = "Lineup";

	#region IDataCenterAdhesives
	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		SetUpData(iDataCenter, iAttentionData, iTargetObject);
		
		FindGameObject(ref m_objectList, iTargetObject);
		// Unsubscribed again in DoDestroy.
		DC.OnMessageHandle += OnDCMessageHandler;

        UpdateFormationCount();
		if (AttentionData == FormationPage)
			SetupStaticData( DC.GetGameText(eGameText.FORMATION_EQUIP_TITLE) );
		else if (AttentionData == LineupPage)
			SetupStaticData( DC.GetGameText(eGameText.FORMATION_VIEW_TITLE) );
		else
			SetupStaticData( DC.GetGameText(eGameText.FORMATION_EQUIP_TITLE) );

		// Page buttons are wired to handlers that change nowPage and rebuild the list.
		EventHandlerBtnLogic ebl = this.AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.prePageBtn]);
		ebl.OnClickHandler = OnPrePageClick;
		ebl = this.AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.nextPageBtn]);
		ebl.OnClickHandler = OnNextPageClick;
    }
	
	public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
	}
	
	public void DoDestroy()
	{
		DC.OnMessageHandle -= OnDCMessageHandler;
	}
	#endregion

	private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
	{
		// Only the formation-change response is handled, and iObject[0] must be the result code
		// boxed as sbyte.
		if (iMsgCode == (int)eMsg.NET_RESPONSE_FORMATION_CHANGE)
		{
            sbyte rCode = (sbyte)iObject[0];


			// The loading dialog and the equip guard are released before the code is checked, so a
			// failure still lets the player retry.
			DC.GetDialogController().CloseLoading();
            bIsEquiping = false;

            if (rCode == (sbyte)ReturnCode.CODE_OK)
            {
                // On success only the equip buttons are refreshed; the list is not rebuilt.
                UpdateEquipState();
                return;
            }
            switch (rCode)
            {
              case (sbyte)eERR.FORMATION_NOT_EXIST:
                    DC.GetDialogController().ShowDialog(
                    DC.GetGameText(eGameText.FORMATION_EQUIP_TITLE),
                    DC.GetGameText(eGameText.FORMATION_ERROR_DATA),
                        DC.GetGameText(eGameText.CONFIRM),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        0
                        );
                    break;
                case (sbyte)eERR.FORMATION_NOT_OWNED:
                    DC.GetDialogController().ShowDialog(
                    DC.GetGameText(eGameText.FORMATION_EQUIP_TITLE),
                    DC.GetGameText(eGameText.FORMATION_ERROR_DATA),
                        DC.GetGameText(eGameText.CONFIRM),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        0
                        );
                    break;
                // A formation in cooldown gets the wait message. Every other failure shows the
                // data-error message.
                case (sbyte)eERR.FORMATION_IN_CD:
                    DC.GetDialogController().ShowDialog(
                   DC.GetGameText(eGameText.FORMATION_EQUIP_TITLE),
                   DC.GetGameText(eGameText.FORMATION_ERROR_WAIT),
                       DC.GetGameText(eGameText.CONFIRM),
                       string.Empty,
                       string.Empty,
                       string.Empty,
                       string.Empty,
                       0
                       );
                    break;
                default:
                    DC.GetDialogController().ShowDialog(
                    DC.GetGameText(eGameText.FORMATION_EQUIP_TITLE),
                    DC.GetGameText(eGameText.FORMATION_ERROR_DATA),
                        DC.GetGameText(eGameText.CONFIRM),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        0
                        );
                    break;
            }
        }
	}

    public void UpdateFormationCount()
    {
        // Touch stays off until ListMoveInFinished runs, or until the empty-list branch below
        // turns it back on.
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        TeldatiaLayerSlideAndExtern slideScript = m_objectList[(int)eObjName.CheckListTop].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
		// The list is scrolled back and emptied before the new item count is applied.
		slideScript.MovingToStart(true);
        slideScript.exampleExternObjectCount = 0;
        slideScript.SetExternObjectPosition();

        FormationData[] hfdl = DC.formationService.GetHasFormationDataList();
        if (hfdl == null || hfdl.Length <= 0)
        {
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            UpdateArrow(slideScript,nowPage);
            return;
        }

        // Ceiling division: 14 formations give 14/6 = 2, plus one for the remainder of 2, so 3
        // pages.
        nowPageCount = hfdl.Length / maxPageCoount;
        if (hfdl.Length % maxPageCoount > 0)
            nowPageCount++;

        // Registered before the count is applied; SlideListCreateFinished removes the listener
        // again once it is called.
        slideScript.AddCompleteListener(SlideListCreateFinished);

        // The last page holds the remainder. With 14 formations, page 2 gets 14 - 6*2 = 2 items,
        // and pages 0 and 1 get 6 each.
        slideScript.exampleExternObjectCount = (nowPage == nowPageCount - 1) ? (hfdl.Length - maxPageCoount * nowPage) : maxPageCoount;

        slideScript.SetExternObjectPosition();
    }

    public void SlideListCreateFinished(bool iStatus)
    {
        FormationData[] hfdl = DC.formationService.GetHasFormationDataList();
        if (hfdl == null || hfdl.Length == 0)
            return;

		TeldatiaLayerSlideAndExtern slideScript = m_objectList[(int)eObjName.CheckListTop].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();

		slideScript.RemoveCompleteListener(SlideListCreateFinished);

        // Offset of this page's first item in the owned list; on-screen item i is hfdl[allIndex +
        // i].
        int allIndex = nowPage * maxPageCoount;

        // -1 when nothing is equipped, so that no item is marked as current.
        int nowFormationID = DC.formationService.FormationDataNow == null ? -1 : DC.formationService.FormationDataNow.formationID;
        for (int i = 0; i < slideScript.externObjects.Length; i++)
        {
            #region ExternObjectList
            FormationItemSetting fis = this.AddComponent<FormationItemSetting>(slideScript.externObjects[i]);
            Formation formationInfo = DC.formationService.GetFormationInfo(hfdl[allIndex + i].formationID);

            bool isNow = formationInfo.id == nowFormationID;

            // For each of the three skill slots, an empty slot shows the level at which it opens,
            // taken from the formation data ID in that slot. An ID of -1 shows the NON text
            // instead.
            int[] skillLevelList = formationInfo.GetOpenSkillLevelID();
            string openSkillLevel1 = skillLevelList[0] != -1 ? DC.GetGameText(eGameText.FORMATION_EFFECT_NOT_SUPPORT, DC.formationService.GetFormationData(skillLevelList[0]).Level) : DC.GetGameText(eGameText.NON);
            string openSkillLevel2 = skillLevelList[1] != -1 ? DC.GetGameText(eGameText.FORMATION_EFFECT_NOT_SUPPORT, DC.formationService.GetFormationData(skillLevelList[1]).Level) : DC.GetGameText(eGameText.NON);
            string openSkillLevel3 = skillLevelList[2] != -1 ? DC.GetGameText(eGameText.FORMATION_EFFECT_NOT_SUPPORT, DC.formationService.GetFormationData(skillLevelList[2]).Level) : DC.GetGameText(eGameText.NON);

            // The name text is coloured by quality and followed by the level. The button reads
            // ALREADY_EQUIP for the equipped formation and EQUIP otherwise, and the flag after it
            // is false only for the equipped one.
            fis.SetItemData(
                formationInfo.detail.assetLittleIcon,
                formationInfo.detail.quality.assetQualityFormation,
                DC.GetGameText(Evnenia_Base_Display.GetEquipQualityColor((eEquipQuality)formationInfo.detail.quality.qualityTypeID), formationInfo.detail.name) + DC.GetGameText(eGameText.LEVEL, formationInfo.detail.Level),
                formationInfo.detail.description,
                (formationInfo.detail.frontSkillID != null) ? formationInfo.detail.frontSkillID.shortDescription : openSkillLevel1,
                (formationInfo.detail.middleSkillID != null) ? formationInfo.detail.middleSkillID.shortDescription : openSkillLevel2,
                (formationInfo.detail.backSkillID != null) ? formationInfo.detail.backSkillID.shortDescription : openSkillLevel3,
                isNow ? DC.GetGameText(eGameText.ALREADY_EQUIP) : DC.GetGameText(eGameText.EQUIP),
                AttentionData == LineupPage,
                !isNow,
                formationInfo.detail.Level,
				formationInfo.GetOpenSkillLevel(),
				false
                );
                // pack_id is handed over together with OnEquipClick as the value the click
                // reports.
                fis.SetEquipCallback(OnEquipClick, formationInfo.pack_id);

                OpenReviewBtnLogic btnLogic = slideScript.externObjects[i].GetComponent<OpenReviewBtnLogic>();
                // Each item's review button is pointed at the skill review for this formation.
                btnLogic.Target = OpenReviewBtnLogic.eTarget.GoToSkillReview;
				btnLogic.SetObjects(formationInfo);
        }
        #endregion
        UpdateArrow(slideScript,nowPage);

        TeldatiaLayerSequence seqScript = m_objectList[(int)eObjName.CheckListTop].GetComponent<TeldatiaLayerSequence>();
		// ListMoveInFinished re-enables touch once the list has moved in.
		seqScript.SequenceMovingIn(ListMoveInFinished);
    }

	protected void UpdateArrow(TeldatiaLayerSlideAndExtern item_list, int newPageIndex = -1)
	{
		if (item_list == null) return;
		// -1 means the page is read from the slide script; otherwise the given page is adopted.
		nowPage = newPageIndex == -1 ? (int)item_list.SendReviceObjectSlidePage() : newPageIndex;

        if (nowPageCount > 1)
        {
            m_objectList[(int)eObjName.pageLayer].SetActive(true);
            // The page text is one-based: index 0 of 3 pages shows 1 and 3 through the DIVIDE
            // text, with the previous button hidden and the next button shown.
            ChangeText(DC.GetGameText(eGameText.DIVIDE, (nowPage + 1).ToString(), nowPageCount.ToString()), ref m_objectList[(int)eObjName.pageText], false);
            if (nowPage > 0)
                m_objectList[(int)eObjName.prePageBtn].SetActive(true);
            else
                m_objectList[(int)eObjName.prePageBtn].SetActive(false);

            if (nowPage == nowPageCount - 1)
                m_objectList[(int)eObjName.nextPageBtn].SetActive(false);
            else
                m_objectList[(int)eObjName.nextPageBtn].SetActive(true);
        }
        else
        {
            // With one page or none, the whole page layer is hidden.
            m_objectList[(int)eObjName.pageLayer].SetActive(false);
        }
	}

    public void ListMoveInFinished()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    /// <summary>
    /// Refreshes only each visible item's equip button after a successful change. It uses the same
    /// page offset as SlideListCreateFinished.
    /// </summary>
    private void UpdateEquipState()
    {
        FormationData[] hfdl = DC.formationService.GetHasFormationDataList();
        if (hfdl == null || hfdl.Length == 0)
            return;

		TeldatiaLayerSlideAndExtern slideScript = m_objectList[(int)eObjName.CheckListTop].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();

		slideScript.RemoveCompleteListener(SlideListCreateFinished);

        int allIndex = nowPage * maxPageCoount;

        for (int i = 0; i < slideScript.externObjects.Length; i++)
        {
            FormationItemSetting fis = this.AddComponent<FormationItemSetting>(slideScript.externObjects[i]);
            Formation formationInfo = DC.formationService.GetFormationInfo(hfdl[allIndex + i].formationID);
            // A null current formation counts as nothing equipped.
            bool isNow = DC.formationService.FormationDataNow == null ? false : formationInfo.id == DC.formationService.FormationDataNow.formationID;

            fis.SetEquipButton(AttentionData == LineupPage, isNow ? DC.GetGameText(eGameText.ALREADY_EQUIP) : DC.GetGameText(eGameText.EQUIP), !isNow);
        }
    }

    public void OnEquipClick(int iValue)
    {
        // Clicks are ignored while a request is pending.
        if (bIsEquiping)
            return;
        bIsEquiping = true;

        NpcChatData ncActive = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eTIPS_TYPE.LOADING_FORMATION);
        // The loading text is a random NPC tip for formation loading, or empty when none is found.
        string textValue = ncActive != null ? ncActive.context : string.Empty;
        DC.GetDialogController().ShowLoading(textValue);

		// iValue is passed on as the command argument, and the reply arrives in
		// OnDCMessageHandler.
		ExceCommand(typeof(FormationExchangeCommand).ToString(), iValue);
    }

    public void OnPrePageClick(int iValue)
    {
        // The page is changed before the move-out, and UpdateFormationCount rebuilds the list for
        // it when the sequence ends. UpdateArrow hides this button on the first page.
        nowPage--;
        m_objectList[(int)eObjName.CheckListTop].SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);
        m_objectList[(int)eObjName.CheckListTop].GetComponentInChildren<TeldatiaLayerSlideAndExtern>().MovingToStart(true);

        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        TeldatiaLayerSequence seqScript = m_objectList[(int)eObjName.CheckListTop].GetComponent<TeldatiaLayerSequence>();
        seqScript.SequenceMovingOut(UpdateFormationCount);
    }

    public void OnNextPageClick(int iValue)
    {
        // Mirror of OnPrePageClick; UpdateArrow hides this button on the last page.
        nowPage++;
        m_objectList[(int)eObjName.CheckListTop].SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);
        m_objectList[(int)eObjName.CheckListTop].GetComponentInChildren<TeldatiaLayerSlideAndExtern>().MovingToStart(true);

        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        TeldatiaLayerSequence seqScript = m_objectList[(int)eObjName.CheckListTop].GetComponent<TeldatiaLayerSequence>();
        seqScript.SequenceMovingOut(UpdateFormationCount);
    }

    #region Private
	private void SetupStaticData(string iTitleText)
	{
		// The title is written to both the text and its shadow copy.
		ChangeText(iTitleText, ref m_objectList[(int)eObjName.titleText], false);
		ChangeText(iTitleText, ref m_objectList[(int)eObjName.titleTextShadow], false);
    }
    #endregion
	#region GetEnum
	protected override int GetEnumFromString(string inStr)
	{
		switch (inStr)
		{
		case "titleText":			return (int)eObjName.titleText;
		case "titleTextShadow":		return (int)eObjName.titleTextShadow;
		case "pageLayer":			return (int)eObjName.pageLayer;
		case "prePageBtn":			return (int)eObjName.prePageBtn;
		case "nextPageBtn":			return (int)eObjName.nextPageBtn;
		// The object named progressPage fills the pageText slot.
		case "progressPage":		return (int)eObjName.pageText;
		// Both list box names map to the CheckListTop slot, so either layout works with this
		// class.
		case "V_Formation_CheckListBox":		return (int)eObjName.CheckListTop;
		case "V_Lineup_CheckListBox":		return (int)eObjName.CheckListTop;
		}

		return (int)eObjName.None;
	}
	#endregion
}
