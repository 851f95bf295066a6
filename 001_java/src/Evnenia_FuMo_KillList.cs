/*
 * Shows a paged list of bosses, four rows per page, in one of two modes: attention data "KillHelp"
 * requests the global list, and anything else requests the friend list. DoStart wires the message
 * handler, the row slide and the buttons, sends the list request and blocks touch behind a loading
 * dialog. OnMessageHandler fills fuMoList from the reply packet, and InitPage and setPage then
 * build the visible rows. On each DoGetMethod call, the page stored under "FuMo_Page" is synced
 * with nowPage, and the title and per-row countdowns are updated. Claiming queues the serial IDs
 * of every state-3 row and sends one reward command per reply until the queue is empty, then shows
 * the merged items.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_FuMo_KillList : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Indices into ObjectList; GetEnumFromString maps child object names to these values, and MAX
    /// sizes the array.
    /// </summary>
    public enum ObjectNameType
    {
        None = -1,
        backBtnText = 0,
        title,
        titleShadow,
        description,
        resetBtn,
        getBtn,
        killList,
        prePageBtn,
        nextPageBtn,
        progressPage,
        helperIcon,
        MAX
    }
    public GameObject[] ObjectList;

    /// <summary>
    /// Reads sAttentionData, so it is only usable after DoStart assigns that field; surrounding
    /// spaces are ignored by the Trim.
    /// </summary>
    private bool isKillHelp
    {
        get
        {
            return sAttentionData.Trim().Equals("KillHelp");
        }
    }

    /// <summary>
    /// Set by checkFuMoTime from DC.fuMoNextResetTimer and displayed as a duration, not compared
    /// with the clock.
    /// </summary>
    private long endTicks;
    /// <summary>
    /// Ticks left until the global list's next refresh; zero or less makes checkTAFuMoTime request
    /// a new list.
    /// </summary>
    private long endResetTime;
    private int nowPage;
    /// <summary>
    /// Starts at 1 so the page clamp in DoGetMethod has a valid upper bound before any list
    /// arrives.
    /// </summary>
    private int allPage = 1;
    /// <summary>
    /// Gates the per-row countdown loop in DoGetMethod in both modes: set by InitFuMoList and
    /// IsCompleteIn, and cleared by setPage, the get button and the end of the friend-mode claim
    /// chain.
    /// </summary>
    private bool isFuMoFriendListFinish;
    /// <summary>
    /// Only consulted in KillHelp mode: DoGetMethod returns early until message 109 sets it, and
    /// checkTAFuMoTime clears it again when it re-requests the list.
    /// </summary>
    private bool isFuMoGlobalListFinish;
    private List<FuMoListItem> fuMoList = new List<FuMoListItem>();
    private string sAttentionData;
    private int wakeUpBossType;
    private List<Item> itemList;
    private bool isFuMoOpen;
    private bool isGetBonus;
    private TeldatiaLayerSlideAndExtern slide;
    /// <summary>
    /// FIFO of boss serial IDs still waiting for a reward command; sendBossIdToGetBonus dequeues
    /// one per call, so requests go out one at a time.
    /// </summary>
    private Queue<int> bonusBossIDs = new Queue<int>();

    /// <summary>
    /// Completion callback of the killList sequence slide-in; it lets touch and the countdown loop
    /// in DoGetMethod resume after the rows have moved in.
    /// </summary>
    public void IsCompleteIn()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
        isFuMoFriendListFinish = true;
    }

    public void IsCompleteOut()
    {
    }

    /// <summary>
    /// Registered on the slide in DoStart; when the slide finishes, the killList sequence moves in
    /// and ends in IsCompleteIn.
    /// </summary>
    public void IsCompleteExtern(bool s)
    {
        if (slide != null)
        {
            ObjectList[(int)ObjectNameType.killList].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(IsCompleteIn);
        }
    }

    // ---------------------------------------------------------------------------
    // Define for Fundamental implementation
    // ---------------------------------------------------------------------------
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        // The array must exist, sized by MAX, before FindGameObject fills it by name through
        // GetEnumFromString.
        ObjectList = new GameObject[(int)ObjectNameType.MAX];

        SetUpData(datacenter, attentionData, targetObject);

        // Unsubscribed in DoDestroy; replies to the list, reward and encounter commands all arrive
        // through this handler.
        DC.OnMessageHandle += OnMessageHandler;

        FindGameObject(ref ObjectList, targetObject, null);

        sAttentionData = attentionData;

        // The slide owns the row copies (externObjects) that setPage fills; MovingToStart(true)
        // resets it before any rows exist.
        slide = ObjectList[(int)ObjectNameType.killList].transform.GetComponent<TeldatiaLayerSlideAndExtern>();
        slide.MovingToStart(true);
        slide.AddCompleteListener(IsCompleteExtern);

        // Storing the page as 1 makes the stored value equal nowPage, so the first DoGetMethod
        // call does not rebuild the page.
        nowPage = 1;
        SafeManager.Instance.Set("FuMo_Page", nowPage);

        isFuMoFriendListFinish = false;
        isFuMoGlobalListFinish = false;
        if (isKillHelp)
        {
            // Only the presence of "FuMo_WaitFriendList" is checked: when it exists, no request is
            // sent and no loading dialog is shown.
            if (!SafeManager.Instance.ContainsKey("FuMo_WaitFriendList"))
            {
                // The global list is requested with the byte argument 0 here; checkTAFuMoTime
                // sends 2 for a timed refresh.
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoGlobalListCommand).ToString(), (byte)0);
            
                // A null tip gives an empty loading text; touch stays off until the reply handler
                // for 108 or 109 closes the dialog.
                NpcChatData chat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eNpcCondition.RandomCase);
                string txt = chat == null ? string.Empty : chat.context;
                DC.GetDialogController().ShowLoading(txt);
                TeldatiaGUIManager.Instance.SetTouchStatus(false);
            }

            // Stores the mode under "FuMo_IsAT": true in this branch, false in the friend branch
            // and again at the end of the claim chain.
            SafeManager.Instance.Set("FuMo_IsAT", true);
            TeldatiaThread.Start(this.ChangeIconList(new string[] { DC.npcService.GetNpcData(eNPC.FuMoGlobalList).assetID }, new GameObject[] { ObjectList[(int)ObjectNameType.helperIcon] }, false));
        }
        else
        {
            if (!SafeManager.Instance.ContainsKey("FuMo_WaitFriendList"))
            {
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoFriendListCommand).ToString());
            
                NpcChatData chat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eNpcCondition.RandomCase);
                string txt = chat == null ? string.Empty : chat.context;
                DC.GetDialogController().ShowLoading(txt);
                TeldatiaGUIManager.Instance.SetTouchStatus(false);
            }


            SafeManager.Instance.Set("FuMo_IsAT", false);

            // The boss ID list in fuMoService is cleared only when entering friend mode.
            DC.fuMoService.bossIDListClear();
            TeldatiaThread.Start(this.ChangeIconList(new string[] { DC.npcService.GetNpcData(eNPC.FuMoFriendList).assetID }, new GameObject[] { ObjectList[(int)ObjectNameType.helperIcon] }, false));
        }

        GameObject obj = null;
        string txt2 = null;
        if(isKillHelp)
        {
            AutoTypeText ALF = targetObject.GetComponent<AutoTypeText>();
            ALF.SetUIText();
            ALF.SetTextContent(string.Empty, DC.npcService.RandomNpcChatWithCondirion(eNPC.FuMoGlobalList, -1).context);
            ALF.StartAutoContent();

            // The reset button gets FuMoRefreshButtonLogic and the FUMO_LIST_RESET label here, but
            // FuMoResetBtnLogic and REFRESH_LIST in friend mode; label and shadow always get the
            // same text.
            ObjectList[(int)ObjectNameType.resetBtn].AddComponent<FuMoRefreshButtonLogic>();
            obj = ObjectList[(int)ObjectNameType.resetBtn].transform.FindChild("resetBtnN").FindChild("btnText").gameObject;
            txt2 = DC.GetGameText(eGameText.FUMO_LIST_RESET);
            ChangeText(txt2, ref obj, false);

            obj = ObjectList[(int)ObjectNameType.resetBtn].transform.FindChild("resetBtnN").FindChild("btnTextShadow").gameObject;
            ChangeText(txt2, ref obj, false);

        }
        else
        {
            AutoTypeText ALF = targetObject.GetComponent<AutoTypeText>();
            ALF.SetUIText();
            ALF.SetTextContent(string.Empty, DC.npcService.RandomNpcChatWithCondirion(eNPC.FuMoFriendList, -1).context);
            ALF.StartAutoContent();

            ObjectList[(int)ObjectNameType.resetBtn].AddComponent<FuMoResetBtnLogic>();
            obj = ObjectList[(int)ObjectNameType.resetBtn].transform.FindChild("resetBtnN").FindChild("btnText").gameObject;
            txt2 = DC.GetGameText(eGameText.REFRESH_LIST);
            ChangeText(txt2, ref obj, false);

            obj = ObjectList[(int)ObjectNameType.resetBtn].transform.FindChild("resetBtnN").FindChild("btnTextShadow").gameObject;
            ChangeText(txt2, ref obj, false);
        }
       
        // 獲得按紐
        FuMoButtonLogic btnLogic = ObjectList[(int)ObjectNameType.getBtn].AddComponent<FuMoButtonLogic>();
        // Clearing the flag pauses the countdown loop in DoGetMethod while the claim chain started
        // by checkBossId runs.
        btnLogic.OnClick(delegate()
        {
            isFuMoFriendListFinish = false;
            checkBossId();
        }
        );
        txt2 = DC.GetGameText(eGameText.CLICK_ONE_RECEIVE_ALL);
        obj = ObjectList[(int)ObjectNameType.getBtn].transform.FindChild("getBtnN").FindChild("btnText").gameObject;
        ChangeText(txt2, ref obj, false);
        obj = ObjectList[(int)ObjectNameType.getBtn].transform.FindChild("getBtnN").FindChild("btnTextShadow").gameObject;
        ChangeText(txt2, ref obj, false);


        // 箭頭按鈕
        ObjectList[(int)ObjectNameType.nextPageBtn].AddComponent<FuMoNextBtnLogic>();
        ObjectList[(int)ObjectNameType.prePageBtn].AddComponent<FuMoProgressBtnLogic>();

        // Cached feature state; message 119 refreshes it, and both title methods use it.
        isFuMoOpen = DC.fuMoService.fuMoActive;

        // Collects reward items across the whole claim chain; ShowResult empties it afterwards.
        itemList = new List<Item>();
        itemList.Clear();
    }

    /// <summary>
    /// Order matters: the title countdown runs first, then the page sync, then the KillHelp refresh
    /// check (which overwrites the title), and finally the row countdowns.
    /// </summary>
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        checkFuMoTime();  
        if (SafeManager.Instance.ContainsKey("FuMo_Page"))
        {
            // A stored page that differs from nowPage triggers a rebuild: the slide resets, the
            // rows move out, and the value is clamped to 1..allPage, so with allPage 3 a stored 4
            // becomes 3 and a stored 0 becomes 1.
            if ((int)SafeManager.Instance.Get("FuMo_Page") != nowPage)
            {
                slide.MovingToStart(true);
                ObjectList[(int)ObjectNameType.killList].GetComponent<TeldatiaLayerSequence>().SequenceMovingOut(IsCompleteOut);

                if ((int)SafeManager.Instance.Get("FuMo_Page") > allPage)
                {
                    SafeManager.Instance.Set("FuMo_Page", allPage);
                }

                if ((int)SafeManager.Instance.Get("FuMo_Page") < 1)
                {
                    SafeManager.Instance.Set("FuMo_Page", 1);
                }

                nowPage = (int)SafeManager.Instance.Get("FuMo_Page");

                setPage(nowPage, allPage);
            }
        }

        // In KillHelp mode nothing below runs until message 109 has delivered the global list.
        if (isKillHelp)
        {
            if (!isFuMoGlobalListFinish)
            {
                return;
            }
            else
            {
                checkTAFuMoTime();
                
            }
        }

        if (!isFuMoFriendListFinish)
        {
            return;
        }

        int count;
        // Rows on the current page: 4 if the list reaches nowPage*4 entries, else the remainder;
        // with 10 bosses on page 3, 10 < 12 gives 10 % 4 = 2 rows (indexes 8 and 9).
        if (fuMoList.Count >= nowPage * 4)
        {
            count = 4;
        }
        else
        {
            count = fuMoList.Count % 4;
        }

        for (int j = 0; j < count; j++)
        {
            //主程式或是副長小幫手的逃跑時間
            if (fuMoList[(nowPage - 1) * 4 + j].FuMo_Times != null)
            {
                if (fuMoList[(nowPage - 1) * 4 + j].FuMo_Times.gameObject.activeSelf)
                {
                    GameObject t = fuMoList[(nowPage - 1) * 4 + j].FuMo_Times.gameObject;
                    // Once the flee time has passed, the row shows FUMO_FELL and loses its kill
                    // button and HP bar; hiding the timer stops this branch from running again for
                    // that row.
                    if (fuMoList[(nowPage - 1) * 4 + j].endTicks < DC.Now.Ticks)
                    {
                        GameObject obj_1 = slide.externObjects[j].transform.FindChild("L_FuMo_KillListContent2").FindChild("die").gameObject;
                        ChangeText(DC.GetGameText(eGameText.FUMO_FELL), ref obj_1, false);
                        obj_1.SetActive(true);

                        slide.externObjects[j].transform.FindChild("L_FuMo_KillListContent2").FindChild("killBtn").gameObject.SetActive(false);


                        slide.externObjects[j].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBar").gameObject.SetActive(false);
                        slide.externObjects[j].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBarBg").gameObject.SetActive(false);

                        t.SetActive(false);
                    }
                    else
                    {
                        slide.externObjects[j].transform.FindChild("L_FuMo_KillListContent2").FindChild("killBtn").gameObject.SetActive(true);

                        long tick = fuMoList[(nowPage - 1) * 4 + j].endTicks;
                        // Hours include whole days, so 1 day 2 h 5 min left is passed to
                        // TIME_FORMAT as 26, 5 and the seconds.
                        TimeSpan ts = new TimeSpan(tick - DC.Now.Ticks);
                        string str = DC.GetGameText(eGameText.TIME_FORMAT, ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds);
                        ChangeText(str, ref t, false);
                    }
                }
            }
        }
    }

    public void DoDestroy()
    {
        if (DC != null)
        {
            DC.OnMessageHandle -= OnMessageHandler;
        }
    }

    /// <summary>
    /// Handles the replies by code: 108 friend list, 109 global list, 110 one reward, 106
    /// encounter, 119 feature state, 123 a dialog; other codes are ignored.
    /// </summary>
    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == 108)
        {
            // Friend list reply: rebuild the list and the page, then close the loading dialog
            // opened when the request was sent.
            FuMoBossStruct[] fuMoBossStructs = DC.fuMoFriendListResPacket.fuMoBossStruct;

            InitFuMoList(fuMoBossStructs);
            InitPage();

            DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
        }
        else if (iMsgCode == 109)
        {
            //清除頁數紀錄
            nowPage = 1;
            SafeManager.Instance.Set("FuMo_Page", nowPage);
            slide.MovingToStart(true);

            FuMoBossStruct[] fuMoBossStructs = DC.fuMoGlobalListResPacket.fuMoBossStruct;
            
            InitFuMoList(fuMoBossStructs);
            InitPage();
            
            DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            isFuMoGlobalListFinish = true;
        }
        else if (iMsgCode == 110)
        {
            // The payload is the serial ID of the row to drop, a boss serial ID to wake (used only
            // if positive) and the reward items.
            int deleteNumber = (int)iObject[0];
            wakeUpBossType = (int)iObject[1];
            Item[] itemIns = (Item[])iObject[2];
            // Items are merged by id into copies, so an id already held with amount 2 and a new
            // amount of 3 ends at 5, and a new id is appended.
            foreach (Item item in itemIns)
            {
                if (itemList.Count > 0)
                {
                    bool t_bool = true;
                    foreach (Item t_item in itemList)
                    {
                        if (t_item.id == item.id)
                        {
                            t_item.amount += item.amount;
                            t_bool = false;
                        }
                    }
                    if (t_bool)
                    {
                        Item aa = new Item();
                        aa.id = item.id;
                        aa.amount = item.amount;
                        itemList.Add(aa);
                        t_bool = false;
                    }
                }
                else
                {
                    Item bb = new Item();
                    bb.id = item.id;
                    bb.amount = item.amount;
                    itemList.Add(bb);
                }
            }

            if (wakeUpBossType > 0)
            {
                // A positive wake value is stored as "FuMo_BossSerialID", with "FuMo_SelectBoss"
                // set to -1.
                SafeManager.Instance.Set("FuMo_SelectBoss", -1);
                SafeManager.Instance.Set("FuMo_BossSerialID", wakeUpBossType);
                TeldatiaDebug.Log("------FumoWakeUP----5/8-----bossSerialID---------(" + wakeUpBossType);
            }
            // Drops the claimed row; the break is required, because continuing the foreach after
            // Remove would throw on the changed list.
            foreach (FuMoListItem fuMoListItem in fuMoList)
            {
                if (fuMoListItem.fuMoBossStruct.bossSerialID == deleteNumber)
                {
                    fuMoList.Remove(fuMoListItem);
                    break;
                }
            }

            // Each reward reply sends the next queued ID, or ends the chain when the queue is
            // empty.
            sendBossIdToGetBonus();
        }
        else if (iMsgCode == 106)
        {
            TeldatiaDebug.Log("------FumoWakeUP----7/8-----(FuMoEncounterFinish)");
            // The encounter reply's boss data is saved before UI_FuMo_Encounter runs.
            FuMoEncounterResPacket aaa = (FuMoEncounterResPacket)iObject[0];
            DC.SaveFuMoBossInitRes(aaa.fuMoBossStruct);
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_FuMo_Encounter).ToString());
        }
        else if (iMsgCode == 119)
        {
            isFuMoOpen = DC.fuMoService.fuMoActive;
        }
        else if (iMsgCode == 123)
        {
            DC.GetDialogController().ShowDialog(
				DC.GetGameText(eGameText.ECOIN_SHORT), 
				DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING_PAGE), 
				DC.GetGameText(eGameText.BACK),
				string.Empty, 
				string.Empty, 
				string.Empty, 
				string.Empty, 
				0, 
				false, 
				string.Empty,
				string.Empty,
				string.Empty,
				" ",
				string.Empty
			);
        }
    }

    /// <summary>
    /// Queues every state-3 row on all pages, not just the visible one.
    /// </summary>
    private void checkBossId()
    {
        foreach (FuMoListItem fuMoListItem in fuMoList)
        {
            if (fuMoListItem.fuMoBossStruct.state == 3)
            {
                bonusBossIDs.Enqueue(fuMoListItem.fuMoBossStruct.bossSerialID);
            }
        }

        NpcChatData chat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eNpcCondition.RandomCase);
        string txt = chat == null ? string.Empty : chat.context;
        DC.GetDialogController().ShowLoading(txt);
        TeldatiaGUIManager.Instance.SetTouchStatus(false);

        // The loading dialog is opened first: the end of the claim chain closes it, at once when
        // the queue is empty.
        sendBossIdToGetBonus();
    }


    /// <summary>
    /// Sends at most one reward command per call; the next call comes from the 110 reply. With the
    /// queue empty, it shows the merged items, records the mode and reopens touch.
    /// </summary>
    private void sendBossIdToGetBonus()
    {
        if (bonusBossIDs.Count > 0)
        {
            TeldatiaDebug.Log("------FumoWakeUP----6/8-----(FuMoKillRewardCommand)");

            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoKillRewardCommand).ToString(), bonusBossIDs.Dequeue());
        }
        else
        {
            ShowResult();

            if (isKillHelp)
            {
                TeldatiaDebug.Log("------FumoWakeUP----6/8-----(FuMoGlobalListCommand)");

                SafeManager.Instance.Set("FuMo_IsAT", true);
                TeldatiaDebug.LogWarning("Evnenia_Data_Setting.FuMo_IsAT+true");
            }
            else
            {
                TeldatiaDebug.Log("------FumoWakeUP----6/8-----(FuMoFriendListCommand)");
                // Only friend mode clears the flag here, pausing its countdown loop; KillHelp mode
                // leaves the global flag as it is.
                isFuMoFriendListFinish = false;
                SafeManager.Instance.Set("FuMo_IsAT", false);
                TeldatiaDebug.LogWarning("Evnenia_Data_Setting.FuMo_IsAT+false");
            }
            DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
        }
    }

    /// <summary>
    /// Recomputed on every DoGetMethod in KillHelp mode; it either requests a refreshed list or
    /// shows the time left on the title.
    /// </summary>
    private void checkTAFuMoTime()
    {
        endResetTime = DC.ConvertLongToDateTime(DC.fuMoGlobalListResPacket.nextRefreshTime).Ticks - DC.Now.Ticks;
        // A refresh is requested only while the feature is open; when it is closed, the negative
        // remainder still reaches the else branch.
        if (endResetTime <= 0 && isFuMoOpen == true)
        {

            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoGlobalListCommand).ToString(), (byte)2);
            SafeManager.Instance.Set("FuMo_IsAT", true);

            NpcChatData chat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eNpcCondition.RandomCase);
            string txt = chat == null ? string.Empty : chat.context;
            DC.GetDialogController().ShowLoading(txt);
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
            // Clearing the flag makes DoGetMethod return early until message 109 arrives, so the
            // request is not repeated every call.
            isFuMoGlobalListFinish = false;
        }
        else
        {
            string nextRefreshTime = DC.GetGameText(eGameText.FUMO_NEXT_UPDATE_LIST);
            TimeSpan refreshList = new TimeSpan(endResetTime);
            nextRefreshTime += DC.GetGameText(eGameText.TIME_FORMAT, refreshList.Days * 24 + refreshList.Hours, refreshList.Minutes, refreshList.Seconds);
            ChangeText(nextRefreshTime, ref ObjectList[(int)ObjectNameType.title], false);
            ChangeText(nextRefreshTime, ref ObjectList[(int)ObjectNameType.titleShadow], false);
        }
    }

    /// <summary>
    /// When the feature is closed, both title texts are blanked; otherwise FUMO_RESULT is followed
    /// by the reset timer's own Ticks, formatted as a duration.
    /// </summary>
    private void checkFuMoTime()
    {
        if (!isFuMoOpen)
        {
            string str = string.Empty;
            ChangeText(str, ref ObjectList[(int)ObjectNameType.title], false);
            ChangeText(str, ref ObjectList[(int)ObjectNameType.titleShadow], false);
        }
        else
        {
            endTicks = DC.fuMoNextResetTimer.Ticks;
            TimeSpan ts = new TimeSpan(endTicks);
            string str = DC.GetGameText(eGameText.FUMO_RESULT) + DC.GetGameText(eGameText.TIME_FORMAT, ts.Days * 24 + ts.Hours, ts.Minutes, ts.Seconds);
            ChangeText(str, ref ObjectList[(int)ObjectNameType.title], false);
            ChangeText(str, ref ObjectList[(int)ObjectNameType.titleShadow], false);
        }
    }

    /// <summary>
    /// allPage = (count - 1) / 4 + 1 with integer division: 0 bosses gives 1 (-1 / 4 truncates to
    /// 0), 4 gives 1 and 5 gives 2; nowPage is only clamped downward.
    /// </summary>
    public void InitPage()
    {
        ChangeText(DC.GetGameText(eGameText.BACK), ref ObjectList[(int)ObjectNameType.backBtnText], false);
        allPage = (fuMoList.Count - 1) / 4 + 1;
        if (nowPage > allPage)
        {
            nowPage = allPage;
            SafeManager.Instance.Set("FuMo_Page", nowPage);
        }
        setPage(nowPage, allPage);
    }

    /// <summary>
    /// The parameters shadow the fields of the same names; callers pass the fields.
    /// </summary>
    private void setPage(int nowPage, int allPage)
    {
        isGetBonus = false;
        string progressPage = nowPage.ToString() + " / " + allPage.ToString();
        ChangeText(progressPage, ref ObjectList[(int)ObjectNameType.progressPage], false);
        // Arrow visibility: none with a single page, only next on the first page, only previous on
        // the last page, both otherwise.
        if (allPage <= 1)
        {
            ObjectList[(int)ObjectNameType.prePageBtn].SetActive(false);
            ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(false);
        }
        else
        {
            if (nowPage <= 1)
            {
                ObjectList[(int)ObjectNameType.prePageBtn].SetActive(false);
                ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(true);
            }
            else if (nowPage >= allPage)
            {
                ObjectList[(int)ObjectNameType.prePageBtn].SetActive(true);
                ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(false);
            }
            else
            {
                ObjectList[(int)ObjectNameType.prePageBtn].SetActive(true);
                ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(true);
            }
        }

        // 重設的列表
        isFuMoFriendListFinish = false;
        // Setting the count to 0 and then to the row count rebuilds the row copies for this page.
        slide.exampleExternObjectCount = 0;
        slide.SetExternObjectPosition();

        int count;
        if (fuMoList.Count >= (nowPage) * 4)
        {
            count = 4;
        }
        else
        {
            count = fuMoList.Count % 4;
        }
        slide.exampleExternObjectCount = count;
        slide.SetExternObjectPosition();

        for (int i = 0; i < count; i++)
        {
            GameObject tt = slide.externObjects[i];
            // The rows are new copies each time (the count of 0 above destroyed the old ones), so
            // each row gets one of each component.
            FuMoSectionBossBtnLogic br = tt.AddComponent<FuMoSectionBossBtnLogic>();
            // Each row keeps its absolute index in fuMoList, e.g. page 2 row 1 is index 5.
            br.selectNumber = (nowPage - 1) * 4 + i;

            GameObject obj = slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").gameObject;
            GameObject bossIcon = obj.transform.FindChild("bossIcon").gameObject;
            FuMoListItem fuMoListItem = fuMoList[((nowPage - 1) * 4) + i];
            TeldatiaThread.Start(this.ChangeIconList(new string[] { fuMoListItem.fuMoBossData.assetLittleIcon }, new GameObject[] { bossIcon }, false));
            // The mask is shown only when the boss data's bossType is 1.
            obj.transform.FindChild("bossMask").gameObject.SetActive(fuMoListItem.fuMoBossData.bossType == 1);
            GameObject playerName = obj.transform.FindChild("playerName").gameObject;
            string str = DC.GetGameText(eGameText.WHOS_FUMO, ((FuMoListItem)fuMoList[((nowPage - 1) * 4) + i]).fuMoBossStruct.ownerName, ((FuMoListItem)fuMoList[((nowPage - 1) * 4) + i]).fuMoBossData.name);
            ChangeText(str, ref playerName, false);
            GameObject lv = obj.transform.FindChild("lv").gameObject;
            str = DC.GetGameText(eGameText.LEVEL, ((FuMoListItem)fuMoList[((nowPage - 1) * 4) + i]).fuMoBossStruct.bossLV.ToString());
            ChangeText(str, ref lv, false);

            //主程領獎和逃跑時間
            fuMoList[((nowPage - 1) * 4) + i].FuMo_Times = obj.transform.FindChild("fleeTime");
            // The flee timer is shown for every state except 3; DoGetMethod later writes the
            // countdown into it.
            fuMoList[((nowPage - 1) * 4) + i].FuMo_Times.gameObject.SetActive(fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.state != 3);

            // State 0 gets a kill button whose entry depends on the mode, 1 gets ReKill, and 3
            // gets the reward button; other states only get the common fields above.
            switch (fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.state)
            {
                case 0:
                    Transform killBtn = obj.transform.FindChild("killBtn");
                    FuMoHuntButtonLogic fuMoHuntButtonLogic = killBtn.gameObject.AddComponent<FuMoHuntButtonLogic>();
                    // The button keeps the energy cost and serial ID, and the label shows the cost
                    // negated, so a cost of 10 reads as SPIRIT_POWER followed by -10.
                    fuMoHuntButtonLogic.spiritPower = fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.energyCost;
                    fuMoHuntButtonLogic.bossSerialID = fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.bossSerialID;

                    if (isKillHelp)
                    {
                        fuMoHuntButtonLogic.entry = (int)FuMoHuntButtonLogic.Entry.HelpKill;
                    }
                    else
                    {
                        fuMoHuntButtonLogic.entry = (int)FuMoHuntButtonLogic.Entry.Kill;
                    }

                    playerName = killBtn.FindChild("cost").gameObject;
                    str = DC.GetGameText(eGameText.SPIRIT_POWER) + fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.energyCost * -1;
                    ChangeText(str, ref playerName, false);

                    str = DC.GetGameText(eGameText.FUMO_KILL);
                    playerName = killBtn.FindChild("kill").gameObject;
                    ChangeText(str, ref playerName, false);

                    playerName = killBtn.FindChild("killShadow").gameObject;
                    ChangeText(str, ref playerName, false);

                    playerName.SetActive(true);

                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("bonusBtn").gameObject.SetActive(false);
                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("die").gameObject.SetActive(false);

                    // The bar fraction is current HP over the level's base blood, e.g. 300 / 1200
                    // = 0.25.
                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBar").GetComponent<TeldatiaLayerDefaultBar>().barThumb = ((float)fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.hp)
                        / ((float)fuMoList[((nowPage - 1) * 4) + i].fuMoBaseValueData.blood);

                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBar").gameObject.SetActive(true);
                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBarBg").gameObject.SetActive(true);

                    break;
                case 1:
                    Transform killBtn2 = obj.transform.FindChild("killBtn");
                    FuMoHuntButtonLogic fuMoHuntButtonLogic2 = killBtn2.gameObject.AddComponent<FuMoHuntButtonLogic>();
                    fuMoHuntButtonLogic2.spiritPower = fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.energyCost;
                    fuMoHuntButtonLogic2.bossSerialID = fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.bossSerialID;
                    fuMoHuntButtonLogic2.entry = (int)FuMoHuntButtonLogic.Entry.ReKill;

                    playerName = killBtn2.FindChild("cost").gameObject;
                    str = DC.GetGameText(eGameText.SPIRIT_POWER) + fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.energyCost * -1;
                    ChangeText(str, ref playerName, false);

                    str = DC.GetGameText(eGameText.FUMO_KILL_AGAIN);
                    playerName = killBtn2.FindChild("kill").gameObject;
                    ChangeText(str, ref playerName, false);

                    playerName = killBtn2.FindChild("killShadow").gameObject;
                    ChangeText(str, ref playerName, false);

                    playerName.SetActive(true);

                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("bonusBtn").gameObject.SetActive(false);
                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("die").gameObject.SetActive(false);

                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBar").GetComponent<TeldatiaLayerDefaultBar>().barThumb = ((float)fuMoList[((nowPage - 1) * 4) + i].fuMoBossStruct.hp)
                        / ((float)fuMoList[((nowPage - 1) * 4) + i].fuMoBaseValueData.blood);

                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBar").gameObject.SetActive(true);
                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBarBg").gameObject.SetActive(true);

                    break;
                case 3:
                    Transform bonusBtn = obj.transform.FindChild("bonusBtn");
                    FuMoGetRewardButtonLogic buttonLogic = bonusBtn.gameObject.AddComponent<FuMoGetRewardButtonLogic>();
                    buttonLogic.bossSerialID = fuMoList[(nowPage - 1) * 4 + i].fuMoBossStruct.bossSerialID;
                    // This click handler only logs; the reward request itself belongs to
                    // FuMoGetRewardButtonLogic.
                    buttonLogic.OnClick(delegate()
                    {
                        TeldatiaDebug.Log("------FumoWakeUP----1/8-----buttonLogic.bossSerialID------(" + buttonLogic.bossSerialID);
                    });
                    str = DC.GetGameText(eGameText.FUMO_GOT_REWARD);
                    playerName = bonusBtn.FindChild("btnText").gameObject; ;
                    ChangeText(str, ref playerName, false);

                    playerName = bonusBtn.FindChild("btnTextShadow").gameObject;
                    ChangeText(str, ref playerName, false);

                    playerName = obj.transform.FindChild("die").gameObject;
                    ChangeText(DC.GetGameText(eGameText.FUMO_CLEAR), ref playerName, false);
                    playerName.SetActive(true);

                    bonusBtn.gameObject.SetActive(true);

                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("killBtn").gameObject.SetActive(false);

                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBar").gameObject.SetActive(false);
                    slide.externObjects[i].transform.FindChild("L_FuMo_KillListContent2").FindChild("hpBarBg").gameObject.SetActive(false);

                    break;
            }
        }

        // Checks the whole list, so the get-all button is enabled when any page has a state-3 row;
        // when disabled, its collider is off and the dark overlay shows.
        foreach (FuMoListItem fuMoListItem in fuMoList)
        {
            if (fuMoListItem.fuMoBossStruct.state == 3)
            {
                isGetBonus = true;
            }
        }
        if (isGetBonus)
        {
            ((BoxCollider)(ObjectList[(int)ObjectNameType.getBtn].transform.FindChild("getBtnN").GetComponent<BoxCollider>())).enabled = true;
            ObjectList[(int)ObjectNameType.getBtn].transform.FindChild("getBtnN").FindChild("dark").gameObject.SetActive(false);
        }
        else
        {
            ((BoxCollider)(ObjectList[(int)ObjectNameType.getBtn].transform.FindChild("getBtnN").GetComponent<BoxCollider>())).enabled = false;
            ObjectList[(int)ObjectNameType.getBtn].transform.FindChild("getBtnN").FindChild("dark").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Replaces the list with one item per boss, adding the boss data, the base values for the
    /// boss's table and level, and the flee time in ticks.
    /// </summary>
    private void InitFuMoList(FuMoBossStruct[] fuMoBossStructs)
    {
        fuMoList.Clear();

        for (int i = 0; i < fuMoBossStructs.Length; i++)
        {
            FuMoListItem fuMoListItem = new FuMoListItem();
            fuMoListItem.fuMoBossStruct = fuMoBossStructs[i];

            fuMoListItem.fuMoBossData = DC.GetFuMoBossData(fuMoListItem.fuMoBossStruct.bossID);
            fuMoListItem.fuMoBaseValueData = DC.GetFuMoBaseValueData(fuMoListItem.fuMoBossData.basedataTable, fuMoListItem.fuMoBossStruct.bossLV);
            fuMoListItem.endTicks = DC.ConvertLongToDateTime(fuMoListItem.fuMoBossStruct.fleeTime).Ticks;

            fuMoList.Add(fuMoListItem);
        }
        // Set for both list replies, so the countdown loop runs in KillHelp mode too.
        isFuMoFriendListFinish = true;
    }

    /// <summary>
    /// Nothing is shown when no items were gathered; more than six are cut to the first six (9
    /// items lose indexes 6 to 8) before the six-slot box opens.
    /// </summary>
    private void ShowResult()
    {
        if (itemList.Count <= 0)
        {
            return;
        }
        if (itemList.Count > 6)
        {
            int aaa = (itemList.Count - 6);
            itemList.RemoveRange(6, aaa);
        }


        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUI_Global_SixFrameBox).ToString(), itemList.ToArray(), null, null, typeof(UI_FuMo_WakeUp).ToString());
        // Cleared so the next claim chain starts empty.
        itemList.Clear();
    }

    //---------------------------------------------------------------------------
    // Private Methods
    // ---------------------------------------------------------------------------

    protected override int GetEnumFromString(string inStr)
    {
        // Both list layouts, V_FuMo_KillList and V_FuMo_KillHelpList, map to killList, so one code
        // path serves either prefab; unknown names give None.
        switch (inStr)
        {
            case "backBtnText":
                {
                    return (int)ObjectNameType.backBtnText;
                }
            case "title":
                {
                    return (int)ObjectNameType.title;
                }
            case "titleShadow":
                {
                    return (int)ObjectNameType.titleShadow;
                }
            case "description":
                {
                    return (int)ObjectNameType.description;
                }
			case "resetBtn":
				{
					return (int)ObjectNameType.resetBtn;
				}
			case "getBtn":
				{
					return (int)ObjectNameType.getBtn;
				}
			case "V_FuMo_KillList":
				{
					return (int)ObjectNameType.killList;
				}
			case "V_FuMo_KillHelpList":
				{
					return (int)ObjectNameType.killList;
				}
			case "prePageBtn":
				{
					return (int)ObjectNameType.prePageBtn;
				}
			case "nextPageBtn":
				{
					return (int)ObjectNameType.nextPageBtn;
				}
			case "progressPage":
				{
					return (int)ObjectNameType.progressPage;
				}
			case "helperIcon":
				{
					return (int)ObjectNameType.helperIcon;
				}
        }
		return (int)ObjectNameType.None;
    }
}
