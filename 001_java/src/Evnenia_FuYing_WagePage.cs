/*
 * Shows the wager screen for one FuYing battle, with two FuYingWagerFighterDetail panels (left and
 * right) filled from the FuYingBattleData found for the serial id stored in SafeManager. DoStart
 * renders at once when the player data is ready. Otherwise it shows a loading text, sends
 * FuYingWagerPlayerDetailCommand, and OnMessageHandle renders when UPDATE_FUYING_WAGER_PLAYER_DATA
 * arrives. A wager click goes through OnWagerClick, which checks the stake against holdings and
 * either sends FuYingWagerActionCommand or opens a store or exchange prompt. The
 * UPDATE_FUYING_WAGER reply then refreshes the cost and button state or shows an error dialog, and
 * IsWagerClicked blocks repeat clicks until that point.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 這個類負責 對方信息介面，使用者名稱等等 視覺層面是如何表示的
/// </summary>
public class Evnenia_FuYing_WagePage : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slots indexed by eObjName and filled by FindGameObject through GetEnumFromString; DoStart
    /// reads the LeftData and RightData slots right after that call.
    /// </summary>
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Left panel, written by every Update method and by ShowDataUnknow; it also shows the stake
    /// cost.
    /// </summary>
    private FuYingWagerFighterDetail mLeftSetting;
    /// <summary>
    /// Right panel; besides its own fighter it shows how much of the stake item the player holds.
    /// </summary>
    private FuYingWagerFighterDetail mRightSetting;
    private FuYingBattleData mWagerData;
    /// <summary>
    /// Stays -1 until DoStart reads the key; wager replies are matched against it.
    /// </summary>
    private int mSerialId = -1;
    /// <summary>
    /// Set by a wager click and cleared by every UPDATE_FUYING_WAGER reply, or by a click that ends
    /// in a store or exchange prompt, so taps in between send nothing.
    /// </summary>
    private bool IsWagerClicked;

    #region IDataCenterAdhesives 成員

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, string.Empty, null);
        FindGameObject(ref mObjectList, iTargetObject);

        //註冊Handle
        DC.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandle);

        // Both components are created before any branch below, because even the no-data path
        // writes to them through ShowDataUnknow.
        mLeftSetting = AddComponent<FuYingWagerFighterDetail>(mObjectList[(int)eObjName.LeftData]);
        mRightSetting = AddComponent<FuYingWagerFighterDetail>(mObjectList[(int)eObjName.RightData]);

        // Unboxes a value that must already be stored under this key as an int; if the key is
        // missing, the null unboxing throws.
        mSerialId = (int)SafeManager.Instance.Get("FuYing_Wager_Serial_Id");
        // May be null here; the branches below test readiness first and null second.
        mWagerData = DC.fuYingService.GetWagerDataFromSerialId(mSerialId);

        //因為雙方戰鬥訊息會被清除，請伺服器再送一次
        if (!DC.fuYingService.IsPlayerDataReady(mSerialId))
        {
            //顯示loading
            NpcChatData Text = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 5);
            // No tip picked means an empty loading text.
            string iText = Text == null ? string.Empty : Text.context;
            DC.GetDialogController().ShowLoading(iText);
            // Rendering for this path waits for UPDATE_FUYING_WAGER_PLAYER_DATA in
            // OnMessageHandle, which also closes this loading dialog.
            ExceCommand(typeof(FuYingWagerPlayerDetailCommand).ToString(), mSerialId, (byte)0, (byte)0);
        }
        else if (mWagerData == null)
        {
            // The data counts as ready but no battle is known for the serial, so both panels are
            // blanked.
            ShowDataUnknow();
        }
        else
        {
            //顯示道具需要
            UpdateNeedItem();

            //顯示雙方數據
            UpdatePlayerData();

            //顯示下注進度
            UpdateWagerState();
        }

        // Reset last so a freshly opened page accepts its first click.
        IsWagerClicked = false;
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        // A new delegate built from the same instance method compares equal, so this removes the
        // handler added in DoStart.
        DC.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandle);
    }

    #endregion


    /// <summary>
    /// Handles two replies: the player data asked for by DoStart and the wager result of
    /// ExecuteWagerCommand. Both close the loading dialog first.
    /// </summary>
    public void OnMessageHandle(int iMsgCode, string iSender, params System.Object[] iObject)
    {
        if (iMsgCode == eMessageType.UPDATE_FUYING_WAGER_PLAYER_DATA)//雙方下注者數據 callback
        {
            DC.GetDialogController().CloseLoading();

            // -1 means the server has no data for the request.
            int iWagerSerialId = (int)iObject[0];
            if (iWagerSerialId == -1)
            {
                ShowDataUnknow();
                return;
            }

            // The lookup uses this page's mSerialId; the received id is only checked for -1.
            mWagerData = DC.fuYingService.GetWagerDataFromSerialId(mSerialId);
            if (mWagerData == null)
            {
                ShowDataUnknow();
                return;
            }

            //顯示道具需要
            UpdateNeedItem();

            //顯示雙方數據
            UpdatePlayerData();

            //顯示下注進度
            UpdateWagerState();
        }
        else if (iMsgCode == eMessageType.UPDATE_FUYING_WAGER) //玩家下注結果
        {
            DC.GetDialogController().CloseLoading();

            // A value equal to mSerialId means the wager went through. -1 to -7 each map to their
            // own text. -4 instead opens an exchange prompt priced at iObject[1]: when DC.ecoin is
            // at least that price it offers FuYingWagerActionCommand, otherwise the store. Any
            // other id gets a generic error.
            int iSerialId = (int)iObject[0];
            if (iSerialId == mSerialId)
            {
                //道具訊息跟下注狀態改變
                UpdateNeedItem();
                UpdateWagerState();
            }
            else if (iSerialId == -1)
            {
                DC.GetDialogController().ShowDialog(String.Empty, DC.GetGameText(eGameText.MSG_C_BATTLE_DATA_NOT_FOUND),
                                               DC.GetGameText(eGameText.CONFIRM), String.Empty, String.Empty, String.Empty, String.Empty, 0, false, String.Empty, String.Empty, String.Empty, " ", String.Empty);
            }
            else if (iSerialId == -2)
            {
                DC.GetDialogController().ShowDialog(String.Empty, DC.GetGameText(eGameText.MSG_C_WAGER_TIME_OUT),
                                               DC.GetGameText(eGameText.CONFIRM), String.Empty, String.Empty, String.Empty, String.Empty, 0, false, String.Empty, String.Empty, String.Empty, " ", String.Empty);
            }
            else if (iSerialId == -3)
            {
                DC.GetDialogController().ShowDialog(String.Empty, DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH),
                                               DC.GetGameText(eGameText.CONFIRM), String.Empty, String.Empty, String.Empty, String.Empty, 0, false, String.Empty, String.Empty, String.Empty, " ", String.Empty);
            }
            else if (iSerialId == -4)
            {
                //創造不足時發Dialog
                DC.GetDialogController().ShowExchangePaymentDialog(DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH),
                  DC.ecoin >= (int)iObject[1] ? DC.GetGameText(eGameText.MAG_C_CAT_RESOURCE_NOT_ENOUGHT) : DC.GetGameText(eGameText.MAG_C_CAT_ECOIN_NOT_ENOUGHT),
                  mWagerData.WagerData.itemID.itemID, DC.fuYingService.GetWagerItemAmount(mSerialId), (int)iObject[1],
                  DC.ecoin >= (int)iObject[1] ? DC.GetGameText(eGameText.AGIO_TO_BUY) : DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING),
                  DC.ecoin >= (int)iObject[1] ? typeof(FuYingWagerActionCommand).ToString() : typeof(UI_Global_Option_Store).ToString());
            }
            else if (iSerialId == -5)
            {
                DC.GetDialogController().ShowDialog(String.Empty, DC.GetGameText(eGameText.MSG_C_WAGER_NOT_FOUND),
                                               DC.GetGameText(eGameText.CONFIRM), String.Empty, String.Empty, String.Empty, String.Empty, 0, false, String.Empty, String.Empty, String.Empty, " ", String.Empty);
            }
            else if (iSerialId == -6)
            {
                DC.GetDialogController().ShowDialog(String.Empty, DC.GetGameText(eGameText.MSG_C_WAGER_AGAIN),
                                              DC.GetGameText(eGameText.CONFIRM), String.Empty, String.Empty, String.Empty, String.Empty, 0, false, String.Empty, String.Empty, String.Empty, " ", String.Empty);
            }
            else if (iSerialId == -7)
            {
                DC.GetDialogController().ShowDialog(String.Empty, DC.GetGameText(eGameText.MSG_C_WAGER_AMOUNT_NOT_ENOUGH),
                                              DC.GetGameText(eGameText.CONFIRM), String.Empty, String.Empty, String.Empty, String.Empty, 0, false, String.Empty, String.Empty, String.Empty, " ", String.Empty);
            }
            else
            {
                DC.GetDialogController().ShowDialog(String.Empty, DC.GetGameText(eGameText.FORMATION_ERROR_DATA),
                                               DC.GetGameText(eGameText.CONFIRM), String.Empty, String.Empty, String.Empty, String.Empty, 0, false, String.Empty, String.Empty, String.Empty, " ", String.Empty);
            }

            // Runs after every wager reply, success or failure, so a new click is accepted.
            IsWagerClicked = false;
        }
    }

    /// <summary>
    /// 顯示雙方玩家信訊息
    /// </summary>
    private void UpdatePlayerData()
    {
        //防守方陣型
        mLeftSetting.SetPartnerData(mWagerData.LeftPartner);
        if (mWagerData.LeftFormation == null)
        {
            // Power is shown as the plain ToString of GetLeftPower under the FUYING_TEAM_POWER
            // label, together with the left support value.
            mLeftSetting.SetOtherData(DC.GetGameText(eGameText.FUYING_TEAM_POWER), mWagerData.GetLeftPower().ToString(),
                                      null, mWagerData.LeftSupport);
        }
        else
        {
            mLeftSetting.SetOtherData(DC.GetGameText(eGameText.FUYING_TEAM_POWER), mWagerData.GetLeftPower().ToString(),
                                      mWagerData.LeftFormation, mWagerData.LeftSupport);
        }
        // The level text is the LEVEL game text formatted with the level number.
        mLeftSetting.SetPlayerData(mWagerData.mLeftName, DC.GetGameText(eGameText.LEVEL, mWagerData.mLeftLevel),
                                   mWagerData.LeftPlayerIconAssetId); //游戏暱稱 玩家等級

        //挑戰方陣型
        mRightSetting.SetPartnerData(mWagerData.RightPartner);
        if (mWagerData.RightFormation == null)
        {
            mRightSetting.SetOtherData(DC.GetGameText(eGameText.FUYING_TEAM_POWER), mWagerData.GetRightPower().ToString(),
                                     null, mWagerData.RightSupport);
        }
        else
        {
            mRightSetting.SetOtherData(DC.GetGameText(eGameText.FUYING_TEAM_POWER), mWagerData.GetRightPower().ToString(),
                                      mWagerData.RightFormation, mWagerData.RightSupport);
        }
        mRightSetting.SetPlayerData(mWagerData.mRightName, DC.GetGameText(eGameText.LEVEL, mWagerData.mRightLevel),
                                   mWagerData.RightPlayerIconAssetId); //游戏暱稱 玩家等級
    }

    /// <summary>
    /// 顯示能不能下注
    /// </summary>
    private void UpdateWagerState()
    {
        // Left or Right means that side already holds the wager. That side gets (true, false) with
        // the success text and the click handler; the other side gets (false, false) with no
        // handler. Any other state gives both sides (true, true) and the wager-here text.
        if (mWagerData.WagerState == WagerState.Left)
        {
            mLeftSetting.SetWagerButton(true, false, DC.GetGameText(eGameText.FUYING_WAGER_SUCCESS), OnWagerClick, mWagerData.mLeftFyRgID);
            mRightSetting.SetWagerButton(false, false, string.Empty, null, mWagerData.mRightFyRgID);
        }
        else if (mWagerData.WagerState == WagerState.Right)
        {
            mRightSetting.SetWagerButton(true, false, DC.GetGameText(eGameText.FUYING_WAGER_SUCCESS), OnWagerClick, mWagerData.mRightFyRgID);
            mLeftSetting.SetWagerButton(false, false, string.Empty, null, mWagerData.mLeftFyRgID);
        }
        else
        {
            mLeftSetting.SetWagerButton(true, true, DC.GetGameText(eGameText.FUYING_WAGER_HERE), OnWagerClick, mWagerData.mLeftFyRgID);
            mRightSetting.SetWagerButton(true, true, DC.GetGameText(eGameText.FUYING_WAGER_HERE), OnWagerClick, mWagerData.mRightFyRgID);
        }
    }

    /// <summary>
    /// 顯示下注需要道具
    /// </summary>
    private void UpdateNeedItem()
    {
        // Cost comes from GetWagerItemAmount for the battle's own serial id and is formatted into
        // the FUYING_WAGER_ITEM_AMOUNT text.
        mLeftSetting.SetWagerCost(mWagerData.WagerData.itemID.assetLittleIcon, DC.GetGameText(eGameText.FUYING_WAGER_ITEM_AMOUNT, DC.fuYingService.GetWagerItemAmount(mWagerData.mSerialID)));

        //顯示擁有道具
        int itemAmount = 0; //要檢查道具數量
        // Item id 500002 is counted from DC.ecoin instead of the item list, the same split
        // OnWagerClick makes.
        if (mWagerData.WagerData.itemID.itemID == 500002) //eCoin
        {
            itemAmount = DC.ecoin;
        }
        else
        {
            Item item = DC.GetItem(mWagerData.WagerData.itemID.itemID);
            // A missing item counts as zero held.
            itemAmount = item == null ? 0 : item.amount;
        }

        //顯示道具不足
        if (mWagerData.WagerData.itemAmount > itemAmount)
        {
            // Reached when the stake's itemAmount is above the held amount. For example, a stake
            // of 10 with 7 held shows the 7 wrapped in COLOR_RED; with 10 or more held the count
            // is shown plain.
            mRightSetting.SetItemAmount(mWagerData.WagerData.itemID.assetLittleIcon, DC.GetGameText(eGameText.FUYING_PLAYER_ITEM_AMOUNT, DC.GetGameText(eGameText.COLOR_RED, itemAmount)));
        }
        else
        {
            mRightSetting.SetItemAmount(mWagerData.WagerData.itemID.assetLittleIcon, DC.GetGameText(eGameText.FUYING_PLAYER_ITEM_AMOUNT, itemAmount));
        }
    }

    /// <summary>
    /// 下注點擊事件
    /// </summary>
    public void OnWagerClick(int iWageriFyRgId)
    {
        //不需等待結果前提到getDetailCallback，沒這樣做，如果賭的東西是eCoin會跑兩次exchange的dialog
        if (IsWagerClicked)
        {
            // Already waiting on a wager, so the tap is ignored.
            return;
        }
        // Set before any check. Each path below that ends without sending a command clears it
        // again.
        IsWagerClicked = true;

        // Holds the stake amount from GetWagerItemAmount; both branches compare holdings against
        // it.
        int serialID = DC.fuYingService.GetWagerItemAmount(mSerialId);

        if (mWagerData.WagerData.itemID.itemID == 500002)
        {
            if (DC.ecoin >= serialID)
            {
                // Enough eCoin, so the wager is sent and the lock stays on until the reply.
                ExecuteWagerCommand(iWageriFyRgId);
            }
            else
            {
                // Not enough eCoin: the store prompt opens and the lock is released, since no
                // wager reply will come.
                TeldatiaGUIManager.Instance.DoUWantToGoStore();
                IsWagerClicked = false;
            }
        }
        else
        {
            Item item = DC.GetItem(mWagerData.WagerData.itemID.itemID);
            // A null item fails this check whatever the stake.
            if (item != null && serialID <= item.amount)
            {
                ExecuteWagerCommand(iWageriFyRgId);
            }
            else
            {
                // Shortfall is the whole stake when nothing is held, otherwise stake minus held.
                // For example, a stake of 10 with 3 held needs 7.
                int iAmount = item == null ? serialID : serialID - item.amount; //需要amount
                // The shortfall and the chosen fighter id are kept in SafeManager for a later
                // exchange; ExecuteWagerCommand removes both once a wager is sent.
                SafeManager.Instance.Set("FuYing_Wager_Ecoin_Amount", iAmount); //需要道具時待用
                SafeManager.Instance.Set("FuYing_Wager_FyRgID", iWageriFyRgId); //需要道具時待用
                // Converts the shortfall at the wager's exchangeRatio into an eCoin price. If
                // DC.ecoin covers it, the prompt's action is FuYingWagerActionCommand; otherwise
                // it is the store.
                int alrightNeedECoin = DC.fuYingService.GetExchangeAmount(iAmount, mWagerData.WagerData.exchangeRatio); //重算剛好需要eCoin
                DC.GetDialogController().ShowExchangePaymentDialog(DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH),
                  DC.ecoin >= alrightNeedECoin ? DC.GetGameText(eGameText.MAG_C_CAT_RESOURCE_NOT_ENOUGHT) : DC.GetGameText(eGameText.MAG_C_CAT_ECOIN_NOT_ENOUGHT),
                  mWagerData.WagerData.itemID.itemID, iAmount, alrightNeedECoin,
                  DC.ecoin >= alrightNeedECoin ? DC.GetGameText(eGameText.AGIO_TO_BUY) : DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING),
                  DC.ecoin >= alrightNeedECoin ? typeof(FuYingWagerActionCommand).ToString() : typeof(UI_Global_Option_Store).ToString());

                // The prompt takes over, so the lock is released here.
                IsWagerClicked = false;
            }

        }
    }

    /// <summary>
    /// 下注執行 要這樣做是因為有可能需要兌換道具
    /// </summary>
    /// <param name="wagerFyRgId"></param>
    private void ExecuteWagerCommand(int wagerFyRgId)
    {
        // Drops any shortfall values left by OnWagerClick before the wager for this serial and
        // fighter id is sent.
        SafeManager.Instance.Remove("FuYing_Wager_Ecoin_Amount");
        SafeManager.Instance.Remove("FuYing_Wager_FyRgID");
        ExceCommand(typeof(FuYingWagerActionCommand).ToString(), mSerialId, wagerFyRgId, (byte)1);
    }

    /// <summary>
    /// 伺服器顯示時間已超過
    /// </summary>
    private void ShowDataUnknow()
    {
        // Blanks both panels: buttons off with no handler and id 0, empty cost and holdings, no
        // partners, the power label with an empty value, and empty name, level and icon.
        mLeftSetting.SetWagerButton(false, false, string.Empty, null, 0);
        mRightSetting.SetWagerButton(false, false, string.Empty, null, 0);
        mLeftSetting.SetWagerCost(string.Empty, string.Empty);
        mRightSetting.SetItemAmount(string.Empty, string.Empty);
        mLeftSetting.SetPartnerData(null);
        mRightSetting.SetPartnerData(null);
        mLeftSetting.SetOtherData(DC.GetGameText(eGameText.FUYING_TEAM_POWER), string.Empty, null, 0);
        mRightSetting.SetOtherData(DC.GetGameText(eGameText.FUYING_TEAM_POWER), string.Empty, null, 0);
        mLeftSetting.SetPlayerData(string.Empty, string.Empty, string.Empty);
        mRightSetting.SetPlayerData(string.Empty, string.Empty, string.Empty);
    }

    #region 枚舉定義

    /// <summary>
    /// Child slots of mObjectList. MAX sizes the array and None marks names that GetEnumFromString
    /// does not map.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        LeftData,			 //左側數據
        RightData,			 //右側數據
        BackBtn,             //返回按鈕
        MAX
    }

    /// <summary>
    /// Maps child object names to slots; FindGameObject uses it to fill mObjectList.
    /// </summary>
    protected override Int32 GetEnumFromString(String iObjectName)
    {
        switch (iObjectName)
        {
            case "L_FuYing_Left": return (Int32)eObjName.LeftData;
            case "L_FuYing_Right": return (Int32)eObjName.RightData;
            case "ExitBtn": return (Int32)eObjName.BackBtn;
            default: return (Int32)eObjName.None;
        }
    }

    #endregion

}
