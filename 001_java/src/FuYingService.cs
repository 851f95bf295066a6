/*
 * Keeps the client-side state for the FuYing tournament and its wagers: the local player's own
 * match list, the day's wager match list, each player's lineup and formation, a season-restart
 * timer and a wager-start timer. Server messages and setter calls fill Hashtables keyed by match
 * serial or player id, then broadcast module messages so views refresh. FuYingBattleData rows hold
 * a reference back to the service and read lineups, formations, wager data and start times through
 * it on demand, so SetFighterData must run before those getters return data. Clears that would
 * disturb an open FuYing page are held in flags until CanClearDataNow applies them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class FuYingService : ServiceBase, IFuYingService
										 , IFuYingServiceForData
{
    /// <summary>
    /// 下場戰鬥的時間(目前規劃在換季/錦標賽結束前半小時刪除當天競猜場次)
    /// </summary>
    DateTime nextFireDateTime = DateTime.MinValue;
    /// <summary>
    /// Returns the time left until nextFireDateTime, negative once it has passed. While no target
    /// is set the field stays DateTime.MinValue and this returns TimeSpan.MinValue, which makes
    /// WaitForRestart skip both waits and finish at once.
    /// </summary>
    public TimeSpan NextFireTime
    {
        get
        {
            if (nextFireDateTime == DateTime.MinValue)
                return TimeSpan.MinValue;

            return nextFireDateTime - dataModule.Now;
        }
    }
    bool needRestartSeason;
    bool needClearWagerList;
    bool isRestartTimerStarted = false;
    bool isWagerTimeCounting = false;
    /// <summary>
    /// The target is overwritten even while a timer runs; the running coroutine rereads
    /// NextFireTime after each day-long wait, so a new target is picked up at that point.
    /// </summary>
    public void SetNextFireTime(long iSeconds)
    {
        nextFireDateTime = dataModule.ConvertLongToDateTime(iSeconds);

        if (isRestartTimerStarted)
            return;

        isRestartTimerStarted = true;
        // isRestartTimerStarted is cleared when the wait ends, or at once if the target is already
        // past, so a later fire time starts a new timer.
        TeldatiaThread.Start(WaitForRestart());
    }

    /// <summary>
    /// Waits in whole-day steps, rereading the remaining time after each 86400-second wait, then
    /// waits the last remainder. At that point it starts the new season, or only sets
    /// needRestartSeason when the FuYing page is showing, so that CanClearDataNow runs it later.
    /// Example: 2.5 days left gives two day-long waits, then about half a day.
    /// </summary>
    IEnumerator WaitForRestart()
    {
        TimeSpan _waitTime = NextFireTime;

        while (_waitTime.TotalDays >= 1)
        {
            yield return new WaitForSeconds(86400f);

            _waitTime = NextFireTime;
        }

        if (_waitTime.TotalSeconds > 0)
        {
            yield return new WaitForSeconds((Single)_waitTime.TotalSeconds);

            if (!IsInFuYingPage())
            {
                NewSeasonStart();
            }
            else
            {
                needRestartSeason = true;
            }
        }

        isRestartTimerStarted = false;
    }

    /// <summary>
    /// 0 means applied, -1 not applied, and -2 makes IsOpenFuYing false; the IsApply setter only
    /// writes 0 or -1.
    /// </summary>
    public sbyte isApply = -1;
    public Boolean IsApply
    {
        set
        {
            isApply = value ? (sbyte)0 : (sbyte)(-1);
        }

        get
        {
            return isApply == 0;
        }
    }

    public Boolean IsOpenFuYing
    {
        // Each call that returns true also calls SetCurrentFuYing on the notification singleton,
        // so reading this property has that side effect.
        get
        {
            if (isApply == -2)
                return false;

			// set fuying notification
			LocalNotification_PORPG.instance.SetCurrentFuYing ();

            return true;
        }
    }

    /// <summary>
    /// 是否可以開啟比賽重播的功能 (byte)0 不開啟 1 開啟
    /// </summary>
    public byte isOpenReplay
    {
        set;
        get;
    }

    public int CanWagerAmount
    {
        // The FUYING_WAGER_AMOUNT setting minus the wagers placed this season; IsWagerTimeNow
        // treats zero or below as no wagers left.
        get
        {
            return dataModule.GetOtherSettings(eOtherSettings.FUYING_WAGER_AMOUNT) - wagerAmount;
        }
    }

    /// <summary>
    /// The arrays keep server order and any duplicate entries; the Hashtables below index the same
    /// objects by match serial.
    /// </summary>
    FuYingBattleData[] FuYingBattleDataArray;
    FuYingBattleData[] FuYingWagerDataArray;

    Hashtable FuYingBattleDataList = new Hashtable();
    Hashtable FuYingWagerDataList = new Hashtable();

	MessageForPresentation[] _messageForPresentations;

    /// <summary>
    /// Builds the local player's own match list from parallel arrays with one entry per match; the
    /// left side is always the local player and the right side the opponent.
    /// </summary>
    public void SetBattleDataList(int[] iSerialId, int[] iPlayerID, String[] iName, int[] iIcon, Byte[] iWin, byte[] iGotReward, Int32[] iLevel)
    {
        // Assigns new containers instead of clearing the old ones, so arrays handed out earlier by
        // GetBattleList keep their old contents.
        FuYingBattleDataList = new Hashtable();
        FuYingBattleDataArray = new FuYingBattleData[iSerialId.Length];

        for (int i = 0; i < iSerialId.Length; i++)
        {
            // iWin is reinterpreted as sbyte, and a raw 0 marks the local player as the winner.
            FuYingBattleData NewData = new FuYingBattleData()
            {
                mFuYingService = this,
                mSerialID = iSerialId[i],
                mRightPlayerID = iPlayerID[i],
                mRightName = iName[i],
                mRightPlayerIconId = iIcon[i],
                mRightLevel = iLevel[i],

                mLeftWinLose = (sbyte)iWin[i],
                IsPlayerWin = (sbyte)iWin[i] == 0,

                mIsGotReward = iGotReward[i],

                mLeftPlayerID = dataModule.playerID,
                mLeftName = dataModule.playerName,
                mLeftPlayerIconId = dataModule.playerIcon
            };

            // A duplicated serial replaces the earlier entry in the table, while both entries stay
            // in the array.
            if (FuYingBattleDataList.ContainsKey(iSerialId[i]))
            {
                FuYingBattleDataList.Remove(iSerialId[i]);
            }
            FuYingBattleDataList.Add(iSerialId[i], NewData);
            FuYingBattleDataArray[i] = NewData;
        }
    }

    /// <summary>
    /// Per-match arrays (serials, left results, wager serials, wager states) hold one entry per
    /// match, and per-player arrays hold two, left then right. Example: match index 1 reads player
    /// indices 2 and 3, so the player arrays must be at least twice as long as iSerialId.
    /// </summary>
    public void SetWagerDataList(int[] iSerialId, int[] iPlayerId, String[] iName, int[] iIcon, int[] iLevel, sbyte[] iLeftWin, int[] iWagerSerialId, int[] iSupportRate, sbyte[] iIsWager, int[] iFyRgID)
    {
        FuYingWagerDataList = new Hashtable();
        FuYingWagerDataArray = new FuYingBattleData[iSerialId.Length];

        for (int _serial = 0, _playerID = 0; _serial < iSerialId.Length; _serial++, _playerID += 2)
        {
            int _rightID = _playerID + 1;

            FuYingBattleData NewData = new FuYingBattleData()
            {
                mFuYingService = this,
                mSerialID = iSerialId[_serial],

                mLeftPlayerID = iPlayerId[_playerID],
                mLeftFyRgID = iFyRgID[_playerID],
                mLeftName = iName[_playerID],
                mLeftPlayerIconId = iIcon[_playerID],
                mLeftLevel = iLevel[_playerID],
                mLeftSupport = iSupportRate[_playerID],

                mRightPlayerID = iPlayerId[_rightID],
                mRightFyRgID = iFyRgID[_rightID],
                mRightName = iName[_rightID],
                mRightPlayerIconId = iIcon[_rightID],
                mRightLevel = iLevel[_rightID],
                mRightSupport = iSupportRate[_rightID],

                mLeftWinLose = iLeftWin[_serial],
                mWagerSerialID = iWagerSerialId[_serial]
            };

            // Any iIsWager value other than Left or Right is stored as None.
            if (iIsWager[_serial] == (sbyte)WagerState.Left)
            {
                NewData.WagerState = WagerState.Left;
            }
            else if (iIsWager[_serial] == (sbyte)WagerState.Right)
            {
                NewData.WagerState = WagerState.Right;
            }
            else
            {
                NewData.WagerState = WagerState.None;
            }

            if (FuYingWagerDataList.ContainsKey(iSerialId[_serial]))
            {
                FuYingWagerDataList.Remove(iSerialId[_serial]);
            }
            FuYingWagerDataList.Add(iSerialId[_serial], NewData);
            FuYingWagerDataArray[_serial] = NewData;
        }

        // Once the list is rebuilt, views get the update message and a timer is armed for the next
        // wager start; WagerTimerCounter returns at once if a timer is already counting.
        dataModule.BroadcastModuleMessage((int)EM_DATAMODULE.MESSAGE_UPDATE_FUYING_WAGER_LIST, new object[] { (sbyte)0 });
        WagerTimerCounter();
    }

    #region 競猜管理
    public void ClearBattleSelfList()
    {
        FuYingBattleDataList.Clear();
        FuYingBattleDataArray = null;
    }

    /// <summary>
    /// Clears needClearWagerList so CanClearDataNow won't repeat the clear. Drops the stored team
    /// ids and resets isWagerTimeCounting so the next SetWagerDataList can arm a fresh timer.
    /// </summary>
    public void ClearWagerList()
    {
        needClearWagerList = false;
        FuYingWagerDataList.Clear();
        FuYingWagerDataArray = null;

        BattleTeamPlayerID.Clear();
        isWagerTimeCounting = false;
    }

    /// <summary>
    /// Resets the whole season: the wager list, every stored lineup and formation, and the wager
    /// count behind CanWagerAmount, then reruns FuYingWagerListCommand.
    /// </summary>
    public void NewSeasonStart()
    {
        needRestartSeason = false;

        ClearWagerList();

        FuYingBattleTeamPartners.Clear();
        FuYingBattleTeamFormations.Clear();

        wagerAmount = 0;

        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuYingWagerListCommand).ToString());
    }

    /// <summary>
    /// Maps a match serial to an int[] holding the left player id, the right player id and the
    /// battle number, written by SetFighterData.
    /// </summary>
    Hashtable BattleTeamPlayerID = new Hashtable();
    private void AddBattleTeamPlayerID(int iSerialId, int[] iPlayerIds)
    {
        if (BattleTeamPlayerID.ContainsKey(iSerialId))
        {
            BattleTeamPlayerID.Remove(iSerialId);
        }

        BattleTeamPlayerID.Add(iSerialId, iPlayerIds);
    }

    /// <summary>
    /// Keyed by player id, not by match, so a player in several matches keeps only the lineup
    /// stored last.
    /// </summary>
    Hashtable FuYingBattleTeamPartners = new Hashtable();
    public void AddPartnerData(int iPlayerId, Partner[] iPartners)
    {
        if (FuYingBattleTeamPartners.ContainsKey(iPlayerId))
        {
            FuYingBattleTeamPartners.Remove(iPlayerId);
        }

        FuYingBattleTeamPartners.Add(iPlayerId, iPartners);
    }

    public Partner[] GetPartnerDataFromId(int iPlayerId)
    {
        if (FuYingBattleTeamPartners.Contains(iPlayerId))
        {
            return FuYingBattleTeamPartners[iPlayerId] as Partner[];
        }

        return null;
    }

    Hashtable FuYingBattleTeamFormations = new Hashtable();
    public FormationData GetFormationFormId(int iPlayerId)
    {
        if (FuYingBattleTeamFormations.Contains(iPlayerId))
        {
            // Only the formation id is stored, and each call resolves it through formationService.
            return dataModule.formationService.GetFormationData((int)FuYingBattleTeamFormations[iPlayerId]);
        }

        return null;
    }

    public void AddFormationData(int iPlayerId, int iFormationId)
    {
        if (FuYingBattleTeamFormations.ContainsKey(iPlayerId))
        {
            FuYingBattleTeamFormations.Remove(iPlayerId);
        }

        FuYingBattleTeamFormations.Add(iPlayerId, iFormationId);
    }

    public FuYingBattleData[] GetBattleList()
    {
        return FuYingBattleDataArray;
    }
    public FuYingBattleData[] GetWagerList()
    {
        return FuYingWagerDataArray;
    }

    public FuYingBattleData GetWagerDataFromSerialId(int iSerialId)
    {
        if (FuYingWagerDataList.ContainsKey(iSerialId))
        {
            return FuYingWagerDataList[iSerialId] as FuYingBattleData;
        }

        return null;
    }

    public bool IsPlayerDataReady(int iSerialId)
    {
        // Ready means the match is known in either list, SetFighterData has recorded its team ids,
        // and both players' lineups are stored. When the serial is in both lists, the wager entry
        // is used.
        if (!FuYingWagerDataList.ContainsKey(iSerialId) && !FuYingBattleDataList.ContainsKey(iSerialId))
            return false;

        if (!BattleTeamPlayerID.ContainsKey(iSerialId))
            return false;

        FuYingBattleData data = FuYingWagerDataList.ContainsKey(iSerialId) ? (FuYingBattleData)FuYingWagerDataList[iSerialId] : (FuYingBattleData)FuYingBattleDataList[iSerialId];

        if (data.LeftPartner == null || data.RightPartner == null)
        {
            return false;
        }

        return true;
    }
    #endregion

    #region 下注 20150306
    /// <summary>
    /// Only NewSeasonStart sets this back to zero.
    /// </summary>
    public int wagerAmount;

    public void WagerPlayer(int iBattleSerialId, int iFyRgId)
    {
        // Hashtable returns null for a missing key, so an unknown serial reaches the -1 reply
        // below instead of throwing.
        FuYingBattleData _data = (FuYingBattleData)FuYingWagerDataList[iBattleSerialId];

        if (_data == null)
        {
            dataModule.BroadcastModuleMessage((int)EM_DATAMODULE.MESSAGE_WAGER_FUYING_PLAYER, new object[] { -1, 0 });
            return;
        }

        // The count rises whether or not iFyRgId matches a side; an id matching neither side
        // leaves WagerState as it was.
        wagerAmount++;

        if (iFyRgId == _data.mLeftFyRgID)
        {
            _data.WagerState = WagerState.Left;
        }
        else if (iFyRgId == _data.mRightFyRgID)
        {
            _data.WagerState = WagerState.Right;
        }
        // Replies with the match serial on success; the path above replies with -1.
        dataModule.BroadcastModuleMessage((int)EM_DATAMODULE.MESSAGE_WAGER_FUYING_PLAYER, new object[] { iBattleSerialId, 0 });
    }

    public bool isApplyTimeOn
    {
        // True only while the signup deadline window is open, meaning its start is at or before
        // now and its end is still ahead. isListViewTimeOn runs the same test on the list deadline
        // entry.
        get
        {
            Hashtable _deadLineHashtable = dataModule.deadlineService.GetDailyFuYingDeadline();
            TimeSpan _start = ((FuYingWagerDeadline)_deadLineHashtable[(int)eFuYingDeadlineType.FUYING_CLOSE_SIGNUP]).startTime - dataModule.Now;
            TimeSpan _end = ((FuYingWagerDeadline)_deadLineHashtable[(int)eFuYingDeadlineType.FUYING_CLOSE_SIGNUP]).endTime - dataModule.Now;
            if (_start.TotalMilliseconds > 0 || _end.TotalMilliseconds <= 0)
            {
                return false;
            }
            return true;
        }
    }
    public bool isListViewTimeOn
    {
        get
        {
            Hashtable _deadLineHashtable = dataModule.deadlineService.GetDailyFuYingDeadline();
            TimeSpan _start = ((FuYingWagerDeadline)_deadLineHashtable[(int)eFuYingDeadlineType.FUYING_CLOSE_LIST]).startTime - dataModule.Now;
            TimeSpan _end = ((FuYingWagerDeadline)_deadLineHashtable[(int)eFuYingDeadlineType.FUYING_CLOSE_LIST]).endTime - dataModule.Now;
            if (_start.TotalMilliseconds > 0 || _end.TotalMilliseconds <= 0)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Returns how many list entries to reveal. The list window is split evenly over listTotal
    /// slots, each capped at 30 minutes, and one more entry shows per elapsed slot. Example: a
    /// 120-minute window with 8 entries gives 15-minute slots, so 40 minutes in gives 40/15=2.67,
    /// truncated to 2, plus 1 makes 3.
    /// </summary>
    public int isListViewTotal(int listTotal)
    {
        Hashtable _deadLineHashtable = dataModule.deadlineService.GetDailyFuYingDeadline();
        TimeSpan eventTotalTime = ((FuYingWagerDeadline)_deadLineHashtable[(int)eFuYingDeadlineType.FUYING_CLOSE_LIST]).endTime- ((FuYingWagerDeadline)_deadLineHashtable[(int)eFuYingDeadlineType.FUYING_CLOSE_LIST]).startTime;
        double perTotalTime = eventTotalTime.TotalMinutes / listTotal;
        // Example: a 600-minute window with 10 entries gives 60-minute slots, cut to 30, so all 10
        // entries show after 270 minutes.
        if (perTotalTime > 30d)
        {
            perTotalTime = 30d;
        }
        TimeSpan _str = dataModule.Now - ((FuYingWagerDeadline)_deadLineHashtable[(int)eFuYingDeadlineType.FUYING_CLOSE_LIST]).startTime;
        int _listViewTotal = (int)(_str.TotalMinutes / perTotalTime) + 1;
        // The result is capped at listTotal. Before the window opens, the elapsed time is
        // negative, so the result is 1 or less.
        if (_listViewTotal > listTotal)
        {
            _listViewTotal = listTotal;
        }
        return _listViewTotal;
    }

    #endregion

    public override void InitService()
    {
        // Destroy removes this same handler, so the two calls must stay paired.
        dataModule.OnMessageHandle += OnMessageHandle;
    }
    public override void Destroy()
    {
        dataModule.OnMessageHandle -= OnMessageHandle;
    }

    /// <summary>
    /// Unboxing casts need the exact boxed types: iObject[0] must be a byte, iObject[1] an int and,
    /// for END_NEW_TOURNAMENT, iObject[2] a long, or the cast throws InvalidCastException.
    /// </summary>
    private void OnMessageHandle(int iMsgCode, String iSender, params object[] iObject)
    {
        if (iMsgCode == (int)MsgCode.FUYING_MSG_INFORM)
        {
            byte _msgTpye = (byte)iObject[0];
            int _status = (int)iObject[1];

            switch (_msgTpye)
            {
                case (int)DataModuleConstant.FUYING_MSG_TYPE.START_NEW_TOURNAMENT:

                    // While the FuYing page is open, the clear waits in needClearWagerList until
                    // CanClearDataNow runs.
                    if (IsOpenFuYing)
                    {
                        if (!IsInFuYingPage())
                        {
                            ClearWagerList();

                            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuYingWagerListCommand).ToString());
                            dataModule.BroadcastModuleMessage((int)EM_DATAMODULE.MESSAGE_UPDATE_BATTLE_LIST);
                        }
                        else
                        {
                            needClearWagerList = true;
                        }
                    }

                    break;

				case (int)DataModuleConstant.FUYING_MSG_TYPE.START_TOURNAMENT_START:
					break;

                case (int)DataModuleConstant.FUYING_MSG_TYPE.SEND_MY_BATTLE_LIST:

                    if (IsOpenFuYing)
                    {
                        ClearBattleSelfList();

                        dataModule.BroadcastModuleMessage((int)EM_DATAMODULE.MESSAGE_USER_FUYING_UPDATED);
                    }

                    break;

                case (int)DataModuleConstant.FUYING_MSG_TYPE.END_NEW_TOURNAMENT:

                    if (IsOpenFuYing)
                    {
                        // Resets the application flag and arms the season-restart timer with the
                        // fire time the server sends as a long.
                        IsApply = false;

                        SetNextFireTime((long)iObject[2]);

                        dataModule.BroadcastModuleMessage((int)EM_DATAMODULE.MESSAGE_UPDATE_BATTLE_LIST);
                    }

                    break;

                case (int)DataModuleConstant.FUYING_MSG_TYPE.OPEN_REPLAY_GAME:
                    // The int status is narrowed to a byte before it is stored.
                    isOpenReplay = (byte)_status;
                    TeldatiaModuleManager.Instance.SendMessage(String.Empty, (int)EM_DATAMODULE.MESSAGE_FUYING_BATTLE_OPEN_REPLAY);
                    break;
                default:
                    break;
            }
        }
        else if (iMsgCode == (int)MsgCode.MESSAGE_LOAD_UI_DONE)
        {
            // Reruns the wager list command once UI loading has finished.
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuYingWagerListCommand).ToString());
        }
    }

    bool IsInFuYingPage()
    {
        // Compares the value stored under the back-command key, or an empty string when it is
        // absent, to the type name of the FuYing UI.
        return (string)SafeManager.Instance.Get("UI_Global_Back_Command", String.Empty) == typeof(UI_Global_FuYing).ToString();
    }
    #region GetData~~QQ

    /// <summary>
    /// 取得文英WagerData from SerialId 目前無Local Data
    /// </summary>
    public FuYingWagerData GetWagerData(int iSerialId)
    {
        // Loads the whole source table and scans it on each call; returns null when no entry has
        // the serial.
        FuYingWagerData[] _fuyingWagerData = dataModule.LoadSourceData<FuYingWagerData>();
        return _fuyingWagerData.Where(_data => _data.wagerSerialID == iSerialId).FirstOrDefault();
    }

    /// <summary>
    /// 取得文英PlayerIcon from Player SoulCardId
    /// </summary>
    public SoulCardData GetPlayerIcon(int iSoulCardId)
    {
        return dataModule.GetSoulCardFormSoureData(iSoulCardId);
    }

    /// <summary>
    /// 取得文英BattleData from SerialId
    /// </summary>
    public FuYingBattleData GetBattleData(int iSerialId)
    {
        FuYingBattleData[] _fuyingBattleData = GetBattleList();

        if (_fuyingBattleData == null)
        {
            return null;
        }

        // A linear search that returns null when no list is loaded or no entry matches.
        return _fuyingBattleData.Where(_FuYingBattleData => _FuYingBattleData.mSerialID == iSerialId).FirstOrDefault();
    }

    /// <summary>
    /// 設定戰鬥場面的資料
    /// </summary>
    public void SetFighterData(int iSerialId, int iLeftFormationId, Partner[] iLeftPartners, int iRightFormationId 
                                        , Partner[] iRightPartners, int iBattleNum, int[] iPlayerId)
    {
        // Accepts a serial from either list, with iPlayerId[0] as the left player and iPlayerId[1]
        // as the right. The module message replies 0 on success and -1 for an unknown serial.
        if (FuYingWagerDataList.ContainsKey(iSerialId) || FuYingBattleDataList.ContainsKey(iSerialId))
        {
            Action<int, Partner[], int> AddPlayerData = (_playerId, _lineup, _formationId) =>
            {
                AddPartnerData(_playerId, _lineup);
                AddFormationData(_playerId, _formationId);
            };

            AddPlayerData(iPlayerId[0], iLeftPartners, iLeftFormationId);
            AddPlayerData(iPlayerId[1], iRightPartners, iRightFormationId);
            // IsPlayerDataReady checks for this entry.
            AddBattleTeamPlayerID(iSerialId, new int[] { iPlayerId[0], iPlayerId[1], iBattleNum });
            dataModule.BroadcastModuleMessage((int)EM_DATAMODULE.MESSAGE_SET_FUYING_BATTLE_ID, new object[] { 0 });
        }
        else
        {
            TeldatiaDebug.LogWarning("競猜場次ID錯誤");
            dataModule.BroadcastModuleMessage((int)EM_DATAMODULE.MESSAGE_SET_FUYING_BATTLE_ID, new object[] { -1 });
        }

    }

    #endregion

    public FuYingReplayResPacket fuYingReplayResPacket { set; get; }

	public MessageForPresentation[] messageForPresentations
	{
		set { _messageForPresentations = value; }
		get { return _messageForPresentations; }
	}

    /// <summary>
    /// Switches to the fighting view, then builds a replay stage whose completion switches back to
    /// the global view and invokes iCallback. Returns false when no packet is given.
    /// </summary>
    public bool ReplayGame(FuYingReplayResPacket iReplayPacket, MessageForPresentation[] _messageForPresentations, Action iCallback = null)
    {
        TeldatiaGUIManager.Instance.ChangeView(
                            "TAll",
                            String.Empty,
                            String.Empty,
                            "Fighting",
                            "V_Fighting_TAll",
                            false,
                            false);

        if (iReplayPacket != null)
        {
			StageFactory.CreateReplayStageModule(
									iReplayPacket,
									_messageForPresentations,
									() => 
									{
										TeldatiaGUIManager.Instance.ChangeView(
															"TAll",
															String.Empty,
															String.Empty,
															"Global",
															"V_Global_TAll",
															false,
															false);

										if (iCallback != null)
											iCallback.Invoke();
									});

            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a new packet from the fields of the stored one, or returns null when nothing is
    /// stored; iSerial is used only in the error log.
    /// </summary>
    public FuYingReplayResPacket GetReplayPacketData(int iSerial)
    {
        try
        {
            if (fuYingReplayResPacket != null)
            {
                return new FuYingReplayResPacket()
                {
                    battleNumber = fuYingReplayResPacket.battleNumber,

                    leftTeamTargetPlayerName = fuYingReplayResPacket.leftTeamTargetPlayerName,
                    leftTeamPartnersData = fuYingReplayResPacket.leftTeamPartnersData,
                    leftTeamFormationID = fuYingReplayResPacket.leftTeamFormationID,
                    leftTeamPhotoID = fuYingReplayResPacket.leftTeamPhotoID,

                    rightTeamTargetPlayerName = fuYingReplayResPacket.rightTeamTargetPlayerName,
                    rightTeamPartnersData = fuYingReplayResPacket.rightTeamPartnersData,
                    rightTeamFormationID = fuYingReplayResPacket.rightTeamFormationID,
                    rightTeamPhotoID = fuYingReplayResPacket.rightTeamPhotoID
                };
            }

            return null;
        }
        catch (Exception e)
        {
            TeldatiaDebug.LogError("GetReplayPacketData error. " + e.ToString() + ", SerialID " + iSerial.ToString());
            return null;
        }
    }

    public DateTime GetWagerStartTime(int iSerialId)
    {
        if (FuYingWagerDataList.ContainsKey(iSerialId))
        {
            // The wager opening time is the match's fight time minus FUYING_START_WAGER_TIME
            // minutes, so a setting of 30 opens wagers 30 minutes before the fight. An unknown
            // serial gives DateTime.MinValue.
            return dataModule.deadlineService.GetWagerFightTime(((FuYingBattleData)FuYingWagerDataList[iSerialId]).WagerData.wagerTime.deadlineID).AddMinutes(-1 * dataModule.GetOtherSettings(eOtherSettings.FUYING_START_WAGER_TIME));
        }
        return DateTime.MinValue;
    }

    public int GetExchangeAmount(int iNeedAmount, float iExchangeRatio)
    {
        // Rounds up, so 7 at ratio 0.5 gives 3.5 and returns 4.
        return Mathf.CeilToInt(iNeedAmount * iExchangeRatio);
    }

    /// <summary>
    /// True when the list is empty, when any match is inside its wager window, or when a match past
    /// its fight time still has mLeftWinLose at -1.
    /// </summary>
    public bool NeedUpdateWagerList()
    {
        if (FuYingWagerDataList == null || FuYingWagerDataList.Count == 0)
        {
            return true;
        }

        foreach (FuYingBattleData _data in FuYingWagerDataArray)
        {
            switch (GetStateWithTime(_data))
            {
                case (WagerState.Yet):
                    // yet is not need update 
                    break;
                case (WagerState.CanWager):
                    return true;
                case (WagerState.Replay):
                    if (_data.mLeftWinLose == -1)
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }
        }

        return false;
    }

    /// <summary>
    /// Both boundaries are inclusive: Yet up to and including the wager start, CanWager up to and
    /// including the fight time, and Replay after that.
    /// </summary>
    public WagerState GetStateWithTime(FuYingBattleData iWagerData)
    {
        DateTime _now = dataModule.Now;

        DateTime _startTime = iWagerData.GetWagerStartTime();

        if (_now <= _startTime)
        {
            return WagerState.Yet;
        }

        DateTime _endTime = dataModule.deadlineService.GetWagerFightTime(iWagerData.WagerData.wagerTime.deadlineID);

        if (_now <= _endTime)
        {
            return WagerState.CanWager;
        }

        if (_now > _endTime)
        {
            return WagerState.Replay;
        }

        return WagerState.None;
    }

    /// <summary>
    /// True only when allowance remains and at least one match is inside its wager window without a
    /// Left or Right wager.
    /// </summary>
    public bool IsWagerTimeNow()
    {
        if (CanWagerAmount <= 0)
        {
            return false;
        }

        if (FuYingWagerDataList == null || FuYingWagerDataList.Count == 0)
        {
            return false;
        }

        foreach (FuYingBattleData _data in FuYingWagerDataArray)
        {
            if (GetStateWithTime(_data) == WagerState.CanWager && (_data.WagerState != WagerState.Left && _data.WagerState != WagerState.Right))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 方便debug
    /// </summary>
    public void ClearTest()
    {
        needRestartSeason = true;
    }

    public int GetWagerItemAmount(int iSerial)
    {
        if (!FuYingWagerDataList.ContainsKey(iSerial))
        {
            return -1;
        }

        FuYingBattleData _bData = FuYingWagerDataList[iSerial] as FuYingBattleData;
        // Returns -1 for an unknown serial. Otherwise it divides the level by 5, rounds up, takes
        // the square root, multiplies by itemAmount, rounds, then multiplies by 5. Example: level
        // 23 gives 4.6, then 5, then 2.236; with itemAmount 3 that gives 6.708, then 7, then 35.
        // Math.Round rounds halves to even.
        float _tempPlayerLevel = dataModule.playerLevel / 5f;
        double _newAlgo = Math.Sqrt(Mathf.CeilToInt(_tempPlayerLevel));
        int _finalItemWagerAmount = (int)Math.Round(_bData.WagerData.itemAmount * _newAlgo) * 5;
        return _finalItemWagerAmount;
    }

    ///<summary>
    ///代表文英場次 SceneData
    ///</summary>
    public SceneData FuYingNewSceneData
    {
        get
        {
            // First throws InvalidOperationException when no scene has that id.
            return dataModule.LoadSourceData<SceneData>().Where(x => x.sceneID.Equals("sceneFuYing")).First();
        }
    }

    /// <summary>
    /// 需檢查清除競猜
    /// </summary>
    public void CanClearDataNow()
    {
        // Applies the clears that OnMessageHandle and WaitForRestart put off while the FuYing page
        // was open.
        if (needClearWagerList)
        {
            ClearWagerList();

            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuYingWagerListCommand).ToString());
        }

        if (needRestartSeason)
        {
            NewSeasonStart();
        }
    }

    /// <summary>
    /// 競猜還未開賽時，若離開競猜，回來時會無法更新，因為收不到server的ＭＳＧ，所以加個timer問題～
    /// </summary>
    void WagerTimerCounter()
    {
        // Only one timer runs at a time. It is armed for the first entry in array order whose
        // start is still ahead, which need not be the earliest one.
        if (isWagerTimeCounting)
            return;

        if (FuYingWagerDataList.Count <= 0)
            return;

        isWagerTimeCounting = true;

        for (int i = 0; i < FuYingWagerDataArray.Length; i++)
        {
            DateTime _startTime = FuYingWagerDataArray[i].GetWagerStartTime();
            if (_startTime > dataModule.Now)
            {
                // After the wait, WaitToWagerTime broadcasts a list update, clears the flag and
                // calls this method again to arm the next start.
                TeldatiaThread.Start(WaitToWagerTime((float)(_startTime - dataModule.Now).TotalSeconds));
                break;
            }
        }
    }

    IEnumerator WaitToWagerTime(float iWaitSeconds)
    {
        yield return new WaitForSeconds(iWaitSeconds);

        dataModule.BroadcastModuleMessage((int)EM_DATAMODULE.MESSAGE_UPDATE_BATTLE_LIST);

        isWagerTimeCounting = false;

        WagerTimerCounter();
    }
}

/// <summary>
/// A match row used by both lists. Identity, names, icons and levels are plain fields, while
/// lineups, formations, wager data and start time are looked up through mFuYingService on every
/// read, so that reference must be set.
/// </summary>
public class FuYingBattleData
{
    public int mSerialID;
    public int mRightPlayerID;
    public String mRightName;
    public int mRightPlayerIconId;
    public int mRightLevel;
    public String RightPlayerIconAssetId
    {
        get
        {
            // An icon id of -1 selects the default icon asset; any other id is resolved through
            // the service.
            return mRightPlayerIconId == -1 ? 
                    "soulcard_icon_default" : 
                    mFuYingService.GetPlayerIcon(mRightPlayerIconId).assetLittleIcon;
        }
    }
    public int mRightFyRgID;

    public int mLeftPlayerID;
    public String mLeftName;
    public int mLeftPlayerIconId;
    public int mLeftLevel;
    public String LeftPlayerIconAssetId
    {
        get
        {
            return mLeftPlayerIconId == -1 ? 
                    "soulcard_icon_default" : 
                    mFuYingService.GetPlayerIcon(mLeftPlayerIconId).assetLittleIcon;
        }
    }
    /// <summary>
    /// In the battle list this comes from the same value as IsPlayerWin; NeedUpdateWagerList treats
    /// -1 on a finished match as needing a refresh.
    /// </summary>
    public sbyte mLeftWinLose;
    public int mLeftFyRgID;

    public Boolean IsPlayerWin
    {
        get;
        set;
    }

    public byte mIsGotReward;
    public byte IsGotReward
    {
        get
        {
            return mIsGotReward;
        }
    }

    public Partner[] LeftPartner
    {
        get
        {
            return mFuYingService.GetPartnerDataFromId(mLeftPlayerID);
        }
    }
    public FormationData LeftFormation
    {
        get
        {
            return mFuYingService.GetFormationFormId(mLeftPlayerID);
        }
    }

    public Partner[] RightPartner
    {
        get
        {
            return mFuYingService.GetPartnerDataFromId(mRightPlayerID);
        }
    }
    public FormationData RightFormation
    {
        get
        {
            return mFuYingService.GetFormationFormId(mRightPlayerID);
        }
    }

    public IFuYingServiceForData mFuYingService;

    public WagerState WagerState;

    /// <summary>
    /// Null when mWagerSerialID is -1; otherwise each read does a fresh lookup in source data.
    /// </summary>
    public FuYingWagerData WagerData
    {
        get
        {
            if (mWagerSerialID == -1)
                return null;

            return mFuYingService.GetWagerData(mWagerSerialID);
        }
    }

    public int mWagerSerialID;

    public DateTime GetWagerStartTime()
    {
        return mFuYingService.GetWagerStartTime(mSerialID);
    }

    public int mLeftSupport;
    public int mRightSupport;

    public int GetLeftPower()
    {
        return GetAllPower(LeftPartner);
    }

    public int GetRightPower()
    {
        return GetAllPower(RightPartner);
    }

    /// <summary>
    /// Sums the power of partners whose pack_id is above zero. A null lineup can't be iterated, so
    /// callers should confirm IsPlayerDataReady first.
    /// </summary>
    int GetAllPower(Partner[] iPartners)
    {
        int _totalPower = 0;

        for (int i = 0; i < iPartners.Length; i++)
        {
            if (iPartners[i].pack_id > 0)
            {
                _totalPower += iPartners[i].GetPower();
            }
        }
        return _totalPower;
    }
    /// <summary>
    /// A percentage of total support with integer division, so 30 and 10 give 75 and 25, 1 and 2
    /// give 33 and 66, and a zero total gives 50 to each side.
    /// </summary>
    public int LeftSupport
    {
        get
        {
            int SupportTotal = mLeftSupport + mRightSupport;
            return SupportTotal > 0 ? mLeftSupport * 100 / SupportTotal : 50;
        }
    }
    public int RightSupport
    {
        get
        {
            int SupportTotal = mLeftSupport + mRightSupport;
            return SupportTotal > 0 ? mRightSupport * 100 / SupportTotal : 50;
        }
    }

    public byte selfListNum;
}
