/*
 * Shows up to three wager battles, one per tab button, with both fighters, the wager item and a
 * state button for wager, already wagered or replay. DoStart binds the objects, reads the cached
 * wager list and selects the latest tab whose wager has started. It then builds the static UI,
 * shows a loading dialog and sends FuYingWagerListCommand. The reply arrives as UpdateWagerList in
 * OnMessageHandle, which redraws the selected battle and then either closes the loading dialog or
 * requests player details. NowPageIndex and mWagerDatas are the shared state. NeedReplay guards a
 * single pending replay request, and the selected battle's serial id is stored under
 * "FuYing_Wager_Serial_Id".
 */
using UnityEngine;
using System;


public class Evnenia_FuYing_WagerList : Evnenia_Base_Display, IDataCenterAdhesives
{
	/// <summary>
	/// Slot indices into mObjectList; MAX sizes the array. Each name is bound by GetEnumFromString.
	/// </summary>
	public enum eObjName
	{
		None = -1,
		WagerGroup,
		WagerButton0,
		WagerButton1,
		WagerButton2,
		WagerAmountText,
		WagerItemAmount,
		WagerItemIcon,
		WagerTutorialText,
		WagerOnBtn,
		WagerOffBtn,
		WageredBtn,
		WageredBtnText,
		WagerReplayBtn,
		LeftPlayer,
		RightPlayer,
		MAX,
	}

	/// <summary>
	/// Icon name given to both player panels when no battle is shown.
	/// </summary>
	private const string DEFAULT_ICON = "FuYing_player_default";

	private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

	private int WagerSerialId = -1;
	/// <summary>
	/// The wager list as last read from fuYingService. It is refreshed on list updates and wager
	/// actions and indexed by NowPageIndex.
	/// </summary>
	private FuYingBattleData[] mWagerDatas;
	private FuYingWagerPlayerSetting LeftSetting;
	private FuYingWagerPlayerSetting RightSetting;
	private FuYingWagerButtonSetting LeftBtnSetting;
	private FuYingWagerButtonSetting MiddleBtnSetting;
	/// <summary>
	/// The selected tab, 0 to 2. It matches the EnterValue that each tab button passes to
	/// OnTeamBtnClick.
	/// </summary>
	private int NowPageIndex;
	private FuYingWagerButtonSetting RightBtnSetting;
	/// <summary>
	/// True from a replay click until the player-data response or a timeout arrives. While it is
	/// set, further replay clicks are ignored.
	/// </summary>
	private bool NeedReplay;

