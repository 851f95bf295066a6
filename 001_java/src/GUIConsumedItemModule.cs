/// <summary>
/// 消耗器物模塊
/// </summary>
public class GUIConsumedItemModule:GUIBaseModule
{
    /// <summary>
    /// Chooses one of three dialogs from the status that dataCenter computes for the item and the
    /// two amounts: an error dialog when the required count is zero or less, a refill offer when
    /// isReserves is set, or a go-to-store offer otherwise.
    /// </summary>
    private void ShowConsumedDialog(int iItemID,int consumedItemAmount,int itemInPackAmount)
    {
        ConsumedItemStatus status = dataCenter.GetConsumedItemData(iItemID,consumedItemAmount,itemInPackAmount);
        if (status.isReserves)
        {
            // A need count of zero or less is passed into the error-code text itself, and the
            // dialog has only a Back button, so no item use is offered.
            if (status.consumedItemNeedCount <= 0)
            {
                dataCenter.GetDialogController().ShowDialog(
                    dataCenter.GetGameText(eGameText.MSG_C_ERROR_CODE,status.consumedItemNeedCount),
                    dataCenter.GetGameText(eGameText.MSG_C_ERROR_CODE,status.consumedItemNeedCount),
                    dataCenter.GetGameText(eGameText.BACK),
                    string.Empty,
                    string.Empty, string.Empty, string.Empty);
                return;
            }
            // For this supplement item ID the method logs and returns, so no dialog is shown and
            // the SafeManager keys below are not set.
            if (status.consumedItem.supplementItemID.itemID == 500002)
            {
                TeldatiaDebug.Log("-------------------------Add-GUIConsumedItemModule----------1234------------");
                return;
            }
            // ConsumedUseItemCommand reads these two keys when Confirm is pressed, and the
            // TOUCH_CAN_USE_ITEM branch checks them, so they must be stored before the dialog
            // appears.
            SafeManager.Instance.Set("ConsumedUseItemID", status.consumedItem.supplementItemID.itemID);
            SafeManager.Instance.Set("ConsumedUseCount", status.consumedItemNeedCount);
            // Each button label is followed by a command type name: Back is paired with
            // ConsumedCancelCommand and Confirm with ConsumedUseItemCommand.
            dataCenter.GetDialogController().ShowDialog(
                dataCenter.GetGameText(eGameText.NOT_ENOUGH, status.consumedItem.consumedItemID.name),
                dataCenter.GetGameText(eGameText.MSG_C_NEW_USE_REFILL_AND_HAVE,
                    status.consumedItem.consumedItemID.name,
                    itemInPackAmount,
                    status.consumedItem.supplementItemID.name,
                    status.consumedItemNeedCount,
                    status.consumedItem.amount * status.consumedItemNeedCount, dataCenter.GetItem(status.consumedItem.supplementItemID.itemID).amount),
                dataCenter.GetGameText(eGameText.BACK), typeof(ConsumedCancelCommand).ToString(),
                dataCenter.GetGameText(eGameText.CONFIRM), typeof(ConsumedUseItemCommand).ToString(),
                string.Empty);
        }
        else
        {
            dataCenter.GetDialogController().ShowDialog(
                dataCenter.GetGameText(eGameText.NOT_ENOUGH, status.consumedItem.consumedItemID.name),
                dataCenter.GetGameText(eGameText.MSG_C_GO_TO_STORE,
                    status.consumedItem.consumedItemID.name,
                    itemInPackAmount,
                    status.consumedItem.supplementItemID.name),
                dataCenter.GetGameText(eGameText.BACK), typeof(ConsumedCancelCommand).ToString(),
                dataCenter.GetGameText(eGameText.GO_TO_STORE), typeof(UI_Global_Option_Store_AndSetKeyFromMenu).ToString(),
                string.Empty);
        }
    }
    /// <summary>
    /// Receives module messages through dataCenter.OnMessageHandle. Only SHOW_CONSUMED_MSG and
    /// TOUCH_CAN_USE_ITEM are handled; other codes are ignored.
    /// </summary>
    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        switch (iMsgCode)
        {
            case (int) eMsgCode.SHOW_CONSUMED_MSG:
                // The first three payload entries must be boxed ints and the fourth a string.
                // IntoBattle keeps that string as a command name, which runs later when the item
                // use returns code 0.
                ShowConsumedDialog((int) iObject[0], (int) iObject[1], (int) iObject[2]);
                dataCenter.consumedItemService.IntoBattle = (string) iObject[3];
                break;

            case (int)eMsgCode.TOUCH_CAN_USE_ITEM:
            {
                // The response is acted on only while ConsumedUseItemID is still stored, so a
                // response after a cancel, or without a pending refill dialog, is ignored.
                if (!SafeManager.Instance.ContainsKey("ConsumedUseItemID"))
                {
                    return;
                }
                SafeManager.Instance.Remove("ConsumedUseItemID");
                SafeManager.Instance.Remove("ConsumedUseCount");
                // The payload is unboxed as a byte first, because a boxed byte can only be unboxed
                // to byte. It is then reinterpreted as a signed value.
                sbyte code = (sbyte) (byte) iObject[1];
                switch (code)
                {
                    // On success the stored IntoBattle command runs, and the early return skips
                    // the CloseLoading and touch re-enable below.
                    case 0:
                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(dataCenter.consumedItemService.IntoBattle);
                        return;

                    case 1:
                        dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.PACK),
                            dataCenter.GetGameText(eGameText.ITEM_AMOUNT_ERROR),
                            dataCenter.GetGameText(eGameText.CONFIRM), typeof (ConsumedCancelCommand).ToString(),
                            string.Empty, string.Empty, string.Empty);
                        break;

                    case 2:
                        dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.PACK),
                            dataCenter.GetGameText(eGameText.MSG_C_RECOVER_VALUE_FULL), dataCenter.GetGameText(eGameText.CONFIRM),
                            typeof (ConsumedCancelCommand).ToString(), string.Empty, string.Empty, string.Empty);
                        break;

                    case 3:
                        dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.PACK),
                            dataCenter.GetGameText(eGameText.MSG_C_EQUIP_SPACE_FULL), dataCenter.GetGameText(eGameText.CONFIRM),
                            typeof (ConsumedCancelCommand).ToString(), string.Empty, string.Empty, string.Empty);
                        break;
                    case 4:
                        dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.PACK),
                            dataCenter.GetGameText(eGameText.MSG_C_CAN_NOT_FIND_ITEM_CHANGE), dataCenter.GetGameText(eGameText.CONFIRM),
                            typeof (ConsumedCancelCommand).ToString(), string.Empty, string.Empty, string.Empty);
                        break;
                }
                // Every code other than 0, including codes not listed above, reaches here: the
                // loading overlay shown by ConsumedUseItemCommand is closed, and touch input,
                // which was disabled there, is restored.
                dataCenter.GetDialogController().CloseLoading();
                TeldatiaGUIManager.Instance.SetTouchStatus(true);
            }
                break;
        }
    }

    private void Start()
    {
        // Subscribing in Start and unsubscribing in OnDestroy keeps dataCenter from calling the
        // handler on a destroyed module.
        dataCenter.OnMessageHandle += OnMessageHandler;
    }
    private void OnDestroy()
    {
        dataCenter.OnMessageHandle -= OnMessageHandler;
    }
}
/// <summary>
/// 使用道具指令
/// </summary>
public class ConsumedUseItemCommand : ICommand
{
    #region ICommand 成员

