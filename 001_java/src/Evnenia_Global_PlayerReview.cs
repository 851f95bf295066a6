/*
 * Fills a player profile panel for the local player, for another player looked up by id, or for
 * one side of a FuYing battle entry. DoStart reads an object[] payload stored in SafeManager under
 * "Global_PlayerReview". With no payload it shows the local player's data and the rename button;
 * otherwise element 1 picks the source and the remaining elements pick the player, team or
 * buttons. The enums give fixed slot indices into GameObject arrays, and the name-to-slot methods
 * at the end map child object names onto those slots. A null m_player means the local player is
 * shown, and a set mFuYingBattleData means the general fill is skipped.
 */
using UnityEngine;

using System.Linq;

/// <summary>
/// Implements the DoStart, DoGetMethod and DoDestroy members of IDataCenterAdhesives on top of the
/// shared display base.
/// </summary>
public class Evnenia_Global_PlayerReview : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Holds one slot per eObjName value and is filled in DoStart from the target object's
    /// children. Sizing it by MAX gives every named entry an index, including the backgrounds and
    /// buttons.
    /// </summary>
    GameObject[] m_objectListBase = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Details of the player being viewed. It stays null when the panel shows the local player or a
    /// FuYing entry, and every self-versus-other branch below tests it.
    /// </summary>
    WuYingPlayerDeitalResPacket m_player = null;
    /// <summary>
    /// Slots for the WuYing record rows. The array is allocated and filled only in the WuYing
    /// branch of SetDisplay, so it is null on every other path.
    /// </summary>
    GameObject[] m_objectListAnother = null;
    /// <summary>
    /// Battle entry for the FuYing view. Once it is set, DoStart skips the general static and
    /// detail fill, because SetFuYingDisplay has already filled the panel.
    /// </summary>
    FuYingBattleData mFuYingBattleData = null;

    /// <summary>
    /// Slot order for m_objectListBase. Values must stay consecutive from zero because rolePart1 +
    /// i addresses the three role panels and MAX sizes the array. None (-1) is what the name lookup
    /// returns for children that have no slot.
    /// </summary>
    private enum eObjName
    {
        None = -1,
        playerIcon,
        playerNameText,
        playerName,
        playerLvText,
        playerLv,
        playerActiveText,
        playerActive,
        nowRankText,
        nowRank,
        totalPowerText,
        totalPower,
        rolePart1,
        rolePart2,
        rolePart3,
        changeIconBtn,
        changeNameBtn,
        confirmBtn,
        yesBtn,
        noBtn,
        playerBarText,
        playerBar,
        playerBarNexText,
        playerBarNu,
        formationIcon,
        formationText,
        formationQuality,
        nowRankBg,
        playerActiveBg,
        playerBarBg,
        MAX,
    }
    /// <summary>
    /// Record rows, each a caption followed by its value; MAX sizes m_objectListAnother.
    /// </summary>
    private enum eObjNameAnother
    {
        None = -1,
        bestRankText,
        bestRank,
        bestRankTimeText,
        bestRankTime,
        winText,
        win,
        loseText,
        lose,
        winSerialText,
        winSerial,
        MAX,
    }
    /// <summary>
    /// Slots inside one role panel. soulPart1 + j addresses the three soul card icons, so those
    /// three entries must stay adjacent.
    /// </summary>
    private enum eObjNameRole
    {
        None = -1,
        partText,
        roleIcon,
        roleLv,
        rolePower,
        soulPart1,
        soulPart2,
        soulPart3,
        MAX,
    }
    /// <summary>
    /// The two label objects under a button, which always receive the same string so the shadow
    /// matches the label.
    /// </summary>
    private enum eObjNameText
    {
        None = -1,
        btnText,
        btnTextShadow,
        MAX,
    }

    #region >>>>>>------- Impletement -------
    /// <summary>
    /// The order of steps matters. The slots must be found before SwitchDisplay writes to them, and
    /// SwitchDisplay must run before the null check because it is the only place mFuYingBattleData
    /// is set. The message handler is attached last and detached in DoDestroy.
    /// </summary>
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, string.Empty, iTargetObject);
        FindGameObject(ref m_objectListBase, TargetObject);

        //Switch
        SwitchDisplay();

        if (mFuYingBattleData == null)
        {
            // Captions are written first, then the values, icons, roles and formation.
            DisplayStatic();
            DisplayDetail();
        }

        DC.OnMessageHandle += this.OnMessageHandle;
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    { }

    /// <summary>
    /// Unloads everything held by the asset module when the module manager returns one, and
    /// detaches the handler added in DoStart. It also deletes the payload, so a later opening
    /// without a fresh payload falls back to the local player's profile.
    /// </summary>
    public void DoDestroy()
    {
        ITeldatiaAssetModule iAssetModule = TeldatiaModuleManager.Instance.FindModule<TeldatiaAssetModule>() as ITeldatiaAssetModule;
        if (iAssetModule != null)
            iAssetModule.UnloadAll();

        DC.OnMessageHandle -= this.OnMessageHandle;

        SafeManager.Instance.Remove("Global_PlayerReview");
    }

    /// <summary>
    /// Only code 182 with a first argument of 0 refreshes the icon. The (byte) cast unboxes, so it
    /// throws InvalidCastException if that argument was boxed as another type such as int. The
    /// &amp;&amp; keeps other codes from reading iObject at all.
    /// </summary>
    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == 182 && (byte)iObject[0] == 0)
            UpdatePlayerIcon();
    }
    #endregion

    /// <summary>
    /// Payload layout, as read here and in the two fill methods: [0] is the player id, [1] the
    /// eSubFunction origin, then for FuYing [2] the eFuYingTeam and [3] the eFuYingListOn. For
    /// other origins, [2] and [3] are optional eGameText ids for button labels. Each element is
    /// unboxed with (int), so it must be boxed as int.
    /// </summary>
    private void SwitchDisplay()
    {
        object[] iReceiveData = (object[])SafeManager.Instance.Get("Global_PlayerReview");
        // No payload means the local player's own profile. Both change buttons get their labels,
        // but only the name button is given a click action here.
        if (iReceiveData == null)
        {
            SetTextAndShadow(m_objectListBase[(int)eObjName.changeIconBtn], DC.GetGameText(eGameText.CHANGE_PLAYER_ICON));
            SetTextAndShadow(m_objectListBase[(int)eObjName.changeNameBtn], DC.GetGameText(eGameText.MSG_T_NAME_SET));
            ChangeNameBtn();
        }
        else
        {
            int nOriginate = (int)iReceiveData[1];
            switch ((eSubFunction)nOriginate)
            {
                case eSubFunction.FuYing:
                    SetFuYingDisplay(iReceiveData, nOriginate, (eFuYingTeam)(int)iReceiveData[2], (eFuYingListOn)(int)iReceiveData[3]);
                    break;
                default:
                    SetDisplay(iReceiveData, nOriginate);
                    break;
            }
        }
    }

    /// <summary>
    /// The list mode decides how _objects[0] is used: as a player id for the target list, or as a
    /// serial id for the wager list. With any other mode the entry stays null. Captions are
    /// switched, and the rank, activity, experience and action button objects are hidden, before
    /// the null check, so they stay hidden even when no entry is found.
    /// </summary>
    private void SetFuYingDisplay(object[] _objects, int _originate, eFuYingTeam _team, eFuYingListOn _listOn)
    {
        int playerId = (int)_objects[0];
        if (_listOn == eFuYingListOn.TargetList)
        {
            mFuYingBattleData = DC.fuYingService.GetBattleData(playerId);
        }
        if (_listOn == eFuYingListOn.WagerList)
        {
            mFuYingBattleData = DC.fuYingService.GetWagerDataFromSerialId(playerId);
        }
        
        ChangeText(DC.GetGameText(eGameText.PLAYER_ID), ref m_objectListBase[(int)eObjName.playerNameText]);
        ChangeText(DC.GetGameText(eGameText.PLAYER_LEVEL), ref m_objectListBase[(int)eObjName.playerLvText]);

        m_objectListBase[(int)eObjName.nowRankBg].SetActive(false);
        m_objectListBase[(int)eObjName.playerActiveBg].SetActive(false);
        m_objectListBase[(int)eObjName.playerBarBg].SetActive(false);
        m_objectListBase[(int)eObjName.yesBtn].SetActive(false);
        m_objectListBase[(int)eObjName.noBtn].SetActive(false);
        m_objectListBase[(int)eObjName.confirmBtn].SetActive(false);

        // With no entry, the name, level, power, roles and formation keep their prefab content.
        if (mFuYingBattleData == null)
            return;

        // Every value below comes from the right side when _team is Right, and from the left side
        // for any other team value.
        UpdateFuYingPlayerIcon(_team);
        ChangeText((_team == eFuYingTeam.Right) ? mFuYingBattleData.mRightName : mFuYingBattleData.mLeftName, ref m_objectListBase[(int)eObjName.playerName]);
        ChangeText((_team == eFuYingTeam.Right) ? mFuYingBattleData.mRightLevel.ToString() : mFuYingBattleData.mLeftLevel.ToString(), ref m_objectListBase[(int)eObjName.playerLv]);

        ChangeText(DC.GetGameText(eGameText.TEAM_POWER), ref m_objectListBase[(int)eObjName.totalPowerText]);
        ChangeText((_team == eFuYingTeam.Right) ? mFuYingBattleData.GetRightPower().ToString() : mFuYingBattleData.GetLeftPower().ToString(), ref m_objectListBase[(int)eObjName.totalPower]);

        DisplayFuYingRole(_team);

        UpdateFuYingFormationData(_team);
    }

    /// <summary>
    /// Looks up the other player. On null it returns with m_player still null, before any button is
    /// changed.
    /// </summary>
    private void SetDisplay(object[] _objects, int _originate)
    {
        int playerId = (int)_objects[0];
        m_player = DC.GetOtherPlayerDeital(playerId);
        if (m_player == null)
            return;

        // Button layout follows the payload length. Two elements show no button, three show the
        // single confirm button labelled by element 2, and four show the yes and no pair labelled
        // by elements 2 and 3. All three are hidden first so only the chosen layout is visible.
        // Origins other than Friend, Mail and WuYing change nothing here.
        switch ((eSubFunction)_originate)
        {
            case eSubFunction.Friend:
            case eSubFunction.Mail:
                m_objectListBase[(int)eObjName.confirmBtn].SetActive(false);
                m_objectListBase[(int)eObjName.yesBtn].SetActive(false);
                m_objectListBase[(int)eObjName.noBtn].SetActive(false);

                switch (_objects.Length)
                {
                    case 2:
                        break;

                    case 3:
                        eGameText btnText0 = (eGameText)(int)_objects[2];
                        m_objectListBase[(int)eObjName.confirmBtn].SetActive(true);
                        SetTextAndShadow(m_objectListBase[(int)eObjName.confirmBtn], DC.GetGameText(btnText0));
                        SetBtnLogic(btnText0, m_objectListBase[(int)eObjName.confirmBtn], _originate);
                        break;

                    // For example, a Mail payload { id, (int)eSubFunction.Mail,
                    // (int)eGameText.FRIEND_AGREE, (int)eGameText.FRIEND_REJECT } has length 4.
                    // SetBtnLogic then targets yes at accepting the request and no at deleting it.
                    case 4:
                        eGameText btnText1 = (eGameText)(int)_objects[2];
                        eGameText btnText2 = (eGameText)(int)_objects[3];
                        m_objectListBase[(int)eObjName.yesBtn].SetActive(true);
                        m_objectListBase[(int)eObjName.noBtn].SetActive(true);
                        SetTextAndShadow(m_objectListBase[(int)eObjName.yesBtn], DC.GetGameText(btnText1));
                        SetTextAndShadow(m_objectListBase[(int)eObjName.noBtn], DC.GetGameText(btnText2));
                        SetBtnLogic(btnText1, m_objectListBase[(int)eObjName.yesBtn], _originate);
                        SetBtnLogic(btnText2, m_objectListBase[(int)eObjName.noBtn], _originate);
                        break;
                }
                break;

            // WuYing ignores a length-3 payload. With length 4, the yes button gets battle logic
            // through SetBtnLogic, and the no button is wired directly to the friend invite
            // command.
            case eSubFunction.WuYing:
                m_objectListBase[(int)eObjName.confirmBtn].SetActive(false);
                m_objectListBase[(int)eObjName.yesBtn].SetActive(false);
                m_objectListBase[(int)eObjName.noBtn].SetActive(false);

                switch (_objects.Length)
                {
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        m_objectListBase[(int)eObjName.yesBtn].SetActive(true);
                        m_objectListBase[(int)eObjName.noBtn].SetActive(true);

                        // Stores the viewed player's id and name under "BE_TargetFriend" in
                        // SafeManager. This happens before the no button's invite command is
                        // attached, so the value is already present whenever that button can be
                        // pressed.
                        FriendStruct iFriendStruct = new FriendStruct();
                        iFriendStruct.playerID = m_player.playerID;
                        iFriendStruct.playerName = m_player.name;
                        SafeManager.Instance.Set("BE_TargetFriend", iFriendStruct);

                        eGameText btnText3 = (eGameText)(int)_objects[2];
                        eGameText btnText4 = (eGameText)(int)_objects[3];
                        SetTextAndShadow(m_objectListBase[(int)eObjName.yesBtn], DC.GetGameText(btnText3));
                        SetTextAndShadow(m_objectListBase[(int)eObjName.noBtn], DC.GetGameText(btnText4));
                        SetBtnLogic(btnText3, m_objectListBase[(int)eObjName.yesBtn], _originate);
                        // The no button runs the command named by GUIFriend_Btn_Invite's type
                        // name, with an empty argument array, rather than going through
                        // SetBtnLogic.
                        m_objectListBase[(int)eObjName.noBtn].AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle
                            = () =>
                            {
                                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_Btn_Invite).ToString(), new object[0]);
                            };
                        break;
                }

                // The record block exists only for WuYing, so its slot array is created here and
                // filled with the record name lookup before captions and values are written. This
                // runs for every payload length.
                m_objectListAnother = new GameObject[(int)eObjNameAnother.MAX];
                FindGameObject(ref m_objectListAnother, TargetObject, GetEnumAnotherFromString);

                DisplayStaticAnother();
                DisplayDetailAnother();
                break;
        }
    }

    /// <summary>
    /// Captions shared by the local and other-player views; the FuYing view sets its own captions
    /// instead.
    /// </summary>
    private void DisplayStatic()
    {
        ChangeText(DC.GetGameText(eGameText.PLAYER_ID), ref m_objectListBase[(int)eObjName.playerNameText]);
        ChangeText(DC.GetGameText(eGameText.PLAYER_LEVEL), ref m_objectListBase[(int)eObjName.playerLvText]);
        ChangeText(DC.GetGameText(eGameText.ACTIVITY), ref m_objectListBase[(int)eObjName.playerActiveText]);
        ChangeText(DC.GetGameText(eGameText.WUYING_NOW_RANKING), ref m_objectListBase[(int)eObjName.nowRankText]);
    }

    /// <summary>
    /// Fills values for the local player when m_player is null, and for the fetched player
    /// otherwise. Only the local player gets the experience text and bar; power, roles and
    /// formation are filled in both cases.
    /// </summary>
    private void DisplayDetail()
    {
        UpdatePlayerIcon();

        if (m_player == null)
        {
            int iLevel = DC.playerLevel;
            // nextLvExp is the experience total the player service reports for the current level.
            int nextLvExp = DC.playerService.GetLevelMaxExp(iLevel);
            TeldatiaLayerDefaultBar expBarScrit = null;

            // GUIProfile.
            ChangeText(DC.playerName, ref m_objectListBase[(int)eObjName.playerName]);
            ChangeText(DC.playerLevel.ToString(), ref m_objectListBase[(int)eObjName.playerLv]);
            ChangeText(DC.playerActiveScore.ToString(), ref m_objectListBase[(int)eObjName.playerActive]);
            ChangeText(DC.GetGameText(eGameText.EXP), ref m_objectListBase[(int)eObjName.playerBarText]);
            // When the difference is exactly -1, the LV_FULL text goes into playerBarNu and the
            // remaining-experience line is not written. Otherwise, nextLvExp 1000 with playerExp
            // 250 shows 750 and sets the bar to 0.25. When nextLvExp is 0, the text shows 0 and
            // the bar is forced to 1.0 instead of dividing by zero.
            if (nextLvExp - DC.playerExp == -1)
                ChangeText(DC.GetGameText(eGameText.LV_FULL), ref m_objectListBase[(int)eObjName.playerBarNu]);
            else
            {
                string exp = (nextLvExp == 0) ? nextLvExp.ToString() : (nextLvExp - DC.playerExp).ToString();
                ChangeText(DC.GetGameText(eGameText.NEXT_LEVEL_NEED_EXP, exp), ref m_objectListBase[(int)eObjName.playerBarNexText]);
            }
            // If the bar object has no TeldatiaLayerDefaultBar component, the fill ratio is simply
            // not set.
            expBarScrit = m_objectListBase[(int)eObjName.playerBar].GetComponent<TeldatiaLayerDefaultBar>();
            if (expBarScrit != null)
                expBarScrit.barThumb = (nextLvExp == 0) ? 1.0f : (float)DC.playerExp / (float)nextLvExp;

            // A ranking of -1 shows the NON text instead of a number. The same rule applies to the
            // other player's ranking below.
            if (DC.selfRanking == -1)
                ChangeText(DC.GetGameText(eGameText.NON), ref m_objectListBase[(int)eObjName.nowRank]);
            else
                ChangeText(DC.selfRanking.ToString(), ref m_objectListBase[(int)eObjName.nowRank]);
        }
        else
        {
            // GUIPlayerReview.
            ChangeText(m_player.name, ref m_objectListBase[(int)eObjName.playerName]);
            ChangeText(m_player.playerLevel.ToString(), ref m_objectListBase[(int)eObjName.playerLv]);
            ChangeText(m_player.playerActiveScore.ToString(), ref m_objectListBase[(int)eObjName.playerActive]);
            if (m_player.playerRanking == -1)
                ChangeText(DC.GetGameText(eGameText.NON), ref m_objectListBase[(int)eObjName.nowRank]);
            else
                ChangeText(m_player.playerRanking.ToString(), ref m_objectListBase[(int)eObjName.nowRank]);
        }

        // Public
        ChangeText(DC.GetGameText(eGameText.TEAM_POWER), ref m_objectListBase[(int)eObjName.totalPowerText]);
        // GetTotalPower makes the same self-or-other choice on m_player as this method.
        ChangeText(GetTotalPower().ToString(), ref m_objectListBase[(int)eObjName.totalPower]);

        DisplayRole();

        UpdateFormationData();
    }

    /// <summary>
    /// Called only from the WuYing branch, after m_objectListAnother has been allocated and filled.
    /// </summary>
    private void DisplayStaticAnother()
    {
        ChangeText(DC.GetGameText(eGameText.WUYING_HIGHEST_RANKING), ref m_objectListAnother[(int)eObjNameAnother.bestRankText]);
        ChangeText(DC.GetGameText(eGameText.WUYING_LASTING_DAYS), ref m_objectListAnother[(int)eObjNameAnother.bestRankTimeText]);
        ChangeText(DC.GetGameText(eGameText.COMBAT_HISTORY_WIN), ref m_objectListAnother[(int)eObjNameAnother.winText]);
        ChangeText(DC.GetGameText(eGameText.LOSE), ref m_objectListAnother[(int)eObjNameAnother.loseText]);
        ChangeText(DC.GetGameText(eGameText.WUYING_HIGHEST_SERIAL_WINS), ref m_objectListAnother[(int)eObjNameAnother.winSerialText]);
    }

    /// <summary>
    /// Reads m_player without a check; SetDisplay reaches this only after its early return for a
    /// null player.
    /// </summary>
    private void DisplayDetailAnother()
    {
        ChangeText(m_player.highestRanking.ToString(), ref m_objectListAnother[(int)eObjNameAnother.bestRank]);
        ChangeText(m_player.lastingDays.ToString(), ref m_objectListAnother[(int)eObjNameAnother.bestRankTime]);
        ChangeText(m_player.winTimes.ToString(), ref m_objectListAnother[(int)eObjNameAnother.win]);
        ChangeText(m_player.loseTimes.ToString(), ref m_objectListAnother[(int)eObjNameAnother.lose]);
        ChangeText(m_player.highestSerialWins.ToString(), ref m_objectListAnother[(int)eObjNameAnother.winSerial]);
    }

    /// <summary>
    /// Expects a PlayerReviewBtnLogic already attached to the button. For Mail, only FRIEND_AGREE
    /// and FRIEND_REJECT set a target; any other label leaves the target unchanged. Friend and
    /// WuYing each set one target regardless of label. Every call sets PlayerID from m_player,
    /// which callers reach only with m_player set.
    /// </summary>
    private void SetBtnLogic(eGameText iBtnGameText, GameObject iBtnObj, int iOriginate)
    {
        PlayerReviewBtnLogic iPlayerReviewBtnLogic = iBtnObj.GetComponent<PlayerReviewBtnLogic>();
        switch ((eSubFunction)iOriginate)
        {
            case eSubFunction.Mail:
                switch (iBtnGameText)
                {
                    case eGameText.FRIEND_AGREE:
                        iPlayerReviewBtnLogic.Target = PlayerReviewBtnLogic.eTarget.Mail_FriendAccept;
                        break;
                    case eGameText.FRIEND_REJECT:
                        iPlayerReviewBtnLogic.Target = PlayerReviewBtnLogic.eTarget.Mail_FriendDelete;
                        break;
                }
                break;
            case eSubFunction.Friend:
                iPlayerReviewBtnLogic.Target = PlayerReviewBtnLogic.eTarget.Friend;
                break;
            case eSubFunction.WuYing:
                iPlayerReviewBtnLogic.Target = PlayerReviewBtnLogic.eTarget.WuYing_Battle;
                break;
        }
        iPlayerReviewBtnLogic.PlayerID = m_player.playerID;
    }

    /// <summary>
    /// Follows the same flow as UpdatePlayerIcon, but the icon id comes from the chosen battle
    /// side. The side and both icon ids are logged as a warning first.
    /// </summary>
    private void UpdateFuYingPlayerIcon(eFuYingTeam iTeam)
    {
        TeldatiaDebug.LogWarning("UpdateFuYingPlayerIcon " + iTeam.ToString() 
            + ", " + mFuYingBattleData.mRightPlayerIconId + ", " + mFuYingBattleData.mLeftPlayerIconId);
        BagGoods iGoods = EquipItemProxy.GetGoods((iTeam == eFuYingTeam.Right) ? mFuYingBattleData.mRightPlayerIconId : mFuYingBattleData.mLeftPlayerIconId);
        GameObject[] iObjArray = new GameObject[] { m_objectListBase[(int)eObjName.playerIcon] };
        string iAsset = "soulcard_icon_default";

        if (iGoods != null)
            iAsset = iGoods.GetDetailProxy().assetLittleIcon;

        TeldatiaThread.Start(ChangeIconList(new string[] { iAsset },
                    iObjArray,
                    false,
                    () => { m_objectListBase[(int)eObjName.playerIcon] = iObjArray[0]; }
                    )
                );
    }

    /// <summary>
    /// Looks up the icon item for the local player or for m_player, and falls back to the default
    /// asset name when no item is found. The slot object is passed in a one-element array. The
    /// callback copies whatever that array holds afterwards back into the playerIcon slot, so later
    /// refreshes, such as those from message 182, work on that object.
    /// </summary>
    private void UpdatePlayerIcon()
    {
        BagGoods iGoods = EquipItemProxy.GetGoods((m_player == null) ? DC.playerIcon : m_player.playerIcon);
        GameObject[] iObjArray = new GameObject[] { m_objectListBase[(int)eObjName.playerIcon] };
        string iAsset = "soulcard_icon_default";

        if (iGoods != null)
            iAsset = iGoods.GetDetailProxy().assetLittleIcon;

        TeldatiaThread.Start(    ChangeIconList(new string[] { iAsset },
                            iObjArray,
                            false,
                            () => { m_objectListBase[(int)eObjName.playerIcon] = iObjArray[0]; }
                        )
                    );
    }

    /// <summary>
    /// Adds a FuMoButtonLogic to the rename button and routes its click to OnChangeClick. Only the
    /// local-profile path calls this.
    /// </summary>
    private void ChangeNameBtn()
    {
        m_objectListBase[(int)eObjName.changeNameBtn].gameObject.AddComponent<FuMoButtonLogic>().OnClick(() => { OnChangeClick(); });
    }

    /// <summary>
    /// Opens a dialog whose message includes the rename cost from the other settings and whose
    /// confirm action is named "ChangeNameCommand". The remaining arguments are passed as empty or
    /// default values.
    /// </summary>
    private void OnChangeClick()
    {
        DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_NAME_SET),
                                                DC.GetGameText(eGameText.MSG_C_CHANGE_NAME, DC.GetOtherSettings(eOtherSettings.CHANGE_NAME_ECOINS_COST)),
                                                DC.GetGameText(eGameText.CLOSE), string.Empty,
                                                DC.GetGameText(eGameText.CONFIRM),
                                                "ChangeNameCommand",
                                                string.Empty,
                                                0,
                                                false,
                                                string.Empty, string.Empty, string.Empty, " ", string.Empty
                                            );
    }

    /// <summary>
    /// Finds the btnText and btnTextShadow children of the given button through the text lookup and
    /// writes the same string to both.
    /// </summary>
    private void SetTextAndShadow(GameObject iObject, string iContent)
    {
        GameObject[] iArray;
        iArray = new GameObject[(int)eObjNameText.MAX];
        FindGameObject(ref iArray, iObject, GetEnumTextFromString);
        ChangeText(iContent, ref iArray[(int)eObjNameText.btnText]);
        ChangeText(iContent, ref iArray[(int)eObjNameText.btnTextShadow]);
    }

    /// <summary>
    /// For the local player, sums GetPower over the non-null entries of the battle array. For
    /// another player, it sums over partner entries whose partnerID is above 0. For example, powers
    /// 1200, an empty slot and 800 give 2000; with no qualifying entries the result is 0.
    /// </summary>
    private int GetTotalPower()
    {
        int nTotalPower = 0;

        if (m_player == null)
        {
            Partner[] iParter = DC.battleArray();
            foreach (Partner iTmp in iParter.Where(x => x != null))
                nTotalPower += iTmp.GetPower();
        }
        else
        {
            foreach (WuYingPartnerData iTmp in m_player.wuYingPartnerData.Where(x => x.partnerID > 0))
                nTotalPower += iTmp.GetPower();
        }

        return nTotalPower;
    }

    /// <summary>
    /// Performs the same per-slot fill as DisplayRole, using the partners of the chosen battle
    /// side, where a partner_id of 0 or less marks an empty slot. The partner array needs three
    /// non-null entries because partner_id is read on each. The review button always gets false as
    /// its second argument.
    /// </summary>
    private void DisplayFuYingRole(eFuYingTeam iTeam)
    {
        Partner[] iRole = new Partner[3];
        Partner[] iPartner = (iTeam == eFuYingTeam.Right) ? mFuYingBattleData.RightPartner : mFuYingBattleData.LeftPartner;
        for (int i=0; i<=2; i++)
        {
            iRole[i] = (iPartner[i].partner_id <= 0) ? null : iPartner[i];
        }

        for (int i = 0; i <= 2; i++)
        {
            GameObject[] iObject;
            iObject = new GameObject[(int)eObjNameRole.MAX];
            FindGameObject(ref iObject, m_objectListBase[(int)eObjName.rolePart1 + i], GetEnumRoleFromString);

            // ROLE_NUMBER + i relies on the three slot captions being consecutive eGameText
            // values, so slot 1 uses the value right after ROLE_NUMBER.
            ChangeText(DC.GetGameText(eGameText.ROLE_NUMBER + i), ref iObject[(int)eObjNameRole.partText]);

            // An empty slot gets its BoxCollider disabled so it cannot be clicked. Its icon,
            // level, power and soul card objects are left as they were.
            if (iRole[i] == null)
            {
                m_objectListBase[(int)eObjName.rolePart1 + i].GetComponent<BoxCollider>().enabled = false;
                continue;
            }

            TeldatiaThread.Start(ChangeIconList(new string[] { iRole[i].detail.assetMiddleIcon },
                                new GameObject[] { iObject[(int)eObjNameRole.roleIcon] },
                                true));
            ChangeText(DC.GetGameText(eGameText.LEVEL, iRole[i].lv), ref iObject[(int)eObjNameRole.roleLv]);
            ChangeText(DC.GetGameText(eGameText.POWER, iRole[i].GetPower()), ref iObject[(int)eObjNameRole.rolePower]);

            SoulCard[] iSoulcard = iRole[i].soulCard;
            // Soul card indices 0 to 2 map onto soulPart1 to soulPart3, so the soul card array
            // needs at least three entries. Null cards are skipped and leave that icon unchanged.
            for (int j = 0; j <= 2; j++)
            {
                if (iSoulcard[j] == null)
                    continue;

                TeldatiaThread.Start(ChangeIconList(new string[] { iSoulcard[j].detail.quality.assetQualitySoulIcon },
                                    new GameObject[] { iObject[(int)eObjNameRole.soulPart1 + j] }));
            }

            OpenReviewBtnLogic iBtnScript = m_objectListBase[(int)eObjName.rolePart1 + i].GetComponent<OpenReviewBtnLogic>();
            iBtnScript.Target = OpenReviewBtnLogic.eTarget.GoToRoleReview;
            iBtnScript.SetObjects(iRole[i], false);
        }

    }

    /// <summary>
    /// Builds the three partners to show: the local battle array as it is, or the other player's
    /// partner data converted to Partner, with a partnerID of 0 or less becoming null. Each slot
    /// then gets its caption. Filled slots also get an icon, level, power, soul card icons and a
    /// review button whose second argument is true only for the local player.
    /// </summary>
    private void DisplayRole()
    {
        Partner[] iPlayerPartner = new Partner[3];

        // The battle array replaces the fresh three-element array, so it must itself hold at least
        // three entries for the loop below.
        if (m_player == null)   iPlayerPartner = DC.battleArray();
        else
        {
            for (int i = 0; i <= 2; i++)
            {
                // The explicit cast converts each WuYingPartnerData to Partner. The data array
                // needs at least three entries.
                iPlayerPartner[i] = (m_player.wuYingPartnerData[i].partnerID <= 0) ? null : (Partner)m_player.wuYingPartnerData[i];
            }
        }

        // rolePart1 + i walks the three role panels, which are consecutive in eObjName.
        for (int i = 0; i <= 2; i++)
        {
            GameObject[] iObject;
            iObject = new GameObject[(int)eObjNameRole.MAX];
            FindGameObject(ref iObject, m_objectListBase[(int)eObjName.rolePart1 + i], GetEnumRoleFromString);

            ChangeText(DC.GetGameText(eGameText.ROLE_NUMBER + i), ref iObject[(int)eObjNameRole.partText]);

            if (iPlayerPartner[i] == null)
            {
                m_objectListBase[(int)eObjName.rolePart1 + i].GetComponent<BoxCollider>().enabled = false;
                continue;
            }

            TeldatiaThread.Start(ChangeIconList(new string[] { iPlayerPartner[i].detail.assetMiddleIcon },
                                new GameObject[] { iObject[(int)eObjNameRole.roleIcon] },
                                true));
            ChangeText(DC.GetGameText(eGameText.LEVEL, iPlayerPartner[i].lv), ref iObject[(int)eObjNameRole.roleLv]);
            ChangeText(DC.GetGameText(eGameText.POWER, iPlayerPartner[i].GetPower()), ref iObject[(int)eObjNameRole.rolePower]);

            SoulCard[] iSoulcard = iPlayerPartner[i].soulCard;
            for (int j = 0; j <= 2; j++)
            {
                if (iSoulcard[j] == null)
                    continue;

                TeldatiaThread.Start(ChangeIconList(new string[] { iSoulcard[j].detail.quality.assetQualitySoulIcon },
                                    new GameObject[] { iObject[(int)eObjNameRole.soulPart1 + j] }));
            }

            OpenReviewBtnLogic iBtnScript = m_objectListBase[(int)eObjName.rolePart1 + i].GetComponent<OpenReviewBtnLogic>();
            iBtnScript.Target = OpenReviewBtnLogic.eTarget.GoToRoleReview;
            iBtnScript.SetObjects(iPlayerPartner[i], ((m_player == null) ? true : false));
        }
    }

    /// <summary>
    /// Works like UpdateFormationData, but the formation comes from the chosen side of the battle
    /// entry.
    /// </summary>
    private void UpdateFuYingFormationData(eFuYingTeam iTeam)
    {
        FormationData iFormationData = (iTeam == eFuYingTeam.Right) ? mFuYingBattleData.RightFormation : mFuYingBattleData.LeftFormation;

        if (iFormationData == null)
        {
            m_objectListBase[(int)eObjName.formationIcon].SetActive(false);
            m_objectListBase[(int)eObjName.formationText].SetActive(false);
            m_objectListBase[(int)eObjName.formationQuality].SetActive(false);
        }
        else
        {
            m_objectListBase[(int)eObjName.formationIcon].SetActive(true);
            m_objectListBase[(int)eObjName.formationText].SetActive(true);
            m_objectListBase[(int)eObjName.formationQuality].SetActive(false);

            GameObject[] iObjList = new GameObject[] { m_objectListBase[(int)eObjName.formationIcon], m_objectListBase[(int)eObjName.formationQuality] };

            TeldatiaThread.Start(ChangeIconList(new string[] { iFormationData.assetLittleIcon, iFormationData.quality.assetQualityFormation },
                                iObjList,
                                true,
                                () =>
                                {
                                    m_objectListBase[(int)eObjName.formationIcon] = iObjList[0];
                                    m_objectListBase[(int)eObjName.formationQuality] = iObjList[1];
                                }
                            ));

            string iFormationDataText = string.Format("{0} {1}",
                                                    DC.GetGameText(GetEquipQualityColor((eEquipQuality)(iFormationData.quality.qualityTypeID)), iFormationData.name),
                                                    DC.GetGameText(eGameText.LEVEL, iFormationData.Level)
                                                    );
            ChangeText(iFormationDataText, ref m_objectListBase[(int)eObjName.formationText]);
        }
    }

    /// <summary>
    /// Picks the local current formation, or the other player's formation by id. A null formation
    /// hides the icon, name and quality frame. Otherwise the icon and name are shown and the frame
    /// is hidden before both icons are changed. The callback copies the two resulting objects back
    /// into their slots.
    /// </summary>
    private void UpdateFormationData()
    {
        FormationData iFormationData = (m_player == null) ? DC.formationService.FormationDataNow : DC.formationService.GetFormationData(m_player.formationID);

        if (iFormationData == null)
        {
            m_objectListBase[(int)eObjName.formationIcon].SetActive(false);
            m_objectListBase[(int)eObjName.formationText].SetActive(false);
            m_objectListBase[(int)eObjName.formationQuality].SetActive(false);
        }
        else
        {
            m_objectListBase[(int)eObjName.formationIcon].SetActive(true);
            m_objectListBase[(int)eObjName.formationText].SetActive(true);
            m_objectListBase[(int)eObjName.formationQuality].SetActive(false);

            GameObject[] iObjList = new GameObject[] { m_objectListBase[(int)eObjName.formationIcon], m_objectListBase[(int)eObjName.formationQuality] };

            TeldatiaThread.Start(ChangeIconList(new string[] { iFormationData.assetLittleIcon, iFormationData.quality.assetQualityFormation },
                                iObjList,
                                true,
                                () =>
                                {
                                    m_objectListBase[(int)eObjName.formationIcon] = iObjList[0];
                                    m_objectListBase[(int)eObjName.formationQuality] = iObjList[1];
                                }
                            ));

            // The text is the name wrapped in the colour text picked from the quality type id
            // (cast to eEquipQuality), then a space, then the LEVEL text for the formation level.
            string iFormationDataText = string.Format("{0} {1}",
                                                    DC.GetGameText(GetEquipQualityColor((eEquipQuality)(iFormationData.quality.qualityTypeID)), iFormationData.name),
                                                    DC.GetGameText(eGameText.LEVEL, iFormationData.Level)
                                                    );
            ChangeText(iFormationDataText, ref m_objectListBase[(int)eObjName.formationText]);
        }
    }

    /// <summary>
    /// Maps record child names to eObjNameAnother slots; unknown names give None (-1).
    /// </summary>
    private int GetEnumAnotherFromString(string iObjName)
    {
        switch (iObjName)
        {
            case "bestRankText":
                return (int)eObjNameAnother.bestRankText;
            case "bestRank":
                return (int)eObjNameAnother.bestRank;
            case "bestRankTimeText":
                return (int)eObjNameAnother.bestRankTimeText;
            case "bestRankTime":
                return (int)eObjNameAnother.bestRankTime;
            case "winText":
                return (int)eObjNameAnother.winText;
            case "win":
                return (int)eObjNameAnother.win;
            case "loseText":
                return (int)eObjNameAnother.loseText;
            case "lose":
                return (int)eObjNameAnother.lose;
            case "winSerialText":
                return (int)eObjNameAnother.winSerialText;
            case "winSerial":
                return (int)eObjNameAnother.winSerial;
        }
        return (int)eObjNameAnother.None;
    }

    /// <summary>
    /// Only the two button label names match; any other name gives None.
    /// </summary>
    private int GetEnumTextFromString(string iObjName)
    {
        switch (iObjName)
        {
            case "btnText":
                return (int)eObjNameText.btnText;
            case "btnTextShadow":
                return (int)eObjNameText.btnTextShadow;
        }
        return (int)eObjNameText.None;
    }

    /// <summary>
    /// Maps role panel child names to eObjNameRole slots; unknown names give None.
    /// </summary>
    private int GetEnumRoleFromString(string iObjName)
    {
        switch (iObjName)
        {
            case "partText":
                return (int)eObjNameRole.partText;
            case "roleIcon":
                return (int)eObjNameRole.roleIcon;
            case "roleLv":
                return (int)eObjNameRole.roleLv;
            case "rolePower":
                return (int)eObjNameRole.rolePower;
            case "soulPart1":
                return (int)eObjNameRole.soulPart1;
            case "soulPart2":
                return (int)eObjNameRole.soulPart2;
            case "soulPart3":
                return (int)eObjNameRole.soulPart3;
        }
        return (int)eObjNameRole.None;
    }

    /// <summary>
    /// Names must match the prefab children exactly, and several differ from the slot names.
    /// "totalPower_" fills totalPower; "lineupIcon", "lineupNameText" and "qualityFrame" fill the
    /// three formation slots; and the L_View_Player_RolePart names fill the three role slots. Any
    /// other name gives None.
    /// </summary>
    protected override int GetEnumFromString(string iObjName)
    {
        switch (iObjName)
        {
            case "playerIcon":
                return (int)eObjName.playerIcon;
            case "playerNameText":
                return (int)eObjName.playerNameText;
            case "playerName":
                return (int)eObjName.playerName;
            case "playerLvText":
                return (int)eObjName.playerLvText;
            case "playerLv":
                return (int)eObjName.playerLv;
            case "playerActiveText":
                return (int)eObjName.playerActiveText;
            case "playerActive":
                return (int)eObjName.playerActive;
            case "nowRankText":
                return (int)eObjName.nowRankText;
            case "nowRank":
                return (int)eObjName.nowRank;
            case "totalPowerText":
                return (int)eObjName.totalPowerText;
            case "totalPower_":
                return (int)eObjName.totalPower;
            case "L_View_Player_RolePart1":
                return (int)eObjName.rolePart1;
            case "L_View_Player_RolePart2":
                return (int)eObjName.rolePart2;
            case "L_View_Player_RolePart3":
                return (int)eObjName.rolePart3;
            case "changeIconBtn":
                return (int)eObjName.changeIconBtn;
            case "changeNameBtn":
                return (int)eObjName.changeNameBtn;
            case "confirmBtn":
                return (int)eObjName.confirmBtn;
            case "yesBtn":
                return (int)eObjName.yesBtn;
            case "noBtn":
                return (int)eObjName.noBtn;
            case "playerBarText":
                return (int)eObjName.playerBarText;
            case "playerBar":
                return (int)eObjName.playerBar;
            case "playerBarNexText":
                return (int)eObjName.playerBarNexText;
            case "playerBarNu":
                return (int)eObjName.playerBarNu;
            case "lineupIcon":
                return (int)eObjName.formationIcon;
            case "lineupNameText":
                return (int)eObjName.formationText;
            case "qualityFrame":
                return (int)eObjName.formationQuality;
            case "nowRankBg":
                return (int)eObjName.nowRankBg;
            case "playerActiveBg":
                return (int)eObjName.playerActiveBg;
            case "playerBarBg":
                return (int)eObjName.playerBarBg;
        }

        return (int)eObjName.None;
    }
}
