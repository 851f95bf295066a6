/*
 * Shows the detail page for one boss chosen from the friend or global boss list. DoStart fills
 * ObjectList from the scene and subscribes to DC messages. It then finds the boss through the
 * SafeManager key "FuMo_SelectBoss", which holds a list index, or, when that is -1, through
 * "FuMo_BossSerialID". InitFuMo loads the boss's data into fuMoItem, and InitPage draws the page
 * from it. DoGetMethod counts down the flee time on each call, and DoDestroy removes the message
 * subscription that DoStart added.
 */
using LanriRen;
using System;
using System.Collections.Generic;
using UnityEngine;

using P31RestKit;


/// <summary>
/// 
/// 
/// \ingroup Menubar
/// \ingroup UIAdhesive
///
/// \class Evnenia_FuMo_BossInfo
///
///
/// \date 2014/08/29
///
/// \version 1.0
///
/// \brief 伏魔榜單資訊
/// </summary>
public class Evnenia_FuMo_BossInfo : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Each value is a slot in ObjectList, and MAX sets the array size. A new entry must sit below
    /// MAX and needs a matching case in GetEnumFromString, or its slot stays null.
    /// </summary>
    public enum ObjectNameType
    {
        None = -1,
        bossIcon = 0,
        bossLv = 1,
        bossName = 2,
        fleeTimeText = 3,
        fleeTime = 4,
        hpText = 5,
        hpBar = 6,
        hp = 7,
        reportBtn = 8,
        description = 9,
        wakeBtn = 10,
        btnText = 11,
        btnTextShadow = 12,
        killBtn = 13,
        cost = 14,
        kill = 15,
        killShadow = 16,
        close = 17,
        MAX = 18,
    }



    // 操作項目清單
    public GameObject[] ObjectList;
    /// <summary>
    /// Holds the selected boss struct, its boss and base-value table rows, the flee deadline in
    /// ticks, and the countdown transform. InitFuMo fills it, and InitPage and DoGetMethod read it.
    /// </summary>
    private FuMoListItem fuMoItem = new FuMoListItem();

    /// <summary>
    /// Index into whichever boss list FuMo_IsAT selects, or -1, which means the boss has to be
    /// found by serial ID.
    /// </summary>
    private int bossNumber;

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        // 建立操作項目清單
        ObjectList = new GameObject[(int)ObjectNameType.MAX];

        // 設置指定物件元件
        this.SetUpData(datacenter, attentionData, targetObject);

        // 監測事件
        DC.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandler);

        // 設置指定物件
        this.FindGameObject(ref this.ObjectList, targetObject);

        // A flag left over from earlier would make OnMessageHandler ignore the next
        // ON_FUMO_BOSS_CALL, so it is cleared on entry.
        if (SafeManager.Instance.ContainsKey("FuMo_Public2Friend"))
        {
            SafeManager.Instance.Remove("FuMo_Public2Friend");
        }

        // The cast unboxes the value, so the key must hold a boxed int.
        bossNumber = (int)SafeManager.Instance.Get("FuMo_SelectBoss");
        ObjectList[(int)ObjectNameType.killBtn].AddComponent<Evnenia_Global_Tutorial_Btn>();

        // FuMo_Times must be assigned before InitPage and DoGetMethod use it. It starts hidden,
        // and InitPage shows it unless the boss has left.
        fuMoItem.FuMo_Times = ObjectList[(int)ObjectNameType.fleeTime].transform;
        fuMoItem.FuMo_Times.gameObject.SetActive(false);

        // The serial-ID path searches only the friend list, and it consumes the serial-ID key
        // whether or not a match is found.
        if(bossNumber == -1)
        {
            int bossSerialID = (int)SafeManager.Instance.Get("FuMo_BossSerialID");
            SafeManager.Instance.Remove("FuMo_BossSerialID");
            bool isBossIDError = true;
            
            TeldatiaDebug.Log("---------------------bossSerialID---------------------" + bossSerialID);

            // This is a linear search that stops at the first matching serial ID. After a match,
            // the index is written back to FuMo_SelectBoss so later readers can use the index
            // path.
            for (int i = 0; i < DC.fuMoFriendListResPacket.fuMoBossStruct.Length; i++)
            {
                if (DC.fuMoFriendListResPacket.fuMoBossStruct[i].bossSerialID == bossSerialID)
                {
                    isBossIDError = false;
                    FuMoBossStruct bossStruct = DC.fuMoFriendListResPacket.fuMoBossStruct[i];

                    InitFuMo(bossStruct);
                    InitPage();

                    SafeManager.Instance.Set("FuMo_SelectBoss", i);
                    break;
                }
            }

            // With no match, InitPage never runs. The dialog's button is bound to the reconnect
            // command, and the error log dumps the friend or global list according to FuMo_IsAT.
            if(isBossIDError)
            {
                // 資料錯誤統一走重新連線
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.FORMATION_ERROR_DATA), DC.GetGameText(eGameText.CONFIRM),
                                                            typeof(ReConnectiingServer).ToString());
                if (!(bool)SafeManager.Instance.Get("FuMo_IsAT"))
                    TeldatiaDebug.LogError(TeldatiaDebug.ToString(DC.fuMoFriendListResPacket.fuMoBossStruct) + ";BossIDError:" + bossSerialID);
                else
                    TeldatiaDebug.LogError(TeldatiaDebug.ToString(DC.fuMoGlobalListResPacket.fuMoBossStruct) + ";BossIDError:" + bossSerialID);
            }
        }
        else
        {
            // On the index path, any stale serial ID is dropped so a later visit does not search
            // by it.
            if (SafeManager.Instance.ContainsKey("FuMo_BossSerialID"))
                SafeManager.Instance.Remove("FuMo_BossSerialID");

            // FuMo_IsAT picks the global list when true and the friend list otherwise. bossNumber
            // must be a valid index into the list it picks.
            if (!(bool)SafeManager.Instance.Get("FuMo_IsAT"))
            {
                FuMoBossStruct bossStruct = DC.fuMoFriendListResPacket.fuMoBossStruct[bossNumber];
                InitFuMo(bossStruct);
            }
            else
            {
                FuMoBossStruct bossStruct = DC.fuMoGlobalListResPacket.fuMoBossStruct[bossNumber];
                InitFuMo(bossStruct);
            }

            InitPage();
        }
    }

    /// <summary>
    /// Runs only while the countdown object is active. Once time runs out it deactivates that
    /// object, so later calls do nothing.
    /// </summary>
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        if (fuMoItem.FuMo_Times.gameObject.activeSelf)
        {
            GameObject goLeftFumoTime = fuMoItem.FuMo_Times.gameObject;

            // Once the deadline has passed, the countdown and both action buttons are hidden.
            if (fuMoItem.endTicks < DC.Now.Ticks)
            {
                goLeftFumoTime.SetActive(false);
                ObjectList[(int)ObjectNameType.killBtn].SetActive(false);
                ObjectList[(int)ObjectNameType.wakeBtn].SetActive(false);
            }
            else
            {
                long leftTime = fuMoItem.endTicks;
                // Hours include whole days. For example, 1 day 2 h 3 min 4 s left gives the
                // arguments 26, 3, 4.
                TimeSpan ts = new TimeSpan(leftTime - DC.Now.Ticks);
                string strLeftTime = DC.GetGameText(eGameText.TIME_FORMAT, ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds);
                ChangeText(strLeftTime, ref goLeftFumoTime);
            }
        }
    }

    public void DoDestroy()
    {
        if (DC != null)
        {
            // 清除監測事件
            DC.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandler);
        }
    }

    /// <summary>
    /// iObject carries a boxed value whose type depends on the message code. Any other code is
    /// ignored.
    /// </summary>
    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        switch (iMsgCode)
        {
            case (int)eGameMessage.ON_FUMO_BOSS_CALL:                //被動呼喚BOSS
                // The flag absorbs exactly one call message: it is removed and this message is
                // skipped.
                if(SafeManager.Instance.ContainsKey("FuMo_Public2Friend"))
                {
                    SafeManager.Instance.Remove("FuMo_Public2Friend");
                    break;
                }

                // iObject[0] must be a boxed sbyte, or the cast throws.
                sbyte wakeUpValue = (sbyte)iObject[0];
                // The prompt opens only for a zero value while isAwake is 1. Setting isAwake to 2
                // stops a repeated message from reopening the dialog.
                if(wakeUpValue == 0 && fuMoItem.fuMoBossStruct.isAwake == 1)
                {
                    ObjectList[(int)ObjectNameType.wakeBtn].SetActive(false);
                    fuMoItem.fuMoBossStruct.isAwake = 2;
                    DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.FUMO_PUBLIC), DC.GetGameText(eGameText.MSG_C_FUMO_PUBLISH_MESSAGE), 
                                                        DC.GetGameText(eGameText.CONFIRM), typeof(UI_FuMo_BossOpenCamera).ToString());
                }
                break;

            case (int)eGameMessage.ON_FUMO_BOSS_INFOPAGE_ACTIVE:    //炫耀成功時
                // Shows or hides the 3D boss view. The wake button's click hides it before sending
                // the public command.
                ObjectList[(int)ObjectNameType.bossIcon].SetActive((bool)iObject[0]);
                break;

            case (int)eGameMessage.ON_FUMO_REPORT_BTN:              //戰報請求
                TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "Global", "V_Global__TInfo2");
                break;
                    
            default:
                break;
        }
    }

    #region 內部方法
    /// <summary>
    /// 伏魔榜首頁資料
    /// </summary>
    /// <param name="fuMoBossStructs"></param>
    void InitFuMo(FuMoBossStruct fuMoBossStructs)
    {
        // Order matters: bossID finds the boss data, whose basedataTable and the boss level then
        // find the base values, and fleeTime becomes the tick deadline.
        fuMoItem.fuMoBossStruct = fuMoBossStructs;
        fuMoItem.fuMoBossData = DC.GetFuMoBossData(fuMoItem.fuMoBossStruct.bossID);
        fuMoItem.fuMoBaseValueData = DC.GetFuMoBaseValueData(fuMoItem.fuMoBossData.basedataTable, fuMoItem.fuMoBossStruct.bossLV);
        fuMoItem.endTicks = DC.ConvertLongToDateTime(fuMoItem.fuMoBossStruct.fleeTime).Ticks;
    }

    /// <summary>
    /// 初始化頁面
    /// </summary>
    public void InitPage()
    {
        GameObject goBossShow;

        // The model is loaded under bossIcon/fumo_info_camera/boss_root. If either child is
        // missing, FindChild returns null and this line throws.
        goBossShow = ObjectList[(int)ObjectNameType.bossIcon].transform.FindChild("fumo_info_camera").FindChild("boss_root").gameObject;
        TeldatiaThread.Start(ChangeIconList(new string[] { fuMoItem.fuMoBossData.assetModel }, new GameObject[] { goBossShow }, true));

        // 等級
        ChangeText(fuMoItem.fuMoBossStruct.bossLV.ToString(), ref ObjectList[(int)ObjectNameType.bossLv]);
        // 名稱
        ChangeText(fuMoItem.fuMoBossData.name, ref ObjectList[(int)ObjectNameType.bossName]);

        // 描述
        ChangeText(DC.GetGameText(eGameText.FUMO_LEFT_TIME), ref ObjectList[(int)ObjectNameType.fleeTimeText]);
        // The countdown stays hidden for a boss whose state is Leave.
        fuMoItem.FuMo_Times.gameObject.SetActive(!(fuMoItem.fuMoBossStruct.state == (int)eFumoState.Leave));

        // 活動介紹
        ChangeText(fuMoItem.fuMoBossData.description, ref ObjectList[(int)ObjectNameType.description]);

        // 剩餘血量
        ChangeText(DC.GetGameText(eGameText.FUMO_LEFT_HP), ref ObjectList[(int)ObjectNameType.hpText]);

        // Float division gives the HP fraction. For example, hp 16 against blood 4000 gives 0.004.
        float fHpPercent = (float)fuMoItem.fuMoBossStruct.hp / (float)fuMoItem.fuMoBaseValueData.blood;

        ObjectList[(int)ObjectNameType.hpBar].GetComponent<TeldatiaLayerDefaultBar>().barThumb = fHpPercent;
        ObjectList[(int)ObjectNameType.hpBar].SetActive(true);

        //hp不為0、只剩下0.xx、顯示0.01，避免變成0%
        if (fHpPercent > 0f && fHpPercent < 0.01f)
            fHpPercent = 0.01f;

        // "{0:0%}" rounds to a whole percent. The clamp above turns 0.004 into "16 (1%)" instead
        // of "16 (0%)", while the bar keeps the raw 0.004.
        ChangeText(fuMoItem.fuMoBossStruct.hp.ToString() + " (" + string.Format("{0:0%}", fHpPercent) + ")", ref ObjectList[(int)ObjectNameType.hp]);

        // The wake button starts hidden and is shown again only when the owner condition below
        // holds.
        ObjectList[(int)ObjectNameType.wakeBtn].SetActive(false);

        // Boss已逃跑
        if (fuMoItem.fuMoBossStruct.state == (int)eFumoState.Leave)
        {
            // A boss that has left gets no action buttons, and the early return skips all button
            // setup.
            ObjectList[(int)ObjectNameType.killBtn].SetActive(false);
            return;
        }

        // The public button appears only for a boss of type 1 seen from the friend list, owned by
        // this player, with isAwake equal to 1.
        GameObject go;
        //公開自己的指揮伏魔Boss
        if (fuMoItem.fuMoBossData.bossType == 1 && !(bool)SafeManager.Instance.Get("FuMo_IsAT") &&
            fuMoItem.fuMoBossStruct.ownerID == DC.playerID && fuMoItem.fuMoBossStruct.isAwake == 1)
        {
            ObjectList[(int)ObjectNameType.wakeBtn].SetActive(true);
            string sSend2Friend = DC.GetGameText(eGameText.FUMO_PUBLIC);
            go = ObjectList[(int)ObjectNameType.wakeBtn].transform.FindChild("btnText").gameObject;
            ChangeText(sSend2Friend, ref go);
            go = ObjectList[(int)ObjectNameType.wakeBtn].transform.FindChild("btnTextShadow").gameObject;
            ChangeText(sSend2Friend, ref go);

            // 啟動公開按鈕
            FuMoButtonLogic logic = ObjectList[(int)ObjectNameType.wakeBtn].AddComponent<FuMoButtonLogic>();
            // The click hides the 3D view and runs the public command with the Announce state.
            logic.OnClick(() =>
            {
                ObjectList[(int)ObjectNameType.bossIcon].SetActive(false);
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoPublicBossCommand).ToString(), (sbyte)eFuMoOpenBossState.Announce);
            });
        }

        //討伐按鈕
        Transform tgHuntPower = ObjectList[(int)ObjectNameType.killBtn].transform;
        // Each InitPage call adds another hunt component. The component receives the energy cost,
        // the serial ID and which list the boss came from.
        FuMoHuntButtonLogic huntLogic = ((Component)tgHuntPower).gameObject.AddComponent<FuMoHuntButtonLogic>();
        huntLogic.spiritPower = fuMoItem.fuMoBossStruct.energyCost;
        huntLogic.bossSerialID = fuMoItem.fuMoBossStruct.bossSerialID;
        huntLogic.entry = ((bool)SafeManager.Instance.Get("FuMo_IsAT")) ? (int)FuMoHuntButtonLogic.eEntry.GLOBAL : (int)FuMoHuntButtonLogic.eEntry.FRIENDS;

        //消耗精力
        go = tgHuntPower.FindChild("cost").gameObject;
        // The cost is shown negated. For example, an energyCost of 10 shows the SPIRIT_POWER text
        // followed by -10.
        string sKill = DC.GetGameText(eGameText.SPIRIT_POWER) + fuMoItem.fuMoBossStruct.energyCost * -1;
        ChangeText(sKill, ref go);
        //討伐按鈕文字
        sKill = DC.GetGameText(eGameText.FUMO_KILL);
        go = tgHuntPower.FindChild("kill").gameObject;
        ChangeText(sKill, ref go);
        go = tgHuntPower.FindChild("killShadow").gameObject;
        ChangeText(sKill, ref go);
            
        // For the owner's own boss, both the close and kill buttons are rebound to the
        // UI_FuMo_PublicBoss2Friend command.
        if(fuMoItem.fuMoBossStruct.ownerID == DC.playerID)
        {
            ObjectList[(int)ObjectNameType.close].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_FuMo_PublicBoss2Friend).ToString());
            ObjectList[(int)ObjectNameType.killBtn].GetComponent<ButtonExternBase>().SetCommand(typeof(UI_FuMo_PublicBoss2Friend).ToString());
        }
    }
    #endregion

    #region GetEnumFromString
    /// <summary>
    /// Maps a scene object name to its ObjectList slot. Names not listed return None (-1).
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            // The 3D root object's name fills the bossIcon slot, which InitPage searches for the
            // model mount.
            case "L_FuMo_BossInfo_3D":
                return (int)ObjectNameType.bossIcon;

            case "bossLv":
                return (int)ObjectNameType.bossLv;

            case "bossName":
                return (int)ObjectNameType.bossName;

            case "fleeTimeText":
                return (int)ObjectNameType.fleeTimeText;

            case "fleeTime":
                return (int)ObjectNameType.fleeTime;

            case "hpText":
                return (int)ObjectNameType.hpText;

            case "hpBar":
                return (int)ObjectNameType.hpBar;

            case "hp":
                return (int)ObjectNameType.hp;

            case "reportBtn":
                return (int)ObjectNameType.reportBtn;

            case "description":
                return (int)ObjectNameType.description;

            case "wakeBtn":
                return (int)ObjectNameType.wakeBtn;

            case "btnText":
                return (int)ObjectNameType.btnText;

            case "btnTextShadow":
                return (int)ObjectNameType.btnTextShadow;

            case "killBtn":
                return (int)ObjectNameType.killBtn;

            case "cost":
                return (int)ObjectNameType.cost;

            case "kill":
                return (int)ObjectNameType.kill;

            case "killShadow":
                return (int)ObjectNameType.killShadow;

            case "close":
                return (int)ObjectNameType.close;
        }

        return (int)ObjectNameType.None;
    }
    #endregion
}