    public void Execute(params object[] iArgs)
    {
        // Both values are unboxed to int, so this command must run only after ShowConsumedDialog
        // has stored both keys.
        int supplementItemID = (int) (SafeManager.Instance.Get("ConsumedUseItemID",null));
        int count = (int) (SafeManager.Instance.Get("ConsumedUseCount",null));
        //显示顶层Loading设置文字为贴士小助手随机对话
        IDataForGUI dataCenter = DataModule.GetDataCenterForGUI();
        NpcChatData npc = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        // The loading text is a random tip-NPC line, or empty when no line is found.
        string text = npc == null ? string.Empty : npc.context;
        dataCenter.GetDialogController().ShowLoading(text);
        //设置顶层Loading时背景屏蔽触摸事件
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        // The bag use is requested by the item's pack_id, looked up through dataCenter.GetItem,
        // with the stored count.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof (BagUseItemCommand).ToString(),
            dataCenter.GetItem(supplementItemID).pack_id, -1, count);
    }

    #endregion
}
/// <summary>
/// 取消指令
/// </summary>
public class ConsumedCancelCommand : ICommand
{
    #region ICommand 成员

    public void Execute(params object[] iArgs)
    {
        // The camera command runs on every cancel, even when no consumed-item use is pending.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof (UI_FuMo_BossOpenCamera).ToString());
        if (!SafeManager.Instance.ContainsKey("ConsumedUseItemID"))
        {
            return;
        }
        // Removing the ID makes GUIConsumedItemModule ignore a later TOUCH_CAN_USE_ITEM response.
        SafeManager.Instance.Remove("ConsumedUseItemID");
    }

    #endregion
}

public class DelFriendAndCloePlayerReview:ICommand
{
    #region ICommand 成员

    /// <summary>
    /// Switches the GUI to the "TInfo3" view through TeldatiaGUIManager.ChangeView, with both flags
    /// passed as false.
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo3", string.Empty, string.Empty, "Global",
            "V_Global__TI", false, false);
    }
    #endregion
}
