/*
 * Builds the lineup editing screen, which holds a three-slot partner lineup, a paged list of
 * partners that can join it, the total power and the equipped formation. DoStart finds the child
 * objects and keeps the lineup under "Lineup_BattleArray" and the selected part under
 * "Lineup_SelectLineupPartTab" in SafeManager. Other components write those keys, and this class
 * reads them back in DoGetMethod and in its update methods. Choosing a part slides the list out,
 * refills it for the current page and slides it back in. Data-center messages refresh the list,
 * power and confirm button, or react to the save result by leaving or going back to the note view.
 */
using System;
using System.Collections;
using UnityEngine;

public class Evnenia_Lineup_RoleList : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Each value is a slot in m_objectList; GetEnumFromString maps a child object's name to its
    /// slot, and MAX sets the array length.
    /// </summary>
    private enum eObjName
    {
        None = -1,
        totalPower = 0,
        totalPowerShadow = 1,
        exitBtn = 2,
        exitBtnText = 3,

        lineqp3DLayer = 4,
        roleList = 5,

        note = 6,

        partLayer1 = 7,
        partLayer2 = 8,
        partLayer3 = 9,

        confirmBtn = 10,
        confirmBtnN = 11,
        confirmBtnBgN = 12,
        confirmBtnBg = 13,
        confirmBtnText = 14,

        cancelBtn = 15,
        cancelBtnText = 16,

        prePageBtn = 17,
        nextPageBtn = 18,
        progressPage = 19,
        pageLayer = 20,

        formationText = 21,
        formationIcon = 22,
        formationEquipBtn = 23,
        formationEquipLock = 24,
        formationEquipPlus = 25,

        partText1 = 26,
        partText2 = 27,
        partText3 = 28,

        part1FormationText = 29,
        part2FormationText = 30,
        part3FormationText = 31,

        part1FormationLock = 32,
        part2FormationLock = 33,
        part3FormationLock = 34,

        formationIconCollider = 35,
        formationQuality = 36,

        questBtn = 37,

        MAX
    }

    /// <summary>
    /// The only child that SetStaticDisplay and UpdateFormationBtn look up inside each part layer.
    /// </summary>
    private enum ePartUIObjName
    {
        None = -1,
        clickText = 0,
        MAX
    }

    /// <summary>
    /// Slots for the children of the formation equip button, filled through
    /// GetEnumFromFormationBtnObjString.
    /// </summary>
    private enum eFormationBtnObjName
    {
        None = -1,
        formationBtnText = 0,
        formationBtnShadow = 1,
        formationBtnOnBg = 2,
        formationBtnOffBg = 3,
        MAX
    }

    /// <summary>
    /// Selected lineup part, 0 to 2 for the three part layers; -1 means none is selected and the
    /// note is shown in place of the list.
    /// </summary>
    private int m_nowPart = -1;
    /// <summary>
    /// Partners shown per page; AnalyzeAttentionData can replace the default of 10.
    /// </summary>
    private int m_listLimit = 10;
    private int m_currentPage = 0;

    /// <summary>
    /// Lineup members first, then every other partner; the page index times m_listLimit gives the
    /// offset of a page into it.
    /// </summary>
    private ArrayList m_candidatePartners = new ArrayList();
    /// <summary>
    /// Set before a save is sent so that a successful sysLineupResult leaves the screen; a failed
    /// save clears it.
    /// </summary>
    private bool m_isExit = false;

    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX]; //建立物件列表
    private GameObject[] m_formationBtnList = new GameObject[(int)eFormationBtnObjName.MAX]; //建立物件列表

    /// <summary>
    /// Collider on the dimmed confirm button; UpdateConfirmBtn turns it off when there are changes
    /// to confirm.
    /// </summary>
    private BoxCollider m_colliderConfirmBtnN;
    private TeldatiaLayerSlideAndExtern m_partnerSlid;
    private TeldatiaLayerSequence m_slidSequence;

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // SetUpData must run first so that DC and the lookup helpers are ready for everything
        // below.
        this.SetUpData(iDataCenter, string.Empty, null); // 設置上自資料
        this.FindGameObject(ref m_objectList, iTargetObject); // 設置顯示用物件

        // Both components sit on the role list: the slide holds the row objects, and the sequence
        // plays the move-in and move-out animation.
        m_partnerSlid = m_objectList[(int)eObjName.roleList].GetComponent<TeldatiaLayerSlideAndExtern>();
        m_slidSequence = m_objectList[(int)eObjName.roleList].GetComponent<TeldatiaLayerSequence>();

        m_colliderConfirmBtnN = m_objectList[(int)eObjName.confirmBtnN].GetComponent<BoxCollider>();

        // The equip button's own children are found with their own name map into
        // m_formationBtnList.
        FindGameObject(ref m_formationBtnList, m_objectList[(int)eObjName.formationEquipBtn], GetEnumFromFormationBtnObjString);// 設置顯示用物件

        // Parsed before any list work because SetListCount, UpdatePage and UpdateListContentStatus
        // all use m_listLimit.
        AnalyzeAttentionData(iAttentionData);

        // This stored array is the lineup the screen works on; GetIsConfirm compares it slot by
        // slot with DC.battleArray() to find unsaved changes.
        SafeManager.Instance.Set("Lineup_BattleArray", DC.battleArray());
        // m_nowPart is still -1 here, so the shared tab starts with no part selected.
        SafeManager.Instance.Set("Lineup_SelectLineupPartTab", m_nowPart);

        SetStaticDisplay();
        SetBtnLogic();
        
        // The screen opens on the note with the list off screen and the confirm button dimmed.
        ShowNote(true);

        // Candidates must be built before anything indexes m_candidatePartners.
        UpdateCandidatePartners();
        UpdateTotalPower();
        UpdateFormationBtn();

        DC.OnMessageHandle += OnMessageHandle; // 註冊接收資料訊息的函式
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // The selected part lives in SafeManager, so whatever writes that key drives this screen;
        // this method reacts only when the value differs from m_nowPart.
        int _selectLineupPartTab_Nth = (int)SafeManager.Instance.Get("Lineup_SelectLineupPartTab", -1);

        if (_selectLineupPartTab_Nth != m_nowPart)
        {
            // Each part change starts again on the first page.
            m_currentPage = 0;

            int _oldPart = m_nowPart;
            m_nowPart = _selectLineupPartTab_Nth;

            // Leaving the note: slide out, then ShowNote(false) puts the list in place and
            // OnCompleteOut fills and slides it in.
            if (_oldPart == -1)
            {
                m_slidSequence.SequenceMovingOut(() => { ShowNote(false); });
            }
            else if (m_nowPart == -1)
            {
                ShowNote(true);
            }
            else
            {
                // From one part to another: reset the slide and refill the rows for the new part.
                MoveOutList();
            }

            // The 3D lineup layer is told of every change, including a change back to -1.
            TeldatiaAdhesives _adhesive = m_objectList[(int)eObjName.lineqp3DLayer].GetComponent<TeldatiaAdhesives>();
            (_adhesive._IDataCenterAdhesives as Evnenia_Lineup_3D).OnSelectLineupPartTab(m_nowPart);
        }
    }

    public void DoDestroy() // 當被刪除時
    {
        DC.OnMessageHandle -= OnMessageHandle; // 移除接收訊息的函式
    }

    /// <summary>
    /// Handles three message codes; all others are ignored.
    /// </summary>
    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject) // 接收到訊息時
    {
        if (iMsgCode == (int)DataModuleMsgToKey.eType.sysLineupResult)
        {
            // Closes the loading dialog for both success and failure of the save.
            DC.GetDialogController().CloseLoading();

            // A first byte of 0 marks success, as the inline note says; any other value is a
            // failure.
            if ((byte)iObject[0] == 0) //新增成功
            {
                if (m_isExit)
                {
                    ExceCommand(typeof(UI_Global_Role).ToString());
                }
                else
                {
                    // Saved without leaving: clearing the shared tab to -1 makes the next
                    // DoGetMethod return the screen to the note.
                    SafeManager.Instance.Set("Lineup_SelectLineupPartTab", -1);
                }
            }
            else
            {
                // A failed save shows only the CHANGE_FAIL text with a confirm button, and the
                // lineup stays unsaved.
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.CHANGE_FAIL), DC.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                m_isExit = false;
            }
        }
        else if(iMsgCode == (int)DataModuleMsgToKey.eType.sysDataSetChanged)
        {
            // A data change can change the lineup, so the candidates are rebuilt first, then the
            // rows, the confirm state and the power that depend on them.
            UpdateCandidatePartners();
            UpdateListContentStatus();
            UpdateConfirmBtn(GetIsConfirm());
            UpdateTotalPower();
        }
        else if (iMsgCode == (int)DataModuleMsgToKey.eType.syslocalFormationMessage)
        {
            UpdateFormationBtn();
        }
    }

    /// <summary>
    /// Takes comma-separated "key=value" entries; only "listlimit" is read, with the key matched in
    /// any case, e.g. "ListLimit=8" sets 8 rows per page. An empty string gives one empty entry and
    /// leaves the default of 10. A value that is not a number makes Int32.Parse throw.
    /// </summary>
    private void AnalyzeAttentionData(string iAttentionData)
    {
        string[] _attention = iAttentionData.Split(',');

        foreach (string s in _attention)
        {
            if (s.ToLower().StartsWith("listlimit="))
            {
                m_listLimit = Int32.Parse(s.Substring("listlimit=".Length));
            }
        }
    }

    private void SetBtnLogic()
    {
        // Confirm sends the save command and sets m_isExit first, so the screen closes once the
        // save succeeds.
        ChangeLineupBtnLogic _changeLineupConfirmBtnLogic = this.AddComponent<ChangeLineupBtnLogic>(m_objectList[(int)eObjName.confirmBtn]);
        _changeLineupConfirmBtnLogic.Target = ChangeLineupBtnLogic.eTarget.ChangeLineupConfirmBtn;
        _changeLineupConfirmBtnLogic.OnButtonUpHandle = delegate
        {
            m_isExit = true;
            ExceCommand(typeof(ChangeLineupBtnCommand).ToString());
        };

        // Cancel goes back to the role screen without saving.
        m_objectList[(int)eObjName.cancelBtn].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_Global_Role).ToString());

        ChangeLineupBtnLogic _exitBtnLogic = this.AddComponent<ChangeLineupBtnLogic>(m_objectList[(int)eObjName.exitBtn]);
        _exitBtnLogic.Target = ChangeLineupBtnLogic.eTarget.ExitBtn;
        _exitBtnLogic.OnButtonUpHandle = delegate
        {
            // Back asks to save first when there are unsaved changes; see Exit.
            Exit();
        };

        // One select button and one tutorial hook for each of the three part layers; SetObjects(i)
        // passes the part index 0, 1 or 2.
        for (int i = 0; i <= 2; i++)
        {
            ChangeLineupBtnLogic _selectLineupPartChangeViewBtnLogic = this.AddComponent<ChangeLineupBtnLogic>(m_objectList[(int)eObjName.partLayer1 + i]);
            _selectLineupPartChangeViewBtnLogic.Target = ChangeLineupBtnLogic.eTarget.SelectLineupPart;
            _selectLineupPartChangeViewBtnLogic.SetObjects(i);

            this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.partLayer1 + i]);
        }
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.confirmBtn]);
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.formationEquipBtn]);

        ChangeLineupBtnLogic _prePageBtnLogic = this.AddComponent<ChangeLineupBtnLogic>(m_objectList[(int)eObjName.prePageBtn]);
        _prePageBtnLogic.Target = ChangeLineupBtnLogic.eTarget.PrePageBtn;
        _prePageBtnLogic.OnButtonUpHandle = delegate
        {
            // The page buttons only change the index and refill the list; UpdatePage hides
            // whichever button would go past the first or last page.
            m_currentPage--;
            MoveOutList();
        };

        ChangeLineupBtnLogic _nextPageBtnLogic = this.AddComponent<ChangeLineupBtnLogic>(m_objectList[(int)eObjName.nextPageBtn]);
        _nextPageBtnLogic.Target = ChangeLineupBtnLogic.eTarget.NextPageBtn;
        _nextPageBtnLogic.OnButtonUpHandle = delegate
        {
            m_currentPage++;
            MoveOutList();
        };

        // The quest button is shown only while the functionStateService switch is on.
        m_objectList[(int)eObjName.questBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
    }

    /// <summary>
    /// With unsaved changes, a dialog offers exit, which runs the role screen command, or save,
    /// which runs the save command; m_isExit is set so a successful save also leaves. With no
    /// changes it leaves at once.
    /// </summary>
    private void Exit()
    {
        if (GetIsConfirm())
        {
            m_isExit = true;
            DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.COMFIRM_LINEUP), DC.GetGameText(eGameText.SAVE_LINEUP_TIP), DC.GetGameText(eGameText.EXIT), typeof(UI_Global_Role).ToString(), DC.GetGameText(eGameText.SAVE), typeof(ChangeLineupBtnCommand).ToString(), string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
        }
        else
        {
            ExceCommand(typeof(UI_Global_Role).ToString());
        }
    }

    /// <summary>
    /// Switches between the note and the list: the page bar and the confirm state follow, and
    /// showing the list also fills it through OnCompleteOut.
    /// </summary>
    private void ShowNote(bool iIsShow)
    {
        if (iIsShow)
        {
            ShowPartnerList(false);

            m_objectList[(int)eObjName.note].SetActive(true);

            m_objectList[(int)eObjName.pageLayer].SetActive(false);
            // The confirm button stays dimmed while no part is selected, even with unsaved
            // changes.
            UpdateConfirmBtn(false);
        }
        else
        {
            ShowPartnerList(true);

            m_objectList[(int)eObjName.note].SetActive(false);

            m_objectList[(int)eObjName.pageLayer].SetActive(true);

            OnCompleteOut();
        }
    }

    /// <summary>
    /// The list is moved off screen on x by int.MaxValue instead of being deactivated, and placed
    /// back at x = 0, with y and z unchanged.
    /// </summary>
    private void ShowPartnerList(bool iIsShow)
    {
        Vector3 _partnerListPosition = new Vector3(iIsShow ? 0 : int.MaxValue, m_objectList[(int)eObjName.roleList].transform.position.y, m_objectList[(int)eObjName.roleList].transform.position.z);

        if (iIsShow)
        {
            // Resets the slide to its start before the list reappears.
            m_partnerSlid.MovingToStart(false);
        }

        m_objectList[(int)eObjName.roleList].transform.position = _partnerListPosition;
    }

    private void OnCompleteIn()
    {
        // Turns touch back on when the list has slid in.
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    /// <summary>
    /// Runs after the list has slid out: size the rows for the page, update the page bar, bind each
    /// row to its partner, then slide back in. This order matters because the rows must exist
    /// before they are bound.
    /// </summary>
    private void OnCompleteOut()
    {
        SetListCount();
        UpdatePage();
        UpdateListContentStatus();
        MoveInList();
    }

    private void MoveInList()
    {
        m_slidSequence.SequenceMovingIn(OnCompleteIn);
    }

    private void MoveOutList()
    {
        m_partnerSlid.MovingToStart(true);
        m_slidSequence.SequenceMovingOut(OnCompleteOut);
    }

    /// <summary>
    /// Puts lineup members first, in slot order without empty slots, then each partner from
    /// DC.partners whose pack_id is not in the lineup. Example: lineup [A, null, C] and partners
    /// [A, B, C, D] give [A, C, B, D].
    /// </summary>
    private void UpdateCandidatePartners()
    {
        Partner[] _battleArrayLocal = (Partner[])SafeManager.Instance.Get("Lineup_BattleArray", null);
        Partner[] _SysPartners = DC.partners;

        m_candidatePartners.Clear();

        Predicate<Partner> _pd = (Partner iPartner) =>
            {
                foreach (Partner partner in _battleArrayLocal)
                {
                    if (partner != null && iPartner.pack_id == partner.pack_id)
                    {
                        return true;
                    }
                }
                return false;
            };

        foreach (Partner partner in _battleArrayLocal)
        {
            if (partner != null)
            {
                m_candidatePartners.Add(partner);
            }
        }

        foreach (Partner partner in _SysPartners)
        {
            if (!_pd(partner))
            {
                m_candidatePartners.Add(partner);
            }
        }
    } 

    /// <summary>
    /// Gives each visible row the text "part,packId" for the partner at page*m_listLimit + row
    /// number; for example, part 1, page 1, row 3 with a limit of 10 uses candidate 13.
    /// Evnenia_Lineup_RoleListContent.DoGetMethod reads this text.
    /// </summary>
    private void UpdateListContentStatus()
    {
        GameObject[] _partnerGameObjects = m_partnerSlid.externObjects;

        foreach (GameObject obj in _partnerGameObjects)
        {
            TeldatiaExtenGameItemBase _partnerSlidPhysics = obj.GetComponent<TeldatiaExtenGameItemBase>();
            TeldatiaAdhesives _partnerSlidViewInterface = obj.GetComponent<TeldatiaAdhesives>();

            _partnerSlidViewInterface.attentionData = m_nowPart.ToString() + ',' + ((Partner)m_candidatePartners[m_currentPage * m_listLimit + _partnerSlidPhysics.num]).pack_id;
        }
    }

    /// <summary>
    /// true shows the normal background and turns off the dimmed button's collider; false shows the
    /// dimmed background and turns the collider back on.
    /// </summary>
    private void UpdateConfirmBtn(bool iEnabled)
    {
        if (iEnabled)
        {
            m_colliderConfirmBtnN.enabled = false;

            m_objectList[(int)eObjName.confirmBtnBgN].SetActive(false);
            m_objectList[(int)eObjName.confirmBtnBg].SetActive(true);
        }
        else
        {
            m_colliderConfirmBtnN.enabled = true;

            m_objectList[(int)eObjName.confirmBtnBgN].SetActive(true);
            m_objectList[(int)eObjName.confirmBtnBg].SetActive(false);
        }
    }

    /// <summary>
    /// Returns true when any slot of the stored lineup holds a different object from the same slot
    /// of DC.battleArray(), using reference comparison, not pack_id.
    /// </summary>
    private bool GetIsConfirm()
    {
        Partner[] _sceneBattleArray = (Partner[])SafeManager.Instance.Get("Lineup_BattleArray", null);
        Partner[] _battleArray = DC.battleArray();

        for (int i = 0; i < _battleArray.Length; i++)
        {
            if (_sceneBattleArray[i] != _battleArray[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Row count for the current page: a full page, or the rest on the last page. Example: 23
    /// candidates and a limit of 10 give 10 rows on pages 0 and 1 and 23 - 20 = 3 rows on page 2.
    /// </summary>
    private void SetListCount()
    {
        if ((m_currentPage + 1) * m_listLimit > m_candidatePartners.Count)
        {
            m_partnerSlid.exampleExternObjectCount = m_candidatePartners.Count - (m_listLimit * m_currentPage);
        }
        else
        {
            m_partnerSlid.exampleExternObjectCount = m_listLimit;
        }
        m_partnerSlid.SetExternObjectPosition();
    }

    /// <summary>
    /// The total page count comes from DC.partners, not from m_candidatePartners. The numerator is
    /// a float, so the division is not truncated: 23 partners with a limit of 10 give ceil(2.3) = 3
    /// pages, and no partners gives 0.
    /// </summary>
    private void UpdatePage()
    {
        Partner[] _partners = DC.partners;
        int _totalPage = Mathf.CeilToInt((_partners == null ? 0f : _partners.Length) / m_listLimit);

        ChangeText(DC.GetGameText(eGameText.DIVIDE, m_currentPage + 1, _totalPage), ref m_objectList[(int)eObjName.progressPage], false);

        // With more than one page, Previous is hidden on page 0 and Next on the last page; with
        // one page or none, both are hidden.
        if (_totalPage > 1)
        {
            if (m_currentPage == 0)
            {
                m_objectList[(int)eObjName.prePageBtn].SetActive(false);
                m_objectList[(int)eObjName.nextPageBtn].SetActive(true);
            }
            else if (m_currentPage >= _totalPage - 1)
            {
                m_objectList[(int)eObjName.prePageBtn].SetActive(true);
                m_objectList[(int)eObjName.nextPageBtn].SetActive(false);
            }
            else
            {
                m_objectList[(int)eObjName.prePageBtn].SetActive(true);
                m_objectList[(int)eObjName.nextPageBtn].SetActive(true);
            }
        }
        else
        {
            m_objectList[(int)eObjName.prePageBtn].SetActive(false);
            m_objectList[(int)eObjName.nextPageBtn].SetActive(false);
        }
    }

    /// <summary>
    /// Adds GetPower only for stored lineup slots that are not null and have a partner_id above 0.
    /// </summary>
    private void UpdateTotalPower()
    {
        int _totalPower = 0;
        Partner[] _sceneBattleArray = (Partner[])SafeManager.Instance.Get("Lineup_BattleArray", null);

        foreach (Partner partner in _sceneBattleArray)
        {
            if (partner != null && partner.partner_id > 0)
            {
                _totalPower += partner.GetPower();
            }
        }

        ChangeText(DC.GetGameText(eGameText.TEAM_TOTAL_POWER), ref m_objectList[(int)eObjName.totalPower], false);
        ChangeText(_totalPower.ToString(), ref m_objectList[(int)eObjName.totalPowerShadow], false);
    }

    private void SetStaticDisplay()
    { 
        // Each part layer's clickText child is found into a one-slot array and given the same tap
        // prompt.
        for (int i = 0; i <= 2; i++)
        {
            GameObject[] _uiObjects = new GameObject[1];
            FindGameObject(ref _uiObjects, m_objectList[(int)eObjName.partLayer1 + i], GetEnumFromPartUIObjString);

            ChangeText(DC.GetGameText(eGameText.TOUCH_TO_GO), ref _uiObjects[0], true);
        }

        ChangeText(DC.GetGameText(eGameText.EDITOR_BATTLE_ARRAY), ref m_objectList[(int)eObjName.note], true);
        ChangeText(DC.GetGameText(eGameText.CONFIRM), ref m_objectList[(int)eObjName.confirmBtnText], true);
        ChangeText(DC.GetGameText(eGameText.CANCEL), ref m_objectList[(int)eObjName.cancelBtnText], true);
        ChangeText(DC.GetGameText(eGameText.BACK), ref m_objectList[(int)eObjName.exitBtnText], false);
        ChangeText(DC.GetGameText(eGameText.BATTLE_FORWARD), ref m_objectList[(int)eObjName.partText1], false);
        ChangeText(DC.GetGameText(eGameText.BATTLE_CENTER), ref m_objectList[(int)eObjName.partText2], false);
        ChangeText(DC.GetGameText(eGameText.BATTLE_DEFENDER), ref m_objectList[(int)eObjName.partText3], false);
        ChangeText(DC.GetGameText(eGameText.EQUIP), ref m_formationBtnList[(int)eFormationBtnObjName.formationBtnText], false);
        ChangeText(DC.GetGameText(eGameText.EQUIP), ref m_formationBtnList[(int)eFormationBtnObjName.formationBtnShadow], false);
    }

    public void OnFormationEquip()
    {

    }

    /// <summary>
    /// Three states: the formation function locked, unlocked but nothing equipped, or a formation
    /// equipped. Each state sets the header text, the lock, icon, quality and plus markers, and the
    /// per-part skill text and locks.
    /// </summary>
    private void UpdateFormationBtn()
    {
        bool _isSupport = DC.CanUseSubFunction(eSubFunction.Formation);

        if (!_isSupport)
        {
            string tipStr = string.Empty;
            UnlockFunctionData unlockData = DC.GetSubFunctionData(eSubFunction.Formation);
            // The unlock hint is shown only when the unlock data has a section with a chapter;
            // otherwise the tip text is left empty.
            if (unlockData != null && unlockData.sectionID != null && unlockData.sectionID.chapterID != null) tipStr = DC.GetGameText(eGameText.FORMATION_OPEN_SECTION);

            ChangeText(tipStr, ref m_objectList[(int)eObjName.formationText], false);

            m_objectList[(int)eObjName.formationEquipLock].SetActive(true);
            m_objectList[(int)eObjName.formationIcon].SetActive(false);
            m_objectList[(int)eObjName.formationQuality].SetActive(false);
            m_objectList[(int)eObjName.formationEquipPlus].SetActive(false);

            // Clears the view-change target fields on both the equip button and the icon collider
            // while the function is locked.
            System.Action<GameObject> _func = (iObj) =>
            {
                var button = iObj.GetComponent<ButtonChangeView>();
                button.tagName = string.Empty;
                button.changingXml = string.Empty;
                button.changingView = string.Empty;
            };
            _func(m_objectList[(int)eObjName.formationEquipBtn]);
            _func(m_objectList[(int)eObjName.formationIconCollider]);

            ChangeText(DC.GetGameText(eGameText.FORMATION_NOT_SUPPORT), ref m_objectList[(int)eObjName.part1FormationText], false);
            ChangeText(DC.GetGameText(eGameText.FORMATION_NOT_SUPPORT), ref m_objectList[(int)eObjName.part2FormationText], false);
            ChangeText(DC.GetGameText(eGameText.FORMATION_NOT_SUPPORT), ref m_objectList[(int)eObjName.part3FormationText], false);

            m_objectList[(int)eObjName.part1FormationLock].SetActive(true);
            m_objectList[(int)eObjName.part2FormationLock].SetActive(true);
            m_objectList[(int)eObjName.part3FormationLock].SetActive(true);

            m_formationBtnList[(int)eFormationBtnObjName.formationBtnOnBg].SetActive(false);
            m_formationBtnList[(int)eFormationBtnObjName.formationBtnOffBg].SetActive(true);
        }
        else
        {
            m_formationBtnList[(int)eFormationBtnObjName.formationBtnOnBg].SetActive(true);
            m_formationBtnList[(int)eFormationBtnObjName.formationBtnOffBg].SetActive(false);

            FormationData _formation = DC.formationService.FormationDataNow;
            if (_formation == null)
            {
                ChangeText(DC.GetGameText(eGameText.SELECT_EQUIP_TYPE), ref m_objectList[(int)eObjName.formationText], false);
                m_objectList[(int)eObjName.formationEquipLock].SetActive(false);
                m_objectList[(int)eObjName.formationIcon].SetActive(false);
                m_objectList[(int)eObjName.formationQuality].SetActive(false);
                m_objectList[(int)eObjName.formationEquipPlus].SetActive(true);

                ChangeText(DC.GetGameText(eGameText.FORMATION_NOT_EQUIP), ref m_objectList[(int)eObjName.part1FormationText], false);
                ChangeText(DC.GetGameText(eGameText.FORMATION_NOT_EQUIP), ref m_objectList[(int)eObjName.part2FormationText], false);
                ChangeText(DC.GetGameText(eGameText.FORMATION_NOT_EQUIP), ref m_objectList[(int)eObjName.part3FormationText], false);

                m_objectList[(int)eObjName.part1FormationLock].SetActive(false);
                m_objectList[(int)eObjName.part2FormationLock].SetActive(false);
                m_objectList[(int)eObjName.part3FormationLock].SetActive(false);
            }
            else
            {
                // Header text is the formation name in its quality colour followed by its level
                // text.
                ChangeText(DC.GetGameText(Evnenia_Base_Display.GetEquipQualityColor((eEquipQuality)_formation.quality.qualityTypeID), _formation.name) + DC.GetGameText(eGameText.LEVEL, _formation.Level), ref m_objectList[(int)eObjName.formationText], false);
                m_objectList[(int)eObjName.formationEquipLock].SetActive(false);
                m_objectList[(int)eObjName.formationIcon].SetActive(true);
                m_objectList[(int)eObjName.formationQuality].SetActive(true);
                m_objectList[(int)eObjName.formationEquipPlus].SetActive(false);

                GameObject[] temp = new GameObject[2] { m_objectList[(int)eObjName.formationIcon], m_objectList[(int)eObjName.formationQuality] };
                // Loads the icon and quality frame in a coroutine; the callback writes back the
                // objects that ChangeIconList left in temp, because m_objectList must point at the
                // objects shown on screen.
                TeldatiaThread.Start( ChangeIconList(new string[] { _formation.assetLittleIcon, _formation.quality.assetQualityFormation }, temp, true, () =>
                {
                    m_objectList[(int)eObjName.formationIcon] = temp[0];
                    m_objectList[(int)eObjName.formationQuality] = temp[1];
                } ));

                GameObject[] _partUIObjs = new GameObject[1];
                GameObject[] _formationText = new GameObject[3];
                Formation formation = DC.formationService.GetFormationInfo(_formation.formationID);
                // One entry per part; -1 means that part has no skill level that opens it.
                int[] opendSkillLevel = formation.GetOpenSkillLevelID();
                string[] _formationTextStr = new string[3] { string.Empty, string.Empty, string.Empty };

                for (int i = 0; i < 3; i++)
                {
                    FindGameObject(ref _partUIObjs, m_objectList[(int)eObjName.partLayer1 + i], GetEnumFromPartUIObjString);

                    // For a part with no skill set, this text names the level from the formation
                    // data that the opening skill level points to; with -1 it shows the NON text.
                    if (opendSkillLevel[i] != -1)
                        _formationTextStr[i] = DC.GetGameText(eGameText.FORMATION_EFFECT_NOT_SUPPORT, DC.formationService.GetFormationData(opendSkillLevel[i]).Level);
                    else
                        _formationTextStr[i] = DC.GetGameText(eGameText.NON);
                }

                // A skill that is set shows its short description; otherwise the fallback from the
                // loop is shown, and the lock below stays visible.
                ChangeText(_formation.frontSkillID == null ? _formationTextStr[0] : _formation.frontSkillID.shortDescription, ref m_objectList[(int)eObjName.part1FormationText], false);
                ChangeText(_formation.middleSkillID == null ? _formationTextStr[1] : _formation.middleSkillID.shortDescription, ref m_objectList[(int)eObjName.part2FormationText], false);
                ChangeText(_formation.backSkillID == null ? _formationTextStr[2] : _formation.backSkillID.shortDescription, ref m_objectList[(int)eObjName.part3FormationText], false);

                m_objectList[(int)eObjName.part1FormationLock].SetActive(_formation.frontSkillID == null);
                m_objectList[(int)eObjName.part2FormationLock].SetActive(_formation.middleSkillID == null);
                m_objectList[(int)eObjName.part3FormationLock].SetActive(_formation.backSkillID == null);
            }
        }
    }

    /// <summary>
    /// Maps the part layer's child name; any other name gives None.
    /// </summary>
    private int GetEnumFromPartUIObjString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "clickText":
                return (int)ePartUIObjName.clickText;

            default:
                return (int)ePartUIObjName.None;
        }
    }

    /// <summary>
    /// Maps the names of the equip button's children to m_formationBtnList slots; any other name
    /// gives None.
    /// </summary>
    private int GetEnumFromFormationBtnObjString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "btnText":
                return (int)eFormationBtnObjName.formationBtnText;

            case "shadow":
                return (int)eFormationBtnObjName.formationBtnShadow;

            case "onBtnBg":
                return (int)eFormationBtnObjName.formationBtnOnBg;

            case "offBtnBg":
                return (int)eFormationBtnObjName.formationBtnOffBg;

            default:
                return (int)eFormationBtnObjName.None;
        }
    }

    /// <summary>
    /// Maps child object names to eObjName slots for FindGameObject; several slots use generic
    /// names such as "dark", "btnBg", "text1" or "textBg1", so renaming a child in the scene breaks
    /// the match. Any other name gives None.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "totalPower1":
                return (int)eObjName.totalPower;

            case "totalPower2":
                return (int)eObjName.totalPowerShadow;

            case "Global_BackBtn":
                return (int)eObjName.exitBtn;

            case "backBtnText":
                return (int)eObjName.exitBtnText;

            case "L_Lineup_3D":
                return (int)eObjName.lineqp3DLayer;

            case "V_Lineup_RoleList":
                return (int)eObjName.roleList;

            case "note":
                return (int)eObjName.note;

            case "V_Lineup_Part1":
                return (int)eObjName.partLayer1;

            case "V_Lineup_Part2":
                return (int)eObjName.partLayer2;

            case "V_Lineup_Part3":
                return (int)eObjName.partLayer3;

            case "confirmBtn":
                return (int)eObjName.confirmBtn;

            case "confirmBtnN":
                return (int)eObjName.confirmBtnN;

            case "dark":
                return (int)eObjName.confirmBtnBgN;

            case "btnBg":
                return (int)eObjName.confirmBtnBg;

            case "confirmBtnText":
                return (int)eObjName.confirmBtnText;

            case "cancelBtn":
                return (int)eObjName.cancelBtn;

            case "cancelBtnText":
                return (int)eObjName.cancelBtnText;

            case "prePageBtn":
                return (int)eObjName.prePageBtn;

            case "nextPageBtn":
                return (int)eObjName.nextPageBtn;

            case "progressPage":
                return (int)eObjName.progressPage;

            case "pageLayer":
                return (int)eObjName.pageLayer;

            case "tipText":
                return (int)eObjName.formationText;

            case "equipBtn":
                return (int)eObjName.formationEquipBtn;

            case "iconField":
                return (int)eObjName.formationIcon;

            case "qualityFrame":
                return (int)eObjName.formationQuality;

            case "btnLock":
                return (int)eObjName.formationEquipLock;

            case "equip":
                return (int)eObjName.formationEquipPlus;

            case "partText1":
                return (int)eObjName.partText1;

            case "partText2":
                return (int)eObjName.partText2;

            case "partText3":
                return (int)eObjName.partText3;

            case "text1":
                return (int)eObjName.part1FormationText;

            case "text2":
                return (int)eObjName.part2FormationText;

            case "text3":
                return (int)eObjName.part3FormationText;

            case "textBg1":
                return (int)eObjName.part1FormationLock;

            case "textBg2":
                return (int)eObjName.part2FormationLock;

            case "textBg3":
                return (int)eObjName.part3FormationLock;

            case "formationIcon":
                return (int)eObjName.formationIconCollider;

            case "Global_QBtn":
                return (int)eObjName.questBtn;

            default:
                return (int)eObjName.None;
        }
    }
}
