/*
 * Runs one of several confirm actions chosen by Target, using whichever of Item, ProductStruct or
 * AchievementStruct was set on the button. Partner skill training, bag item use and achievement
 * rewards show a loading tip and execute a command at once. Store waits briefly in a coroutine,
 * then runs Store_GoToBuy with the product placed in SafeManager. StoreBuy and None have no case
 * and only log.
 */
using System.Collections;
using UnityEngine;

public class ItemReviewBtnLogic : ButtonCustomLogic
{
    #region 可以根据需求导入任意数据
    public enum eTarget
    {
        None = 0,
        PartnerSkill = 1,
        Bag = 2,
        Store = 3,  //直接购买
        StoreBuy = 4,   //进入界面购买
        Achievement = 5,
    }

    public eTarget Target { set; get; }

    IDataForGUI mDC;
    /// <summary>
    /// Fetched from DataModule.GetDataCenterForGUI on first access and cached for later calls.
    /// </summary>
    IDataForGUI DC
    {
        get
        {
            if (mDC == null)
            {
                mDC = DataModule.GetDataCenterForGUI();
            }
            return mDC;
        }
    }

    public Item Item { set; get; }

    public ProductStruct ProductStruct { set; get; }

    public AchievementStruct AchievementStruct { set; get; }

    #endregion

    public override void CustomLogic(params object[] iArgs)
    {
        switch (Target)
        {
            case eTarget.PartnerSkill:
                {
                    // 0 is passed as the default for the stored gift index.
                    int iIndex = (int)SafeManager.Instance.Get("Role_Gift_Index", 0);
                    TeldatiaGUIManager.Instance.SetTouchStatus(false);

                    NpcChatData chatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
                    string text = chatData == null ? string.Empty : chatData.context;
                    DC.GetDialogController().ShowLoading(text);
                    // Skill is passed as the default; Skill sends mode byte 0 and any other type
                    // sends 1, both with the stored partner pack id and the gift index as a byte.
                    Evnenia_RoleSkill_Training.eTrainType trainType = (Evnenia_RoleSkill_Training.eTrainType)(int)SafeManager.Instance.Get("Role_Train_Type", Evnenia_RoleSkill_Training.eTrainType.Skill);
                    if (trainType == Evnenia_RoleSkill_Training.eTrainType.Skill)
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(PartnerGiftCommand).ToString(), (int)SafeManager.Instance.Get("Role_List_PackID", null), (byte)0, (byte)iIndex);
                    else
                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(PartnerGiftCommand).ToString(), (int)SafeManager.Instance.Get("Role_List_PackID", null), (byte)1, (byte)iIndex);

                }
                break;
            case eTarget.Bag:
                {
                    // Runs only when "BE_Items_ShowBox_OK" reads true, with true passed as its
                    // default; the command gets the item's pack_id, -1 and 1.
                    if ((bool)SafeManager.Instance.Get("BE_Items_ShowBox_OK", true))
                    {
                        NpcChatData chatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
                        string text = chatData == null ? string.Empty : chatData.context;
                        DC.GetDialogController().ShowLoading(text);
                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(BagUseItemCommand).ToString(), Item.pack_id, (int)-1, (int)1);
                    }
                }
                break;
            case eTarget.Store:
                {
                    NpcChatData chatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
                    string text = chatData == null ? string.Empty : chatData.context;
                    // The purchase is deferred to the StoreBuy coroutine.
                    TeldatiaThread.Start(StoreBuy());
                }
                break;
            case eTarget.Achievement:
                {
                    NpcChatData chatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
                    string text = chatData == null ? string.Empty : chatData.context;
                    DC.GetDialogController().ShowLoading(text);
                    // AchievementStruct must be set before the press, since its ID is read here.
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(AchievementRewardCommand).ToString(), AchievementStruct.ID);
                }
                break;
            default:
                TeldatiaDebug.Log(typeof(SoulBtnLogic).ToString() + " of the " + this.gameObject.name + " has not target.");
                break;
        }
    }

    IEnumerator StoreBuy()
    {
        // Waits five times the current frame's delta time, e.g. about 0.083 s at 60 fps, before
        // storing the product and starting the buy command.
        yield return new WaitForSeconds(Time.deltaTime * 5);

        // The product travels through SafeManager under "Store_Normal_Buy" because Store_GoToBuy
        // is executed without arguments.
        SafeManager.Instance.Set("Store_Normal_Buy", ProductStruct);
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(Store_GoToBuy).ToString());
    }
}
