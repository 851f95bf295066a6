/*
 * Shows the players who supported a selected boss, with each one's damage share and total partner
 * power. DoStart resolves the selected boss from SafeManager, sends a support-list command for its
 * serial ID, shows a loading dialog and disables touch. Message 116 then copies the support list
 * from DC, fills PlayerIDs and builds one slide row per supporter. UpdatePowerData walks the
 * players in order through a shared cursor, requesting any player details not yet cached. Message
 * 75 resumes that walk. After the last player it closes the loading dialog and re-enables touch.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_FuMo_HurtList : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Values 0 to 5 match the indices GetEnumFromString returns, and MAX equals 6, the size
    /// DoStart gives ObjectList.
    /// </summary>
    public enum ObjectNameType
    {
        None = -1,
        title,
        titleShadow,
        description,
        hurtList,
        close,
        helperIcon,
        MAX,
    }

    /// <summary>
    /// Indexed by GetEnumFromString: 0 title, 1 titleShadow, 2 description, 3 the "V_FuMo_HurtList"
    /// slide, 4 close, 5 helperIcon.
    /// </summary>
    public GameObject[] ObjectList;
    private FuMoSupportListResPacket fuMoSupportListResPacket;
    private VIPData[] vipDatas;
    private int[] PlayerIDs;
    /// <summary>
    /// Cursor shared by UpdatePowerData and setSupportData. It indexes PlayerIDs, fuMoSupportStruct
    /// and slide.externObjects alike, so all three must keep the same order and length.
    /// </summary>
    private int nowPlayerIdNumber;

    private int bossID;

    /// <summary>
    /// Stays null until InitPage runs on message 116.
    /// </summary>
    private TeldatiaLayerSlideAndExtern slide;

    public void IsCompleteIn()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    public void IsCompleteOut()
    {
    }

    public void IsCompleteExtern(bool s)
    {
        // Guards the case where the slide completes before InitPage has assigned it. When the
        // slide is set, the list sequence moves in and IsCompleteIn re-enables touch.
        if (this.slide != null)
        {
            this.ObjectList[3].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(new TeldatiaLayerSequence.isComplete(this.IsCompleteIn));
        }
    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        // Six slots, filled by FindGameObject through the indices from GetEnumFromString.
        this.ObjectList = new GameObject[6];
        this.SetUpData(datacenter, attentionData, targetObject);
        // Must be balanced by the removal in DoDestroy, or the handler keeps firing on DC after
        // this display is gone.
        base.DC.OnMessageHandle += new DataModuleMsgHandle(this.OnMessageHandler);
        this.FindGameObject(ref this.ObjectList, targetObject, null);
        // The unboxing casts need SafeManager to hold an int under "FuMo_SelectBoss" and a bool
        // under "FuMo_IsAT".
        int iSelectBossIndex = (int)SafeManager.Instance.Get("FuMo_SelectBoss", null);

        FuMoBossStruct currentBoss = null;
        if ((bool)SafeManager.Instance.Get("FuMo_IsAT", null) == false)
        {
            //friend
            currentBoss = DC.fuMoFriendListResPacket.fuMoBossStruct[iSelectBossIndex];
        }
        else
        {
            //global
            currentBoss = DC.fuMoGlobalListResPacket.fuMoBossStruct[iSelectBossIndex];
        }
        TeldatiaDebug.Log(currentBoss);
        // When the entry is null, no support list is requested and no loading dialog is shown, so
        // message 116 is not triggered from here.
        if (currentBoss != null)
        {
            TeldatiaDebug.Log("FuMo_SelectBoss : " + currentBoss.bossSerialID);
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoSupportListCommand).ToString(), new object[]
            {
                currentBoss.bossSerialID
            });
            NpcChatData npcChatData = base.DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 2);
            string tip = (npcChatData != null) ? npcChatData.context : string.Empty;
            base.DC.GetDialogController().ShowLoading(tip);
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
        }

        // Sends false on message 120 when opening; the close button sends true.
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, 120, new object[]
        {
            false
        });

        // Index 4 is the "close" object.
        FuMoButtonLogic fuMoButtonLogic = this.ObjectList[4].AddComponent<FuMoButtonLogic>();
        fuMoButtonLogic.OnClick(delegate ()
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, 120, new object[]
            {
                true
            });
        });
        // Replaces the helper icon with the FuMoHurtReport NPC asset on a TeldatiaThread.
        TeldatiaThread.Start(base.ChangeIconList(new string[]
        {
            base.DC.npcService.GetNpcData(eNPC.FuMoHurtReport).assetID
        }, new GameObject[]
        {
            this.ObjectList[5]
        }, false, null, false));
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    public void DoDestroy()
    {
        // DoDestroy may run before SetUpData has provided DC.
        if (this.DC != null)
        {
            this.DC.OnMessageHandle -= new DataModuleMsgHandle(this.OnMessageHandler);
        }
    }

    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        switch (iMsgCode)
        {
            // Re-runs the walk from the current cursor, without resetting it.
            case 75:
                this.UpdatePowerData();
                break;
            case 116:
                {
                this.bossID = (int)iObject[0];
                TeldatiaDebug.Log("-----------bossID-----------"+ bossID);
                this.fuMoSupportListResPacket = base.DC.fuMoSupportListResPacket;

                // A missing packet becomes an empty list. PlayerIDs is then empty, so
                // UpdatePowerData closes the loading dialog at once.
                if (this.fuMoSupportListResPacket == null)
                {
                    this.fuMoSupportListResPacket = new FuMoSupportListResPacket();
                    this.fuMoSupportListResPacket.fuMoSupportStruct = new FuMoSupportStruct[0];
                }
                this.PlayerIDs = new int[this.fuMoSupportListResPacket.fuMoSupportStruct.Length];
                for (int i = 0; i < this.fuMoSupportListResPacket.fuMoSupportStruct.Length; i++)
                {
                    this.PlayerIDs[i] = this.fuMoSupportListResPacket.fuMoSupportStruct[i].playerID;
                }
                // Reset before InitPage and UpdatePowerData, so a repeated 116 message starts
                // again from the first row.
                this.nowPlayerIdNumber = 0;
                this.InitPage();
                this.UpdatePowerData();
                break;
            }
        }
    }

    public void InitPage()
    {
        string gameText = base.DC.GetGameText(eGameText.FUMO_SUPERVISOR, new object[0]);
        base.ChangeText(gameText, ref this.ObjectList[0], false);
        base.ChangeText(gameText, ref this.ObjectList[1], false);
        // The description is a random FuMoHurtReport chat line.
        base.ChangeText(base.DC.npcService.RandomNpcChatWithCondirion(eNPC.FuMoHurtReport, -1).context, ref this.ObjectList[2], false);
        slide = this.ObjectList[3].transform.GetComponent<TeldatiaLayerSlideAndExtern>();
        // The slide is reset to its start before its rows are rebuilt.
        slide.MovingToStart(true);
        slide.AddCompleteListener(new TeldatiaLayerSlideAndExtern.StatusHandler(this.IsCompleteExtern));
        int temp = this.fuMoSupportListResPacket.fuMoSupportStruct.Length;
        // One extern row per supporter. For example, 3 supporters give externObjects 0 to 2, which
        // the cursor later indexes.
        slide.exampleExternObjectCount = temp;
        slide.SetExternObjectPosition();
    }

    private void UpdatePowerData()
    {
        // Stop condition: with 3 players the cursor fills rows 0, 1 and 2, and at 3 the walk ends
        // and touch is restored.
        if (this.nowPlayerIdNumber >= this.PlayerIDs.Length)
        {
            base.DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            return;
        }
        int playerID = this.PlayerIDs[this.nowPlayerIdNumber];
        WuYingPlayerDeitalResPacket playerDeital = base.DC.GetOtherPlayerDeital(playerID);
        // Not cached yet, so details are requested and the walk returns without advancing; a later
        // message 75 retries the same player.
        if (playerDeital == null)
        {
            TeldatiaDebug.Log("----------PlayerDeital == null--------");
            GUICommandModule guiCommandModule = (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
            guiCommandModule.ExecuteCommand(typeof(WuYingPlayerDeital).ToString(), new object[]
            {
                playerID
            });
        }
        else
        {
            WuYingPartnerData[] data = playerDeital.wuYingPartnerData;
            int num = 0;
            // Only partners with a positive ID count. For example, IDs 0, 5 and 9 with powers 300,
            // 1200 and 800 sum to 2000.
            IEnumerable<WuYingPartnerData> enumerable = from x in data
                                                        where x.partnerID > 0
                                                        select x;
            foreach (WuYingPartnerData current in enumerable)
            {
                num += current.GetPower();
            }
            GameObject Obj = slide.externObjects[nowPlayerIdNumber];
            setSupportData(Obj.transform.FindChild("L_FuMo_HurtListContent2").gameObject, num);
            this.nowPlayerIdNumber++;
            // Recurses straight into the next player, so every cached player in a row is filled in
            // one call chain.
            this.UpdatePowerData();
        }
    }

    private void setSupportData(GameObject GObj, int power)
    {
        GameObject tempObj = GObj.transform.FindChild("playerIcon").gameObject;
        TeldatiaDebug.Log(TeldatiaDebug.ToString(fuMoSupportListResPacket));
        int iconID = fuMoSupportListResPacket.fuMoSupportStruct[this.nowPlayerIdNumber].playerIcon;
        // Fallback asset when the support entry's icon is -1.
        string assetID = "soulcard_icon_default";
        if (iconID != -1)
        {
            assetID = EquipItemProxy.GetGoods(iconID).GetDetailProxy().assetLittleIcon;
        }
        // The icon swap runs asynchronously, so the renderer's enabled flag is captured now and
        // restored in the callback on whatever object ends up in iconList[0].
        bool _meshStatus = tempObj.GetComponent<MeshRenderer>().enabled;
        GameObject[] iconList = new GameObject[] { tempObj };
        TeldatiaThread.Start(ChangeIconList(new string[] { assetID }, iconList, false,
            delegate
            {
                tempObj = iconList[0];
                tempObj.GetComponent<MeshRenderer>().enabled = _meshStatus;
            }, false
        ));
        // The mask is active only on the first row (cursor 0).
        GObj.transform.FindChild("playerMask").gameObject.SetActive(nowPlayerIdNumber == 0);
        tempObj = GObj.transform.FindChild("plalyerName").gameObject;
        base.ChangeText(fuMoSupportListResPacket.fuMoSupportStruct[nowPlayerIdNumber].name, ref tempObj, false);
        tempObj = GObj.transform.FindChild("playerPower").gameObject;
        base.ChangeText(DC.GetGameText(eGameText.TOTAL_POWER, new object[]
        {
            power
        }), ref tempObj, false);
        tempObj = GObj.transform.FindChild("hurtText").gameObject;
        base.ChangeText(DC.GetGameText(eGameText.FUMO_DAMAGE, new object[0]), ref tempObj, false);
        // Same boss lookup as in DoStart, repeated for every row.
        int iSelectBossIndex = (int)SafeManager.Instance.Get("FuMo_SelectBoss", null);

        FuMoBossStruct currentBoss;
        if ((bool)SafeManager.Instance.Get("FuMo_IsAT", null) == false)
        {
            //friend
            currentBoss = DC.fuMoFriendListResPacket.fuMoBossStruct[iSelectBossIndex];
        }
        else
        {
            //global
            currentBoss = DC.fuMoGlobalListResPacket.fuMoBossStruct[iSelectBossIndex];
        }
        int temp1 = fuMoSupportListResPacket.fuMoSupportStruct[this.nowPlayerIdNumber].harm;
        // Boss maximum blood, read from the boss's base-data table at the boss's level.
        int temp2 = DC.GetFuMoBaseValueData(DC.GetFuMoBossData(currentBoss.bossID).basedataTable, currentBoss.bossLV).blood;
        tempObj = GObj.transform.FindChild("hurt").gameObject;
        // Integer percent that truncates: harm 2500 of blood 10000 gives 25, and 1999 of 10000
        // gives 19.
        base.ChangeText(DC.GetGameText(eGameText.PERCEN, new object[]
        {
            temp1 * 100 / temp2
        }), ref tempObj, false);
    }

    /// <summary>
    /// Maps child object names to ObjectList indices; any other name returns -1.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "title":
                return 0;
            case "titleShadow":
                return 1;
            case "description":
                return 2;
            case "V_FuMo_HurtList":
                return 3;
            case "close":
                return 4;
            case "helperIcon":
                return 5;
        }
        return -1;
    }
}
