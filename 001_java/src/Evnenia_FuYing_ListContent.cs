/*
 * Shows one battle record row. DoGetMethod reloads the record only when the attention data changes
 * to a new serial ID. It then fills in the opponent's name, level, icon, win or loss mark, round
 * and button texts, and wires the receive, replay and review actions. Receive shows loading and
 * sends the reward command; the FuYingRewardRes message then refreshes the receive button. Replay
 * takes two steps: the click sets NeedReplay and requests wager player data, and a
 * FuYingWagerPlayerDataRes with code 0 while NeedReplay is set starts the replay. A timeout
 * message clears NeedReplay.
 */
using System;
using UnityEngine;

public class Evnenia_FuYing_ListContent : Evnenia_Base_Display, IDataCenterAdhesives
{
    private enum eObjName
    {
        None = -1,
        icon = 0,
        nameTxit,
        lvTxit,
        Victory,
        Failure,
        roundTxit,
        receiveBtn,
        replayBtn,
        receiveText,
        receiveText_shadow,
        replayText,
        replayText_shadow,
        MAX
    }

    /// <summary>
    /// The record for the current serial ID. If the service returns null, DisplayDetail logs an
    /// error and stops.
    /// </summary>
    FuYingBattleData mFuYingBattleData;
    OpenReviewBtnLogic mReviewBtnLogic;
    GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];

    /// <summary>
    /// Blocks a second replay request while one is pending. OnReplayClick sets it; only DoStart and
    /// the timeout message clear it.
    /// </summary>
    bool NeedReplay = false;

    #region 介面實作
    public void DoStart( GameObject iTargetObject, object iDataCenter, string iAttentionData )
    {
        SetUpData( iDataCenter, string.Empty, iTargetObject );

        FindGameObject( ref mObjectList, iTargetObject );

        DC.OnMessageHandle += OnMessageHandle;
        NeedReplay = false;
    }

    public void DoGetMethod( GameObject iTargetObject, object iDataCenter, string iAttentionData )
    {
        // 不一樣時才需要刷新
        if ( iAttentionData != "" && AttentionData != iAttentionData ) 
		{
			AttentionData = iAttentionData;

			int serialID = int.Parse(AttentionData);
			// Looks up the record by serial ID; a null result is handled in DisplayDetail.
			mFuYingBattleData = DC.fuYingService.GetBattleData(serialID);

			DisplayDetail();
		}
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
    }
    #endregion

    #region 訊息處理
    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        eMsgCode msgCode = (eMsgCode)iMsgCode;

        switch (msgCode)
        {
            case eMsgCode.FuYingRewardRes:
                {
                    //根據是否有領獎設定按鈕
                    mObjectList[(int)eObjName.receiveBtn].SetActive(isGotReward());
                }
                break;
            case eMsgCode.FuYingWagerPlayerDataRes:
                {
                    DC.GetDialogController().CloseLoading();

                    // The first extra argument is unboxed as an int status code. Every subscribed
                    // row closes loading, but only a row with NeedReplay set replays, and only on
                    // code 0.
                    int opCode = (int)iObject[0];
                    if (opCode == 0 && NeedReplay)//見狀態00代表抓取成功
                    {
                        Replay(false);
                    }
                }
                break;
            case eMsgCode.FuYingFinghtingReplayResPonseOverTime:
                {
                        // Clears the pending flag, so the replay button responds to clicks again.
                        NeedReplay = false;
                        TeldatiaDebug.Log("ListContent_NeedReplay : " + NeedReplay);
                    }
                    break;
            case eMsgCode.FightingRpSwitchUpdate:
                {
                    // A nonzero isOpenReplay shows the replay button, and zero hides it.
                    bool flag = (DC.fuYingService.isOpenReplay == 0) ? false : true;
                    mObjectList[(int)eObjName.replayBtn].SetActive(flag);
                }
                break;
        }
    }
    #endregion

    #region 私有方法
    private void DisplayDetail()
    {
        if (null == mFuYingBattleData)
        {
            TeldatiaDebug.LogError("The list is null.");
            return;
        }

        DisplayInfo();
        SetBtnLogic();
    }

    private void DisplayInfo()
    {
        ChangeText(mFuYingBattleData.mRightName, ref mObjectList[(int)eObjName.nameTxit]);

        ChangeText(DC.GetGameText(eGameText.LEVEL, mFuYingBattleData.mRightLevel.ToString()), ref mObjectList[(int)eObjName.lvTxit]);

        // An ID of -1 means no icon; the row then keeps the default asset name.
        int id = mFuYingBattleData.mRightPlayerIconId;
        string iconPath = "soulcard_icon_default";
        if (id != -1)
            iconPath = EquipItemProxy.GetGoods(id).GetDetailProxy().assetLittleIcon;

        // The icon is passed in a one-element array so that ChangeIconList can replace the object.
        // _dLoadComplete copies the result back into mObjectList. It also restores the
        // MeshRenderer enabled state captured before the load.
        GameObject[] _icon = new GameObject[] { mObjectList[(int)eObjName.icon] };
        bool _meshIcon = mObjectList[(int)eObjName.icon].GetComponent<MeshRenderer>().enabled;
        Action _dLoadComplete = () =>
        {
            mObjectList[(int)eObjName.icon] = _icon[0];
            mObjectList[(int)eObjName.icon].GetComponent<MeshRenderer>().enabled = _meshIcon;
        };
        TeldatiaThread.Start(ChangeIconList(new string[] { iconPath }, _icon, false, _dLoadComplete, false));

        if (mFuYingBattleData.IsPlayerWin)
        {
            mObjectList[(int)eObjName.Victory].SetActive(true);
            mObjectList[(int)eObjName.Failure].SetActive(false);
        }
        else
        {
            mObjectList[(int)eObjName.Victory].SetActive(false);
            mObjectList[(int)eObjName.Failure].SetActive(true);
        }

        // The round label uses selfListNum, the 1-based row number that the list view writes into
        // battle data.
        ChangeText(DC.GetGameText(eGameText.FUYING_ROUND, mFuYingBattleData.selfListNum), ref mObjectList[(int)eObjName.roundTxit]);
        ChangeText(DC.GetGameText(eGameText.RECEIVE), ref mObjectList[(int)eObjName.receiveText]);
        ChangeText(DC.GetGameText(eGameText.RECEIVE), ref mObjectList[(int)eObjName.receiveText_shadow]);
        ChangeText(DC.GetGameText(eGameText.FUYING_REPLAY), ref mObjectList[(int)eObjName.replayText]);
        ChangeText(DC.GetGameText(eGameText.FUYING_REPLAY), ref mObjectList[(int)eObjName.replayText_shadow]);

        //根據是否有領獎設定按鈕
        mObjectList[(int)eObjName.receiveBtn].SetActive(isGotReward());

        bool flag = (DC.fuYingService.isOpenReplay == 0) ? false : true;
        mObjectList[(int)eObjName.replayBtn].SetActive(flag);
    }

    private void SetBtnLogic()
    {
        OnButtonUpDelegateBtnLogic btnLogic;
        btnLogic = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.receiveBtn]);
        btnLogic.OnButtonUpHandle = delegate
        {
            NpcChatData ncData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 5);
            string msg = ncData == null ? string.Empty : ncData.context;

            DC.GetDialogController().ShowLoading(msg);

            // The reward reply arrives as FuYingRewardRes, which re-runs isGotReward to set the
            // button.
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuYingRewardCommand).ToString(), mFuYingBattleData.mSerialID);
        };
        
        btnLogic = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.replayBtn]);
        btnLogic.OnButtonUpHandle = OnReplayClick;
        // The review button logic sits on the row's root object. It targets the right-team player
        // review for this serial ID within the self list.
        mReviewBtnLogic = TargetObject.GetComponent<OpenReviewBtnLogic>();
        mReviewBtnLogic.Target = OpenReviewBtnLogic.eTarget.GoToFuYingPlayerReview;
        mReviewBtnLogic.SetObjects(new object[] {
            mFuYingBattleData.mSerialID,
            eSubFunction.FuYing,
            eFuYingTeam.Right,
            eFuYingListOn.SelfList
        });
    }



    public void OnReplayClick()
    {
        // Clicks are ignored while a replay request is pending.
        if (NeedReplay) return;
        NeedReplay = true;
        Replay();
    }

    private void Replay(bool iSendPacket = true)
    {
        // The stored replay packet is read before the branch, but only the else branch uses it.
        FuYingReplayResPacket replayInfo = DC.fuYingService.GetReplayPacketData(mFuYingBattleData.mSerialID);

		if (iSendPacket)
        {
            NpcChatData ncData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 5);
            string msg = ncData == null ? string.Empty : ncData.context;

            DC.GetDialogController().ShowLoading(msg);

            // First step: asks for the wager player detail of this serial ID. Its reply,
            // FuYingWagerPlayerDataRes, calls Replay(false).
            ExceCommand(typeof(FuYingWagerPlayerDetailCommand).ToString(),
                mFuYingBattleData.mSerialID, (byte)0, (byte)1);
        }
		else
		{
			// Second step: plays the replay from the stored packet once the wager data has
			// arrived.
			DC.fuYingService.ReplayGame(replayInfo, DC.fuYingService.messageForPresentations,null);
		}
	}

    private bool isGotReward()
    {
        // Only a won battle whose IsGotReward is not 1 shows the receive button. For example, a
        // loss with IsGotReward 0 still hides it.
        if (mFuYingBattleData.IsGotReward == 1 || !mFuYingBattleData.IsPlayerWin)
        {
            return false;
        }
        return true;
    }
	#endregion

	#region 支援切換語言相關
	protected override int GetEnumFromString( string iObjectName )
    {
        // Maps scene object names to eObjName slots. The lowercase keys "receivebtn" and
        // "replaybtn" fill receiveBtn and replayBtn, and unknown names return -1.
        switch ( iObjectName )
        {
            case "icon":
                return ( int )eObjName.icon;

            case "nameTxit":
                return ( int )eObjName.nameTxit;

            case "lvTxit":
                return ( int )eObjName.lvTxit;

            case "Victory":
                return ( int )eObjName.Victory;

            case "Failure":
                return ( int )eObjName.Failure;

            case "roundTxit":
                return ( int )eObjName.roundTxit;

            case "receivebtn":
				return (int)eObjName.receiveBtn;

            case "replaybtn":
				return (int)eObjName.replayBtn;

			case "receiveText":
				return (int)eObjName.receiveText;

			case "receiveText_shadow":
				return (int)eObjName.receiveText_shadow;

			case "replayText":
				return (int)eObjName.replayText;

			case "replayText_shadow":
				return (int)eObjName.replayText_shadow;

            default:
                break;
        }
        return -1;
	}
	#endregion
}