	/// <summary>
	/// Returns the eObjName slot for a child object name, or -1 for any other name.
	/// </summary>
	protected override int GetEnumFromString(string iObjectName)
	{
		if (iObjectName == "V_FuYing_Table_BtnGroup")
		{ return (int)eObjName.WagerGroup; }
		else if (iObjectName == "L_FuYing_Table_Btn0")
		{ return (int)eObjName.WagerButton0; }
		else if (iObjectName == "L_FuYing_Table_Btn1")
		{ return (int)eObjName.WagerButton1; }
		else if (iObjectName == "L_FuYing_Table_Btn2")
		{ return (int)eObjName.WagerButton2; }
		else if (iObjectName == "diceText")
		{ return (int)eObjName.WagerAmountText; }
		else if (iObjectName == "soulText")
		{ return (int)eObjName.WagerItemAmount; }
		else if (iObjectName == "soulicon")
		{ return (int)eObjName.WagerItemIcon; }
		else if (iObjectName == "StartText")
		{ return (int)eObjName.WagerTutorialText; }
		else if (iObjectName == "guessOn_Btn")
		{ return (int)eObjName.WagerOnBtn; }
		else if (iObjectName == "guessOff_Btn")
		{ return (int)eObjName.WagerOffBtn; }
		else if (iObjectName == "guessoEnd_Btn")
		{ return (int)eObjName.WageredBtn; }
		else if (iObjectName == "Dice_Milkbtn_Text")
		{ return (int)eObjName.WageredBtnText; }
		else if (iObjectName == "rplay_Btn")
		{ return (int)eObjName.WagerReplayBtn; }
		else if (iObjectName == "Player0")
		{ return (int)eObjName.LeftPlayer; }
		else if (iObjectName == "Player1")
		{ return (int)eObjName.RightPlayer; }

		return -1;
	}

	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{
		SetUpData(iDataCenter);

		FindGameObject(ref mObjectList, iTargetObject);

		// mWagerDatas must be read before GetLastGamePageIndex, which scans it.
		mWagerDatas = DC.fuYingService.GetWagerList();
		NowPageIndex = GetLastGamePageIndex();
		// Creates the player and button setting components that UpdateWagerPageButton and
		// UpdateWagerData use, so it must come before them.
		SetStaticData();
		UpdateWagerAmount();
		UpdateWagerPageButton();
		DC.OnMessageHandle += OnMessageHandle;
		NeedReplay = false;
		NpcChatData iNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (byte)(int)eNPCTextConditions.Loading);
		string iNpcText = iNpcChatData == null ? string.Empty : iNpcChatData.context;
		DC.GetDialogController().ShowLoading(iNpcText);
		// The reply to this request is handled by the UpdateWagerList case of OnMessageHandle,
		// which also closes the loading dialog.
		ExceCommand(typeof(FuYingWagerListCommand).ToString());
	}

	public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
	{

	}

	public void DoDestroy()
	{
		DC.OnMessageHandle -= OnMessageHandle;
	}

	public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
	{
		switch ((eMsgCode)iMsgCode)
		{
			// The first argument is an sbyte status. On success, with a list long enough for
			// NowPageIndex, the selected battle is redrawn. If that battle's player data is
			// already cached, loading closes; otherwise details are requested with OneFalse,
			// meaning no replay. Any other outcome clears the display.
			case eMsgCode.UpdateWagerList:
				{
					sbyte iUpdateWageType = (sbyte)iObject[0];
					if (iUpdateWageType == (sbyte)eWagerListUpdate.Success)
					{
						mWagerDatas = DC.fuYingService.GetWagerList();
						if (mWagerDatas != null && mWagerDatas.Length > NowPageIndex)
						{
							UpdateWagerData(mWagerDatas[NowPageIndex]);
							UpdateWagerAmount();
							UpdateWagerPageButton();
							startEffectStatus();
							if (DC.fuYingService.IsPlayerDataReady(mWagerDatas[NowPageIndex].mSerialID))
							{
								DC.GetDialogController().CloseLoading();
							}
							else
							{
								ExceCommand(typeof(FuYingWagerPlayerDetailCommand).ToString(), mWagerDatas[NowPageIndex].mSerialID, (byte)FightingEnum.FYtabEnum.FuYing, (byte)TeldatiaEnum.OneFalse);
							}
						}
						else
						{
							ClearData();
							DC.GetDialogController().CloseLoading();
						}
					}
					else
					{
						ClearData();
						DC.GetDialogController().CloseLoading();
					}
					break;
				}
			// When the reported value equals 0 and a replay click is pending, the replay is played
			// locally without sending a new request.
			case eMsgCode.FuYingWagerPlayerDataRes:
				{
					DC.GetDialogController().CloseLoading();
					int iSerialID = (int)iObject[0];
					if (iSerialID == 0)
					{
						if (NeedReplay)
						{
							Replay(false);
						}
					}
					break;
				}
			// After a wager is placed, refreshes the remaining amount and redraws the current
			// battle from the updated list.
			case eMsgCode.FuYingWagerAction:
				{
					UpdateWagerAmount();
					mWagerDatas = DC.fuYingService.GetWagerList();
					UpdateWagerData(mWagerDatas[NowPageIndex]);
					break;
				}

			// A replay timeout clears the pending flag so the replay button works again.
			case eMsgCode.FuYingFinghtingReplayResPonseOverTime:
				NeedReplay = false;
				TeldatiaDebug.Log("WagerList_NeedReplay : " + NeedReplay);
				break;

			// Redrawing lets ShowCheckButtonWith re-check isOpenReplay, which shows or hides the
			// replay button.
			case eMsgCode.FightingRpSwitchUpdate:
				if (mWagerDatas != null && mWagerDatas.Length > NowPageIndex)
				{
					UpdateWagerData(mWagerDatas[NowPageIndex]);
				}
				break;
		}
	}

	/// <summary>
	/// Highlights the selected tab: it sends a ButtonUp message to the tab's object (no receiver
	/// required) and marks it selected in the group.
	/// </summary>
	private void startEffectStatus()
	{
		ButtonGroup iButtonGroup = mObjectList[(int)eObjName.WagerGroup].GetComponent<ButtonGroup>();
		GroupMember iGroup = iButtonGroup.groupMs[NowPageIndex];
		iGroup.groupObject.SendMessage(EffectStatus.ButtonUp.ToString(), SendMessageOptions.DontRequireReceiver);
		iGroup.groupStatus = true;
	}

	/// <summary>
	/// Builds the three-member button group, sets the fixed texts and attaches the setting and
	/// click components. EnterValue 0, 1 and 2 is the index OnTeamBtnClick receives. The wager
	/// button and the already-wagered button both call OnReviewClick.
	/// </summary>
	protected void SetStaticData()
	{
		ButtonGroup iWagerGroup = mObjectList[(int)eObjName.WagerGroup].GetComponent<ButtonGroup>();
		GroupMember[] iMembers = new GroupMember[3];
		Action<int, GameObject> ChangeGroup = (int iIndex, GameObject iGameObject) =>
		{
			iMembers[iIndex] = new GroupMember();
			iMembers[iIndex].groupObject = iGameObject;
		};
		ChangeGroup(0, mObjectList[(int)eObjName.WagerButton0]);
		ChangeGroup(1, mObjectList[(int)eObjName.WagerButton1]);
		ChangeGroup(2, mObjectList[(int)eObjName.WagerButton2]);
		iWagerGroup.SetGroupObject(iMembers);
		ChangeText(DC.GetGameText(eGameText.FUYING_WAGER_EXPLAIN), ref mObjectList[(int)eObjName.WagerTutorialText]);
		ChangeText(DC.GetGameText(eGameText.FUYING_GUESSED), ref mObjectList[(int)eObjName.WageredBtnText]);

		LeftSetting = AddComponent<FuYingWagerPlayerSetting>(mObjectList[(int)eObjName.LeftPlayer]);
		RightSetting = AddComponent<FuYingWagerPlayerSetting>(mObjectList[(int)eObjName.RightPlayer]);
		LeftBtnSetting = AddComponent<FuYingWagerButtonSetting>(mObjectList[(int)eObjName.WagerButton0]);
		MiddleBtnSetting = AddComponent<FuYingWagerButtonSetting>(mObjectList[(int)eObjName.WagerButton1]);
		RightBtnSetting = AddComponent<FuYingWagerButtonSetting>(mObjectList[(int)eObjName.WagerButton2]);
		LeftBtnSetting.EnterValue = 0;
		LeftBtnSetting.OnClickHandler = OnTeamBtnClick;
		MiddleBtnSetting.EnterValue = 1;
		MiddleBtnSetting.OnClickHandler = OnTeamBtnClick;
		RightBtnSetting.EnterValue = 2;
		RightBtnSetting.OnClickHandler = OnTeamBtnClick;
		EventHandlerBtnLogic iEvnet = AddComponent<EventHandlerBtnLogic>(mObjectList[(int)eObjName.WagerOnBtn]);
		iEvnet.OnClickHandler = OnReviewClick;
		iEvnet = AddComponent<EventHandlerBtnLogic>(mObjectList[(int)eObjName.WageredBtn]);
		iEvnet.OnClickHandler = OnReviewClick;
		iEvnet = AddComponent<EventHandlerBtnLogic>(mObjectList[(int)eObjName.WagerReplayBtn]);
		iEvnet.OnClickHandler = OnReplayClick;

		LeftSetting.SetDefaultText(DC.GetGameText(eGameText.FUYING_GUESS_FAILED), DC.GetGameText(eGameText.FUYING_WAGER_SUCCESS));
		RightSetting.SetDefaultText(DC.GetGameText(eGameText.FUYING_GUESS_FAILED), DC.GetGameText(eGameText.FUYING_WAGER_SUCCESS));
	}



	private void UpdateWagerAmount()
	{
		int iWagerAmount = DC.fuYingService.CanWagerAmount;
		ChangeText(DC.GetGameText(eGameText.FUYING_WAGER_AMOUNT, iWagerAmount), ref mObjectList[(int)eObjName.WagerAmountText], false);
	}
	/// <summary>
	/// A null battle hides the item and shows an unknown state. Otherwise the item icon loads in a
	/// coroutine, and its callback stores the returned object back into the slot and shows it. The
	/// time then picks the phase: before the wager start, the state is unknown; before the fight
	/// time, the fighters show with no winner; after the fight time, the replay button and the
	/// results show.
	/// </summary>
	private void UpdateWagerData(FuYingBattleData battleData)
	{
		if (battleData == null)
		{
			mObjectList[(int)eObjName.WagerItemIcon].SetActive(false);
			ChangeText(string.Empty, ref mObjectList[(int)eObjName.WagerItemAmount], false);
			mObjectList[(int)eObjName.WagerItemAmount].SetActive(false);
			SetBattleDataUnknown();
		}
		else
		{
			FuYingWagerData iWagerData = battleData.WagerData;
			GameObject[] iIcons = new GameObject[] { mObjectList[(int)eObjName.WagerItemIcon] };
			TeldatiaThread.Start(ChangeIconList(new string[] { iWagerData.itemID.assetLittleIcon }, iIcons, true, () =>
			{
				mObjectList[(int)eObjName.WagerItemIcon] = iIcons[0];
				mObjectList[(int)eObjName.WagerItemIcon].SetActive(true);
			}, false));

			mObjectList[(int)eObjName.WagerItemAmount].SetActive(true);
			ChangeText(DC.GetGameText(eGameText.FUYING_WAGER_ITEM_AMOUNT, DC.fuYingService.GetWagerItemAmount(battleData.mSerialID)), ref mObjectList[(int)eObjName.WagerItemAmount], false);

			if (battleData.GetWagerStartTime() > DC.Now)
			{
				SetBattleDataUnknown();
			}
			else if (DC.deadlineService.GetWagerFightTime(battleData.WagerData.wagerTime.deadlineID) > DC.Now)
			{
				SetTwoFighterData(battleData);
				LeftSetting.UnknowWinner();
				RightSetting.UnknowWinner();

				// If the player has already wagered on a side, the already-wagered button shows;
				// any other state offers the wager button.
				if (battleData.WagerState == WagerState.Left || battleData.WagerState == WagerState.Right)
				{
					ShowCheckButtonWith(battleData.WagerState);
				}
				else
				{
					ShowCheckButtonWith(WagerState.CanWager);
				}

				SetWagerState(battleData.WagerState);
			}
			else
			{
				SetTwoFighterData(battleData);

				ShowCheckButtonWith(WagerState.Replay);

				// mLeftWinLose is compared with the eFuYingTeam values to mark the winner. The
				// second argument of SetWinOrLose is true on the side the player wagered on. Any
				// other value leaves both sides unknown.
				if (battleData.mLeftWinLose == (int)eFuYingTeam.Left)
				{
					LeftSetting.SetWinOrLose(true, battleData.WagerState == WagerState.Left);
					RightSetting.SetWinOrLose(false, battleData.WagerState == WagerState.Right);
				}
				else if (battleData.mLeftWinLose == (int)eFuYingTeam.Right)
				{
					LeftSetting.SetWinOrLose(false, battleData.WagerState == WagerState.Left);
					RightSetting.SetWinOrLose(true, battleData.WagerState == WagerState.Right);
				}
				else
				{
					LeftSetting.UnknowWinner();
					RightSetting.UnknowWinner();
				}

				SetWagerState(battleData.WagerState);
			}
		}
	}

	/// <summary>
	/// Button i is shown only if the list has an entry at index i. For example, a list of length 2
	/// shows the left and middle buttons and hides the right one. Each label is the battle name
	/// plus its fight time with zero-padded hour and minute, so 9:05 gives "09" and "05".
	/// </summary>
	void UpdateWagerPageButton()
	{
		FuYingBattleData[] battleList = DC.fuYingService.GetWagerList();
		Action<FuYingWagerButtonSetting, FuYingBattleData> SetButtonState = (FuYingWagerButtonSetting iSetting, FuYingBattleData iData) =>
		{
			if (iData != null)
			{
				iSetting.gameObject.SetActive(true);
				// Each shown button also marks the selected tab's group member as active.
				mObjectList[(int)eObjName.WagerGroup].GetComponent<ButtonGroup>().groupMs[NowPageIndex].groupStatus = true;
				DateTime tWagerTime = DC.deadlineService.GetWagerFightTime(iData.WagerData.wagerTime.deadlineID);
				iSetting.SetBattleData(iData.WagerData.name, DC.GetGameText(eGameText.TIME_FORMAT_MINUTE, tWagerTime.Hour.ToString("D2"), tWagerTime.Minute.ToString("D2")));
			}
			else
			{
				iSetting.gameObject.SetActive(false);
			}
		};

		if (battleList == null)
		{
			SetButtonState(LeftBtnSetting, null);
			SetButtonState(MiddleBtnSetting, null);
			SetButtonState(RightBtnSetting, null);
		}
		else
		{
			if (battleList.Length > 0)
			{
				SetButtonState(LeftBtnSetting, battleList[0]);
			}
			else
			{
				SetButtonState(LeftBtnSetting, null);
			}

			if (battleList.Length > 1)
			{
				SetButtonState(MiddleBtnSetting, battleList[1]);
			}
			else
			{
				SetButtonState(MiddleBtnSetting, null);
			}

			if (battleList.Length > 2)
			{
				SetButtonState(RightBtnSetting, battleList[2]);
			}
			else
			{
				SetButtonState(RightBtnSetting, null);
			}
		}
	}

	/// <summary>
	/// If the service reports the list as stale, the list is fetched again and the reply redraws
	/// the view. Otherwise the cached entry is drawn, or an empty view when the index is beyond the
	/// list, and its serial id (or -1) is stored.
	/// </summary>
	public void OnTeamBtnClick(int iValue)
	{
		NowPageIndex = iValue;
		if (DC.fuYingService.NeedUpdateWagerList())
		{
			NpcChatData iNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (byte)(int)eNPCTextConditions.Loading);
			string iNpcText = iNpcChatData == null ? string.Empty : iNpcChatData.context;
			DC.GetDialogController().ShowLoading(iNpcText);
			ExceCommand(typeof(FuYingWagerListCommand).ToString());
		}
		else
		{
			if (iValue >= mWagerDatas.Length)
			{
				UpdateWagerData(null);
				SafeManager.Instance.Set("FuYing_Wager_Serial_Id", -1);
			}
			else
			{
				UpdateWagerData(mWagerDatas[iValue]);
				FuYingBattleData[] battleList = DC.fuYingService.GetWagerList();
				SafeManager.Instance.Set("FuYing_Wager_Serial_Id", battleList[NowPageIndex].mSerialID);
			}
		}
	}

	/// <summary>
	/// Stores the selected battle's serial id, or -1 when the index is beyond the list. A null list
	/// clears the whole view.
	/// </summary>
	public void OnReviewClick(int iValue)
	{
		FuYingBattleData[] battleList = DC.fuYingService.GetWagerList();
		if (battleList != null)
		{

			if (battleList.Length > NowPageIndex)
			{
				SafeManager.Instance.Set("FuYing_Wager_Serial_Id", battleList[NowPageIndex].mSerialID);
			}
			else
			{
				SafeManager.Instance.Set("FuYing_Wager_Serial_Id", -1);
			}
		}
		else
		{
			ClearData();
		}
	}

	public void OnReplayClick(int iValue)
	{
		if (NeedReplay == true)
		{
			return;
		}
		NeedReplay = true;
		// Sends the detail request; the matching response later calls Replay(false) while
		// NeedReplay is still true.
		Replay();
	}

	/// <summary>
	/// With iSendPacket true, this shows a loading dialog and requests player details with OneTrue.
	/// With false, it plays the stored replay packet together with the service's presentation
	/// messages.
	/// </summary>
	private void Replay(bool iSendPacket = true)
	{
		FuYingBattleData[] battleList = DC.fuYingService.GetWagerList();

		FuYingReplayResPacket _battleData = DC.fuYingService.GetReplayPacketData(battleList[NowPageIndex].mSerialID);
		if (iSendPacket)
		{
			NpcChatData iNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (byte)(int)eNPCTextConditions.Loading);
			string iNpcText = iNpcChatData == null ? string.Empty : iNpcChatData.context;
			DC.GetDialogController().ShowLoading(iNpcText);
			ExceCommand(typeof(FuYingWagerPlayerDetailCommand).ToString(), battleList[NowPageIndex].mSerialID, (byte)FightingEnum.FYtabEnum.FuYing, (byte)TeldatiaEnum.OneTrue);
		}
		else
		{
			DC.fuYingService.ReplayGame(_battleData, DC.fuYingService.messageForPresentations);
		}
	}

	/// <summary>
	/// Resets the item, fighters, amount and tab buttons to match the current service data, with no
	/// selected battle.
	/// </summary>
	private void ClearData()
	{
		UpdateWagerData(null);
		UpdateWagerAmount();
		UpdateWagerPageButton();
	}

	/// <summary>
	/// A null battle gives both panels the default icon, empty texts and serial -1; otherwise each
	/// panel gets its own side's name, level, icon and the battle's serial id.
	/// </summary>
	private void SetTwoFighterData(FuYingBattleData iBattleData)
	{
		if (iBattleData == null)
		{
			LeftSetting.SetPlayerData(DEFAULT_ICON, string.Empty, string.Empty, string.Empty, -1, eFuYingTeam.Right);
			RightSetting.SetPlayerData(DEFAULT_ICON, string.Empty, string.Empty, string.Empty, -1, eFuYingTeam.Right);
		}
		else
		{
			LeftSetting.SetPlayerData(string.Empty, iBattleData.mLeftName, DC.GetGameText(eGameText.LEVEL, iBattleData.mLeftLevel), iBattleData.LeftPlayerIconAssetId, iBattleData.mSerialID, eFuYingTeam.Left);
			RightSetting.SetPlayerData(string.Empty, iBattleData.mRightName, DC.GetGameText(eGameText.LEVEL, iBattleData.mRightLevel), iBattleData.RightPlayerIconAssetId, iBattleData.mSerialID, eFuYingTeam.Right);
		}
	}

	/// <summary>
	/// Shows the generic state button, no wager mark, default fighters and no winner.
	/// </summary>
	private void SetBattleDataUnknown()
	{
		ShowCheckButtonWith(WagerState.None);
		SetWagerState(WagerState.None);
		SetTwoFighterData(null);
		LeftSetting.UnknowWinner();
		RightSetting.UnknowWinner();
	}

	/// <summary>
	/// Marks the side the player wagered on. Any state other than Left or Right clears both marks.
	/// </summary>
	private void SetWagerState(WagerState state)
	{
		if (state == WagerState.Left)
		{
			LeftSetting.SetWagerTarget(true);
			RightSetting.SetWagerTarget(false);
		}
		else if (state == WagerState.Right)
		{
			LeftSetting.SetWagerTarget(false);
			RightSetting.SetWagerTarget(true);
		}
		else
		{
			LeftSetting.SetWagerTarget(false);
			RightSetting.SetWagerTarget(false);
		}
	}

	/// <summary>
	/// Past falls through to Replay, and the replay button is hidden again when isOpenReplay equals
	/// Close. Left and Right share the already-wagered button. Any other state, such as None, shows
	/// only WagerOffBtn.
	/// </summary>
	private void ShowCheckButtonWith(WagerState state)
	{
		switch (state)
		{
			case WagerState.Past:

			case WagerState.Replay:
				mObjectList[(int)eObjName.WageredBtn].SetActive(false);
				mObjectList[(int)eObjName.WagerOnBtn].SetActive(false);
				mObjectList[(int)eObjName.WagerOffBtn].SetActive(false);
				mObjectList[(int)eObjName.WagerReplayBtn].SetActive(true);
				if (DC.fuYingService.isOpenReplay == (int)eFuYingRePlayStatus.Close)
				{
					mObjectList[(int)eObjName.WagerReplayBtn].SetActive(false);
				}
				break;

			case WagerState.CanWager:
				mObjectList[(int)eObjName.WageredBtn].SetActive(false);
				mObjectList[(int)eObjName.WagerOnBtn].SetActive(true);
				mObjectList[(int)eObjName.WagerOffBtn].SetActive(false);
				mObjectList[(int)eObjName.WagerReplayBtn].SetActive(false);
				break;

			case WagerState.Left:

			case WagerState.Right:
				mObjectList[(int)eObjName.WageredBtn].SetActive(true);
				mObjectList[(int)eObjName.WagerOnBtn].SetActive(false);
				mObjectList[(int)eObjName.WagerOffBtn].SetActive(false);
				mObjectList[(int)eObjName.WagerReplayBtn].SetActive(false);
				break;

			default:
				mObjectList[(int)eObjName.WageredBtn].SetActive(false);
				mObjectList[(int)eObjName.WagerOnBtn].SetActive(false);
				mObjectList[(int)eObjName.WagerOffBtn].SetActive(true);
				mObjectList[(int)eObjName.WagerReplayBtn].SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Scans from the end and returns the last index whose wager start time has passed. For
	/// example, start times [past, past, future] give 1. It returns 0 when the list is empty, null,
	/// or has no started entry.
	/// </summary>
	private int GetLastGamePageIndex()
	{
		if (mWagerDatas != null && mWagerDatas.Length > 0)
		{
			for (int i = mWagerDatas.Length - 1; i >= 0; i--)
			{
				if (mWagerDatas[i].GetWagerStartTime() <= DC.Now)
				{
					return i;
				}
			}
			return 0;
		}
		return 0;
	}
}
