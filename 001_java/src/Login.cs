/*
 * Runs the login screens' server choice, web announcement, title transition and audio, and turns
 * text or XML tables into objects. MonoLogin_ServerChoice keeps the current page in
 * BeforeGameManager and copies it into nowPage. When the two differ, Update moves the list out,
 * and IsCompleteOut rebuilds it through SetObject. The slide's complete callback then flags every
 * MonoLogin_ServerInfo row to refresh on its next Update and moves the list back in.
 * MonoSoundManager is a persistent singleton that holds one looping BGM source and one SE source
 * fed by a queue. TeldatiaTextParser and Handler<T> create one object per row or element and set
 * its public fields by name through reflection.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows two panels: a paged list of ContentCount servers per page, and an all-servers panel of
/// range buttons grouped ServerCountOfGroup per group, where each button selects a page. The page
/// index lives in BeforeGameManager and is mirrored here in nowPage.
/// </summary>
public class MonoLogin_ServerChoice : MonoBaseDisplay{

    /// <summary>
    /// Each value indexes ObjectList, and MAX sets the array size. A new child object needs a value
    /// before MAX and a case in GetEnumFromString.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        title = 0,      //選服列表
        Shadow,
        V_Login_Content_ListBox,        //伺服器列表 length
        V_Login_AllSever,       //顯示全體伺服器列表
        title_server,
        shadow_server,
        L_Login_LastListContent,        //顯示最近登入伺服器
        MAX
    }
    /// <summary>
    /// Maps a child object's name to its ObjectList slot for FindGameObject, and returns None (-1)
    /// for any other name. The match is case-sensitive, so the scene name "Shadow_server" is what
    /// fills the shadow_server slot.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "title":
                return (int)eObjName.title;
            case "Shadow":
                return (int)eObjName.Shadow;
            case "V_Login_Content_ListBox":
                return (int)eObjName.V_Login_Content_ListBox;
            case "V_Login_AllSever"://顯示全體伺服器列表
                return (int)eObjName.V_Login_AllSever;
            case "title_server":
                return (int)eObjName.title_server;
            case "Shadow_server":
                return (int)eObjName.shadow_server;
            case "L_Login_LastListContent":
                return (int)eObjName.L_Login_LastListContent;
        }
        return (int)eObjName.None;
    }

    /// <summary>
    /// One slot per eObjName value below MAX, filled by FindGameObject in Start.
    /// </summary>
    GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Fetched only once in SetObject, so IsCompleteExtern is added to its complete listeners a
    /// single time even though SetObject runs on every page change.
    /// </summary>
    TeldatiaLayerSlideAndExtern nowSlide;
    TeldatiaLayerSlideAndExtern allServerSlide;
    AccountLoginResPacket serverList;
    int nowPage;//顯示伺服器每頁的頁數
    int allServernowPage;//顯示全體伺服器的每頁的頁數 
    /// <summary>
    /// Servers per page. MonoLogin_ServerInfo.SetObject and the range labels in SetExternObject use
    /// the literal 10, so they assume this value.
    /// </summary>
    int ContentCount = 10;
    int ServerCountOfGroup = 6;//全體服的分群群數
	/// <summary>
	/// FindGameObject must fill ObjectList before DefaultSet reads its slots.
	/// </summary>
	void Start () {

        FindGameObject(ref ObjectList, gameObject);
        DefaultSet();
    }

	/// <summary>
	/// Polls the manager's page every frame. PageUp, PageDown and SelectedServerRange change only
	/// the manager's value, and the difference is noticed here. Nothing happens until SetObject has
	/// loaded serverList.
	/// </summary>
	void Update () {

        if (serverList != null)
        {
            int temp = BeforeGameManager.instance.GetNowPage();
            if (temp != nowPage)
            {
                // nowPage is updated before the animation starts, so the next frame sees no
                // difference and does not start the out-sequence again. IsCompleteOut runs when
                // the list has moved out.
                nowPage = temp;
                ObjectList[(int)eObjName.V_Login_Content_ListBox].GetComponent<TeldatiaLayerSequence>().SequenceMovingOut(IsCompleteOut);
            }
        }
	}

    /// <summary>
    /// Login/Select/title
    /// </summary>
    private void DefaultSet()
    {
        //最近選擇的伺服器
        ChangeText("最近選擇的伺服器", ref ObjectList[(int)eObjName.title], false);

        //最近選擇的伺服器
        ChangeText("最近選擇的伺服器", ref ObjectList[(int)eObjName.Shadow], false);

        // The all-server title and its shadow object receive the same game text, just as the two
        // recent-server titles above do.
        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.ALL_SERVER), ref ObjectList[(int)eObjName.title_server], false);

        ChangeText(BeforeGameManager.instance.GetGameText(eNotSystemGameText.ALL_SERVER), ref ObjectList[(int)eObjName.shadow_server], false);
        // The last-login row is filled first, then SetObject loads the list and computes page
        // counts.
        SetLastLoginServer();
        SetObject();
    }


    /// <summary>
    /// 設定最近登入的伺服器
    /// </summary>
    private void SetLastLoginServer()
    {
        // The three children are found by name under the last-login row. If any one is missing,
        // the .gameObject access throws a NullReferenceException.
        GameObject ServerName = ObjectList[(int)eObjName.L_Login_LastListContent].transform.FindChild("nameText").gameObject;
		GameObject ServerStatus = ObjectList[(int)eObjName.L_Login_LastListContent].transform.FindChild("msgText").gameObject;
        GameObject ChioceTrigger = ObjectList[(int)eObjName.L_Login_LastListContent].transform.FindChild("Collider").gameObject;

        // A server_state of 0 or 2 makes the row clickable and coloured by server_info. Any other
        // state shows the maintenance label and adds no click handler.
        ServerList tempInfo = BeforeGameManager.instance.GetNowChoiceServer();

        if (tempInfo.server_state == 0 || tempInfo.server_state == 2)
        {
			// The status text is cleared first. With a server_info outside 1–5, no case matches,
			// so the status stays empty and the name text is left unchanged.
			ChangeText(string.Empty, ref ServerStatus, false);
            string NewContent = null;
            switch (tempInfo.server_info)
            {
                //新服
                case 1:
                    ChangeText("<color=#FFFFFF>新服</color>", ref ServerStatus, false);
					
                    NewContent = "<color=#FFFFFF>" + tempInfo.server_name + "</color>";
                    ChangeText(NewContent, ref ServerName, false);
                    break;
                //爆滿
                case 2:
                    ChangeText("<color=#FF0000>爆滿</color>", ref ServerStatus, false);
					

                    NewContent = "<color=#FF0000>" + tempInfo.server_name + "</color>";
                    ChangeText(NewContent, ref ServerName, false);
                    break;
                //推薦
                case 3:
                    ChangeText("<color=#87FF00>推薦</color>", ref ServerStatus, false);
					

                    NewContent = "<color=#87FF00>" + tempInfo.server_name + "</color>";
                    ChangeText(NewContent, ref ServerName, false);
                    break;
                //人氣
                case 4:
                    ChangeText("<color=#FF6666>人氣</color>", ref ServerStatus, false);
					

                    NewContent = "<color=#FF6666>" + tempInfo.server_name + "</color>";
                    ChangeText(NewContent, ref ServerName, false);
                    break;
                //火熱
                case 5:
                    ChangeText("<color=#FF7800>火熱</color>", ref ServerStatus, false);
					

                    NewContent = "<color=#FF7800>" + tempInfo.server_name + "</color>";
                    ChangeText(NewContent, ref ServerName, false);
                    break;

            }

            // Clicking this row only raises ChoiceServer. It does not change the chosen server id
            // or PlayerPrefs, unlike the rows in MonoLogin_ServerInfo.
            AddBtnHandler(ref ChioceTrigger, () =>
                {
                    BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.ChoiceServer);                    
                });
        }
        else
        {
            //維護
            ChangeText("<color=#FFB900>維護</color>", ref ServerStatus, false);

            string Status = "<color=#FFB900>" + tempInfo.server_name + "</color>";
            ChangeText(Status, ref ServerName, false);
        }
    }

    private void SetLastLoginServerStatus(int infoType, string serverName)
    {
    }

    /// <summary>
    /// 設定物件
    /// </summary>
    private void SetObject()
    {
       
        // Re-read on every call, because SetObject runs again after each page change through
        // IsCompleteOut and IsAllServerCompleteOut.
        serverList = BeforeGameManager.instance.GetServerList();
        // SetObject runs again on every page change, so the listener is only added on the first run.
        if (nowSlide == null)
        {
            nowSlide = ObjectList[(int)eObjName.V_Login_Content_ListBox].GetComponent<TeldatiaLayerSlideAndExtern>();
            nowSlide.AddCompleteListener(IsCompleteExtern);
        }

        allServerSlide = ObjectList[(int)eObjName.V_Login_AllSever].GetComponent<TeldatiaLayerSlideAndExtern>();

        // CheckPageSetting clamps nowPage and sets the counts of both panels.
        // CheckAllServerListPageSetting then clamps allServernowPage and calls
        // SetAllServerListCount a second time.
        CheckPageSetting();
        CheckAllServerListPageSetting();//檢查該服的總群數來設定外插個數  
    }
	
	/// <summary>
    /// 換下一頁的按鈕
	/// </summary>
    public void PageDown() {

        // Only stores page + 1, with no bound here. On the last page of a 25-server list the value
        // becomes 3. Update moves the list out, and CheckPageSetting then clamps nowPage back to 2
        // and writes that back to the manager.
        int Page = BeforeGameManager.instance.GetNowPage()+1;

        BeforeGameManager.instance.SetNowPage(Page);
    }
	
	/// <summary>
    /// 換上一頁的按鈕
	/// </summary>
    public void PageUp() {

        // Stores the previous page index; Update reacts to the change on the next frame.
        int Page = BeforeGameManager.instance.GetNowPage() - 1;

        BeforeGameManager.instance.SetNowPage(Page);
    }

    /// <summary>
    /// 設定每頁顯示的數量
    /// </summary>
    public void SetListCount()
    {
        if (nowSlide != null && serverList != null)
        {
            // Only the last page can be partial. With 25 servers and nowPage 2, 3 * 10 = 30 > 25,
            // so the count is 25 - 20 = 5. On page 1, 20 is not greater than 25, so the count is
            // 10.
            if ((nowPage +1) * ContentCount > serverList.serverlist.Length)
            {
                nowSlide.exampleExternObjectCount = serverList.serverlist.Length - ContentCount * nowPage ;
            }
            else
            {
                nowSlide.exampleExternObjectCount = ContentCount;
            }

            // Lays out the extern rows for the count just set.
            nowSlide.SetExternObjectPosition();
        }
    }

    /// <summary>
    /// 顯示全體伺服器的每頁顯示的數量
    /// </summary>
    public void SetAllServerListCount()
    {
        if (allServerSlide != null && serverList != null)
        {
            Debug.Log("allServernowPage：" + allServernowPage);
            // The count is the number of groups, each covering ServerCountOfGroup ranges of
            // ContentCount servers.
            allServerSlide.exampleExternObjectCount = Mathf.CeilToInt((float)serverList.serverlist.Length / (ContentCount * ServerCountOfGroup));
            allServerSlide.SetExternObjectPosition();

            //一頁總群數
            for (int i = 0; i < allServerSlide.exampleExternObjectCount; i++)
            {
                GameObject temp = allServerSlide.externObjects[i];
                // Each group instance holds its own inner slide named "V_Login_SeverSelect_2",
                // which lays out that group's range buttons.
                TeldatiaLayerSlideAndExtern tempSlideExtern = temp.transform.FindChild("V_Login_SeverSelect_2").GetComponent<TeldatiaLayerSlideAndExtern>();
                int ListOfGroup = 0;

                //一頁中，某群的總伺服器組數
                if (serverList.serverlist.Length - ServerCountOfGroup * (i + 1) >= 0)
                {
                    ListOfGroup = ServerCountOfGroup;
                }
                else
                {
                    ListOfGroup = serverList.serverlist.Length % ServerCountOfGroup;
                }

                tempSlideExtern.exampleExternObjectCount = ListOfGroup;
                tempSlideExtern.SetExternObjectPosition();

                //一群中的某組Server
                for (int j = 0; j < ListOfGroup; j++)
                {
                    // Buttons are numbered across groups as ServerCountOfGroup * i + j, so group
                    // 1, slot 2 is button 8. That number is the page the button selects.
                    SetExternObject(tempSlideExtern.externObjects[j].transform, ServerCountOfGroup * i + j);
                }
            }
        }
    }

    /// <summary>
    /// 設定顯示物件
    /// </summary>
    /// <param name="V_Login_SeverSelected"></param>
    /// <param name="number"></param>
    private void SetExternObject(Transform V_Login_SeverSelected,  int number)
    {
        Transform Trigger = V_Login_SeverSelected.FindChild("L_Login_Collider");//設定物件
        GameObject TriggerObject = Trigger.gameObject;
        GameObject ContentText = Trigger.FindChild("nameText").gameObject;
        GameObject black = Trigger.FindChild("black").gameObject;

        // The "black" overlay marks the button whose range is the page now shown.
        if (number == nowPage)
        {
            black.SetActive(true);
        }
        else
        {
            black.SetActive(false);
        }

        //設定觸發器
        if (TriggerObject.GetComponent<EventHandlerBtnLogic>() == null)
        {
            EventHandlerBtnLogic TriggerScript = TriggerObject.AddComponent<EventHandlerBtnLogic>();
            TriggerScript.EnterValue = number;
            TriggerScript.OnClickHandler = SelectedServerRange;
        }

        string ServerRange = null;       

        // Length / ContentCount is integer division, so it counts the full ranges. With 25
        // servers, buttons 0 and 1 read "伺服器001-010" and "伺服器011-020". Button 2 equals 2 and 25 %
        // 10 = 5, so it reads "伺服器021-025". Button 3 and above fall to the last branch.
        if (Mathf.Ceil(serverList.serverlist.Length / ContentCount) > number)
        {
            ServerRange = string.Format("伺服器{0:000}-{1:000}", (1 + number * 10), (1 + number) * 10);
            ChangeText(ServerRange, ref ContentText, false);
        }
        else if ((Mathf.Ceil(serverList.serverlist.Length / ContentCount) == number) && (serverList.serverlist.Length % ContentCount != 0))
        {
            TeldatiaDebug.Log("頁數：" + Mathf.Ceil(serverList.serverlist.Length / ContentCount) + "Number：" + number);
            ServerRange = string.Format("伺服器{0:000}-{1:000}", (1 + number * 10), serverList.serverlist.Length);
            ChangeText(ServerRange, ref ContentText, false);
        }
        else
        {
            // A button past the end of the list keeps its handler component but loses its click
            // callback.
            TriggerObject.GetComponent<EventHandlerBtnLogic>().OnClickHandler = null;
        }
    }
	/// <summary>
	/// Callback for the range buttons: the button's EnterValue becomes the current page, and Update
	/// picks it up.
	/// </summary>
	private void SelectedServerRange(int Value){

        BeforeGameManager.instance.SetNowPage(Value);
    }

    /// <summary>
    /// 檢查頁面的總數並新增、減少頁面數量
    /// </summary>
    public void CheckPageSetting()
    {
        // Example: 25 servers gives CeilToInt(2.5) = 3 pages, indexes 0–2. Without a list the
        // count is 0.
        int PageAmount = 0;
        if (serverList != null)
        {
            PageAmount = Mathf.CeilToInt((float)serverList.serverlist.Length / ContentCount);
        }
        else
        {
            PageAmount = Mathf.CeilToInt(0 / ContentCount);
        }

        // nowPage is kept at or below the last valid index, PageAmount - 1.
        if (nowPage >= PageAmount)
        {
            // Max keeps the page at 0 when PageAmount is 0. The clamped page is written back to
            // the manager so Update sees no difference and does not animate again.
            nowPage = Mathf.Max(PageAmount - 1, 0);
            BeforeGameManager.instance.SetNowPage(nowPage);
        }
        else if (nowPage < 0)
        {
            nowPage = 0;
        }

        // Both panels' counts are recomputed after the clamp.
        SetListCount();
        SetAllServerListCount();
    }

    /// <summary>
    /// 檢查段數是否正確
    /// </summary>
    public void CheckAllServerListPageSetting()
    {
        int PageAmount = 0;
        if (serverList != null)
        {
            // Group count, using the same formula as in SetAllServerListCount.
            PageAmount = Mathf.CeilToInt((float)serverList.serverlist.Length / (ContentCount * ServerCountOfGroup));
        }
        else
        {
            PageAmount = Mathf.CeilToInt(0 / ContentCount);
        }

        if (allServernowPage > PageAmount)
        {
            allServernowPage = PageAmount;
            BeforeGameManager.instance.SetNowAllServerPage(allServernowPage);

        }
        else if (allServernowPage < 0)
        {
            allServernowPage = 0;
        }

        SetAllServerListCount();
    }

    /// <summary>
    /// 外插完成
    /// </summary>
    public void IsCompleteIn()
    {
        // Runs when the list's in-sequence finishes. It turns touch input on through the GUI
        // manager and realigns the rows of the current page.
        TeldatiaGUIManager.Instance.SetTouchStatus(true);        
        nowSlide.CheckAllChildPosition();                
    }

    /// <summary>
    /// 進入全體服完成
    /// </summary>
    public void IsAllServerCompleteIn()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
        allServerSlide.CheckAllChildPosition();
    }

    /// <summary>
    /// 收束完成
    /// </summary>
    public void IsCompleteOut()//內插完成
    {
        // The manager is told about the page change before SetObject recomputes counts and layout
        // for the new page.
        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.ServerListChangePage);
        SetObject();
    }

    /// <summary>
    /// 收束出全體服完成
    /// </summary>
    public void IsAllServerCompleteOut()
    {
        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.AllServerListChangePage);
        SetObject();
    }

    /// <summary>
    /// 外插物件，並只觸發一次設定
    /// </summary>
    /// <param name="s"></param>
	public void IsCompleteExtern(bool s)
    {
        
        int count = 0;
        // Called with the slide's completion flag. Only when it is true does each row carrying
        // MonoLogin_ServerInfo get flagged to refresh on its own next Update, after which the list
        // moves in and ends in IsCompleteIn.
        if (s)
        {
            foreach (GameObject a in nowSlide.externObjects)
            {
                   if (a != null && a.GetComponent<MonoLogin_ServerInfo>() != null)
                    {
                        a.GetComponent<MonoLogin_ServerInfo>().CallSetObject();
                    }
                
            }

            if (nowSlide != null) {
                ObjectList[(int)eObjName.V_Login_Content_ListBox].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(IsCompleteIn);
            }
        }

        
    }

    /// <summary>
    /// 外插全體服列表完成，並只觸發一次
    /// </summary>
    /// <param name="s"></param>
    public void IsAllServerListCompleteExtern(bool s)
    {
        // Same pattern for the all-servers panel: each group with MonoLogin_ServerAllListInfo is
        // flagged to refresh.
        if (s)
        {
            foreach (GameObject a in allServerSlide.externObjects)
            {
                if (a != null)
                {
                    if (a.GetComponent<MonoLogin_ServerAllListInfo>() != null)
                    {
                        a.GetComponent<MonoLogin_ServerAllListInfo>().CallSetObject();
                    }

                    EventHandlerBtnLogic TriggerScript = a.AddComponent<EventHandlerBtnLogic>();
                }
            }

            if (allServerSlide != null)
            {
                // The in-sequence runs on the first group's inner slide, so at least one group
                // instance must exist. It ends in IsAllServerCompleteIn.
                TeldatiaLayerSlideAndExtern temp = allServerSlide.externObjects[0].transform.FindChild("V_Login_SeverSelect_2").GetComponent<TeldatiaLayerSlideAndExtern>();
                temp.GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(IsAllServerCompleteIn);
            }
        }
    }

}
/// <summary>
/// One row of the current page. Its slot number from TeldatiaExtenGameItemBase plus the page offset
/// picks which server it shows.
/// </summary>
public class MonoLogin_ServerInfo : MonoBaseDisplay{

	public enum eObjName
    {
        None = -1,
		nameText = 0, //載入的EXTEN----伺服器名稱
		msgText, //載入的EXTEN----伺服器狀態
		Collider, //載入的button的Collider(要把box的size的Z設為3)
		MAX
	}
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "nameText":
                return (int)eObjName.nameText;
            case "msgText":
                return (int)eObjName.msgText;
            // The scene object named "L_Login_Collider" fills the Collider slot.
            case "L_Login_Collider":
                return (int)eObjName.Collider;
        }
        return (int)eObjName.None;
    }
	
	GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];



	// Use this for initialization
	void Start () {
	
		FindGameObject(ref ObjectList, gameObject);
	}
    /// <summary>
    /// Set by CallSetObject and consumed in Update.
    /// </summary>
    private bool refreshStatus = false;
	
	// Update is called once per frame
	void Update () {
        // Waits until FindGameObject has filled nameText (slot 0), so a refresh requested before
        // Start has run is kept and applied later rather than lost.
        if (refreshStatus && ObjectList[0] != null)
        {
            refreshStatus = false;
            SetObject();
        }
	}

    /// <summary>
    /// Only raises the flag, so several calls in one frame lead to a single SetObject.
    /// </summary>
    public void CallSetObject()
    {
        refreshStatus = true;
    }

    /// <summary>
    /// 設定物件
    /// </summary>
    private void SetObject()
    {
        TeldatiaExtenGameItemBase tempScript = null;
        tempScript = gameObject.GetComponent<TeldatiaExtenGameItemBase>();

        if (tempScript != null)
        {
            AccountLoginResPacket serverlist = BeforeGameManager.instance.GetServerList();

            // Example: page 2, row 3 gives index 23. Rows whose index is past the end of the list
            // are left as they are.
            int index = BeforeGameManager.instance.GetNowPage() * 10 + tempScript.num;
            if (index < serverlist.serverlist.Length)
            {
                ServerList tempInfo = serverlist.serverlist[index];
                // Same rule as the last-login row: states 0 and 2 are selectable, and any other
                // state gets the maintenance label.
                if (tempInfo.server_state == 0 || tempInfo.server_state == 2)
                {
					ChangeText(string.Empty, ref ObjectList[(int)eObjName.msgText], false);
                    SetServerStatus(tempInfo.server_info, tempInfo.server_name);

                    // A click stores the chosen id in the manager, raises ChoiceServer, and saves
                    // the id in PlayerPrefs under "LastLoginServerNum" so it persists across
                    // sessions.
                    AddBtnHandler(ref ObjectList[(int)eObjName.Collider], () =>
                        {
                            BeforeGameManager.instance.SetNowChoiceServerNum(tempInfo.server_id);
                            BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.ChoiceServer);
                            PlayerPrefs.SetInt("LastLoginServerNum", tempInfo.server_id);                  
                        });
                }
                else
                {
                    //維護
                    ChangeText("<color=#FFB900>維護</color>", ref ObjectList[(int)eObjName.msgText], false);
					

                    string Status = "<color=#FFB900>" + tempInfo.server_name + "</color>";
                    ChangeText(Status, ref ObjectList[(int)eObjName.nameText], false);
                }
            }
        }
    }

    /// <summary>
    /// server_info 1–5 picks one label and one colour for both the status and the name. Any other
    /// value changes neither text.
    /// </summary>
    private void SetServerStatus(int infoType, string serverName)
    {
        string NamePic = null;
        switch (infoType)
        {
            //新服
            case 1:
                ChangeText("<color=#FFFFFF>新服</color>", ref ObjectList[(int)eObjName.msgText], false);

                NamePic = "<color=#FFFFFF>" + serverName + "</color>";
                ChangeText(NamePic, ref ObjectList[(int)eObjName.nameText], false);
                break;
            //爆滿
            case 2:
                ChangeText("<color=#FF0000>爆滿</color>", ref ObjectList[(int)eObjName.msgText], false);

                NamePic = "<color=#FF0000>" + serverName + "</color>";
                ChangeText(NamePic, ref ObjectList[(int)eObjName.nameText], false);
                break;
            //推薦
            case 3:
                ChangeText("<color=#87FF00>推薦</color>", ref ObjectList[(int)eObjName.msgText], false);

                NamePic = "<color=#87FF00>" + serverName + "</color>";
                ChangeText(NamePic, ref ObjectList[(int)eObjName.nameText], false);
                break;
            //人氣
            case 4:
                ChangeText("<color=#FF6666>人氣</color>", ref ObjectList[(int)eObjName.msgText], false);

                NamePic = "<color=#FF6666>" + serverName + "</color>";
                ChangeText(NamePic, ref ObjectList[(int)eObjName.nameText], false);
                break;
            //火熱
            case 5:
                ChangeText("<color=#FF7800>火熱</color>", ref ObjectList[(int)eObjName.msgText], false);

                NamePic = "<color=#FF7800>" + serverName + "</color>";
                ChangeText(NamePic, ref ObjectList[(int)eObjName.nameText], false);
                break;
        }
    }

}
/// <summary>
/// Opens an in-game web view for as long as this object exists. Escape is turned off in Start and
/// back on in OnDestroy, which also closes the browser.
/// </summary>
public class MonoOpenWebAnnouncement : MonoBaseDisplay{

    public enum eObjName
    {
        None = -1,
        MAX
    }
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {

        }
        return (int)eObjName.None;
    }
	// Use this for initialization
	void Start () {

        BeforeGameManager.instance.SetCanUseEscape(false);
		
        TeldatiaBasePlane tempControl = gameObject.GetComponent<TeldatiaBasePlane>();


        string URL = string.Empty;

        string Announce = BeforeGameManager.instance.GetAnnouceURL();
        TeldatiaDebug.Log("VersionAnnouceURL=" + Announce);
        // A null URL from the manager falls back to the ANNOUNCEMENT_URL game text.
        if (Announce == null)
        {
            URL = BeforeGameManager.instance.GetGameText(eNotSystemGameText.ANNOUNCEMENT_URL);
        }
        else
        {
            URL = Announce;
        }

        // The browser size is the plane's mesh size times the object's local scale; a mesh width
        // of 4 at scale x 0.5 gives 2. Without a TeldatiaBasePlane only an error is logged, but
        // OnDestroy still calls CloseBrowser.
        if(tempControl != null)
            WebBrowser.Instance.OpenBrowser(gameObject, URL, new Vector2(tempControl.meshWidth* gameObject.transform.localScale.x, tempControl.meshHeight* gameObject.transform.localScale.y),null);
        else
            TeldatiaDebug.LogError("WebView is Null");
    }
	
	void OnDestroy() 
    {

        BeforeGameManager.instance.SetCanUseEscape(true);
        WebBrowser.Instance.CloseBrowser();
    }
}
/// <summary>
/// An effect that, when applied, waits delayTime and then asks BeforeGameManager to play assetID as
/// BGM or as a sound effect.
/// </summary>
public class MonoPlayAudio : TeldatiaEffectBase
{
    AudioClip chip;

    public BooAudioType chipType = BooAudioType.SE;

    public string assetID = string.Empty;

    public override void EffectApplication()
    {
        // Does nothing when the component is disabled, already running, or has an empty assetID.
        // The coroutine is started by its name string, so renaming PlayAudio requires changing
        // this string.
        if (enabled && !isRunning)
        {
            if (assetID != string.Empty) StartCoroutine("PlayAudio");
        }
    }

    public override void EffectAwake()
    {
        // The base setup runs only in play mode.
        if (Application.isPlaying) base.EffectAwake();
    }

    IEnumerator PlayAudio()
    {
        // Set before the delay, so an EffectApplication call during the wait does not start a
        // second coroutine.
        isRunning = true;

        if (delayTime > 0)
        {
            yield return new WaitForSeconds(delayTime);
        }

        if (assetID != string.Empty)
        {
            if (chipType == BooAudioType.BGM)
            {
                BeforeGameManager.instance.PlayBGM(assetID, false);
            }
            else
            {
                BeforeGameManager.instance.PlaySE(assetID);
            }
        }
    }

    public override void CycleEffect()
    {
    }
}
/// <summary>
/// Singleton on its own GameObject that survives scene loads. One AudioSource loops BGM, the other
/// plays queued sound effects.
/// </summary>
public class MonoSoundManager : MonoBehaviour {
    #region MonoDevelop Regeion
    
    private AudioSource BGMSource;
    private AudioSource SESource;
    private AudioClip NowBGMClip;
    private Queue<AudioClip> SEQueue = new Queue<AudioClip>();
    #endregion
    #region Singleton Class Define
    private static MonoSoundManager Instance = null;
    /// <summary>
    /// AddComponent runs Awake at once, and Awake assigns Instance, so the new component is the
    /// singleton. Later calls return Instance.
    /// </summary>
    public static MonoSoundManager CreateInstance() {
        if (Instance == null) {
            GameObject tmpGO = new GameObject(typeof(MonoSoundManager).Name);
            MonoSoundManager tempMSM = tmpGO.AddComponent<MonoSoundManager>();
            return tempMSM;
        }
        return Instance;
    }

    public static MonoSoundManager getInstance() {
        return CreateInstance();
    }
    #endregion
    #region MonoDevelop Function
    
    //---------1.1 Awake--------
    void Awake(){
        // A second copy destroys its own GameObject, so the first manager stays the only one.
        if (Instance != null) {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this);
        Instance = this;
        BGMSource = gameObject.audio;
        NowBGMClip = null;

        // Two sources are added: the first becomes the looping BGM source and the second the SE
        // source.
        BGMSource = (AudioSource) gameObject.AddComponent<AudioSource>();
        BGMSource.loop = true;

        SESource = (AudioSource)gameObject.AddComponent<AudioSource>();
    }

    //---------1.2 Start--------
    void Start() {
        // Mute states are read through the manager, with false as the default, once the manager
        // exists.
        SetBGMMute(BeforeGameManager.instance.GetBool("PRES_AUDIO_MUTE", false, true));
        SetSEMute(BeforeGameManager.instance.GetBool("PRES_SE_MUTE", false, true));

    }

    //---------1.5 Update--------
    void Update() {

        // At most one clip is dequeued per frame, so clips queued in the same frame start on
        // consecutive frames, and null entries are dropped. PlayOneShot lets effects overlap on
        // the one source.
        if (SEQueue.Count != 0)
        {
            AudioClip tempClip = SEQueue.Dequeue();
            if (tempClip != null)
            {
                SESource.PlayOneShot(tempClip);
            }
        }
    }
    
    #endregion
    #region Public Function

    public void PlayBGM(AudioClip iClip, bool iPlayOneShot = false) {
        // Asking for the clip that is already playing does not restart it. iPlayOneShot true turns
        // looping off for this clip.
        if (iClip == NowBGMClip && BGMSource.isPlaying)
            return;

        NowBGMClip = iClip;
        BGMSource.loop = !iPlayOneShot;
        BGMSource.clip = iClip;
        PlayBGM();
    }

    public void PlayBGM()
    {
        BGMSource.Play();
    }

    
    public void PauseBGM()
    {
        BGMSource.Pause();
    }

    public bool isBGMMute() {
        return BGMSource.mute;
    }

    public void StopBGM() {
        if (!BGMSource.isPlaying)
            return;

        BGMSource.Stop();
    }

    public void SwitchBGMMute() {
        BGMSource.mute  = !BGMSource.mute;
    }

    public AudioClip getBGMClip() {
        return NowBGMClip;
    }

    public void PlaySE(AudioClip iClip) {
        SEQueue.Enqueue(iClip);
    }

    public void StopSE() {
        SESource.Stop();
    }

    public bool isSEMute() {
        return SESource.mute;
    }

    public void SetBGMMute(bool bMute) {
        BGMSource.mute = bMute;
    }

    public void SetSEMute(bool bMute) {
        SESource.mute = bMute;
    }

    public void SwitchSEMute()
    {
        SESource.mute = !SESource.mute;
    }

    public void SetVolume(float iVolume) {
        // Clamps to 0–1, so 1.4 becomes 1 and -0.2 becomes 0. Both sources share the one volume.
        iVolume = Mathf.Max(Mathf.Min(iVolume, 1), 0);
        BGMSource.volume = iVolume;
        SESource.volume = iVolume;
    }

    public void SetPitch(float pitch) {
        // Pitch is not clamped and is applied to both sources.
        BGMSource.pitch = pitch;
        SESource.pitch = pitch;
    }
    #endregion

    public void RemoveMonoSoundManager() {
        // After this, Unity's overloaded == reports the destroyed Instance as null, so
        // CreateInstance builds a new manager.
        DestroyImmediate(gameObject);
    }
}
/// <summary>
/// 登入後等待顯示Loading的物件 Login/Account/WaitToTitle
/// </summary>
public class MonoWaitToTitle : MonoBaseDisplay
{
    /// <summary>
    /// The names are used through ToString as clip names, so they must match clips on the object's
    /// Animation component.
    /// </summary>
    public enum boolAnima
    {
        title_camera_anime_01,
        title_camera_anime_02
    }

    const string se_ui_login02 = "se_ui_login02";

    //開始遊戲
	public void GameStart() {

		// Clears the SDK login flag before the StartGame handler runs.
		LoginModule.BISDK_isLogining = false;

		BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.StartGame);
	}

    /// <summary>
    /// Handler for PlayGoingInToBook, added in Start. It activates the object if needed, plays the
    /// login sound, closes all 2D UI, plays the second camera clip and turns Escape back on.
    /// </summary>
    public void PlayGoingToBook()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        BeforeGameManager.instance.PlaySE(se_ui_login02);
        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.CloseAll2DUI);

        // The object must carry an Animation component, or the Play call throws.
        Animation ani = gameObject.GetComponent<Animation>();
        ani.Play(boolAnima.title_camera_anime_02.ToString());

        BeforeGameManager.instance.SetCanUseEscape(true);

    }


	//開啟Application
    public void CallStartModuleForGUIAndLOGIC() {

        BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.StartModuleForGUIAndLOGIC);
    }
	// Use this for initialization
	void Start () {
        BeforeGameManager.instance.AddGameHandler(eBerforeGameHandleType.PlayGoingInToBook, PlayGoingToBook);
	}

    void OnDestroy()
    {
        // Removed by handler type, pairing with the AddGameHandler in Start.
        BeforeGameManager.instance.RemoveGameHandler(eBerforeGameHandleType.PlayGoingInToBook);
    }
}
/// <summary>
/// Reads ';'-separated rows of '|'-separated values. The first row lists public field names, and
/// each later row becomes one object.
/// </summary>
public class TeldatiaTextParser {
	public static T[] Parse<T>(string text) where T: class, new(){
		return Parse(typeof(T), text).Select(x => (T)x).ToArray();
	}
	public static object[] Parse (Type iType, string text) {
		// Example: "id|name;1|a;2|b;" splits into "id|name", "1|a", "2|b" and "". Rows 1 and 2
		// become objects, and the segment after the last ';' is skipped, so the text is expected
		// to end with ';'.
		string[] lines = text.Split(';');
		FieldInfo[] mf = GetFields(iType, lines[0].Split('|'));

		ArrayList r = new ArrayList();
		for (int i = 1; i < lines.Length - 1; i++) {
			string[] splits = lines[i].Split('|');
			object item = Activator.CreateInstance(iType);
			// Column j sets the field named in header column j. A "NULL" cell is skipped and
			// leaves the field at its default.
			for (int j = 0; j < splits.Length; j++) {
				string value = splits[j].Trim();
				if (value.Equals("NULL")) continue;
				FieldInfo f = mf[j];
				f.SetValue(item, ChangeType(value, f));
			}
			r.Add(item);
		}
		return r.ToArray();
	}
	static FieldInfo[] GetFields(Type iType, string[] tokens) {
		var r = new List<FieldInfo>();
		foreach (var name in tokens) {
			// Looks up public instance fields by exact name.
			var field = iType.GetField(name);
			r.Add(field);
		}
		return r.ToArray();
	}
	private static object ChangeType(string value, FieldInfo fieldInfo) {
		object result = null;
		// Array fields take comma-separated values; "1,2,3" for an int[] field gives {1, 2, 3}.
		if (fieldInfo.FieldType.IsArray) {
			string[] values = value.Split(',');
			Type type = fieldInfo.FieldType.GetElementType();
			Array array = Array.CreateInstance(type, values.Length);
			for (int i=0 ; i < values.Length ; i++) {
				array.SetValue(Convert.ChangeType(values[i], type), i);
			}
			result = array;
		}
		else
		{
			try
			{
				// Enum fields are parsed with Enum.Parse and others with Convert.ChangeType. A
				// failure logs the value and field name and returns null.
				result = fieldInfo.FieldType.BaseType == typeof(System.Enum) ? System.Enum.Parse(fieldInfo.FieldType, value) : Convert.ChangeType(value, fieldInfo.FieldType);
			}
			catch (System.Exception ex)
			{
                Debug.LogError(string.Format("The value '{0}', {1}", value, fieldInfo.Name));
            }
		}
		return result;
	}
}
/// <summary>
/// Reads XML with Mono's SmallXmlParser and returns the T objects collected by Handler&lt;T&gt;.
/// </summary>
class TeldatiaXmlParser {
    public static T[] Parse<T>(string text) where T : class, new()
    {
        System.IO.TextReader r = new System.IO.StringReader(text);
        Handler<T> h = new Handler<T>();
        Mono.Xml.SmallXmlParser p = new Mono.Xml.SmallXmlParser();
        p.Parse(r, h);
        return h.result.ToArray();
    }
}
/// <summary>
/// Tracks the open elements as a "/a/b/c" path. An element whose path ends with T's name starts a
/// new T, and text inside its direct child elements sets the public field with the same name.
/// </summary>
class Handler<T> : Mono.Xml.SmallXmlParser.IContentHandler where T: class, new() {
    public List<T> result;

    private Dictionary<string, FieldInfo> dict;
    private string path, clsName;
    private T current;

    #region SmallXmlParser IContentHandler Members

    public void OnStartParsing(Mono.Xml.SmallXmlParser parser) {
        clsName = typeof(T).Name;
        path = String.Empty;
        result = new List<T>();
        dict = new Dictionary<string, FieldInfo>();
        // Keys take the form "ClassName/fieldName", which is how OnChars looks them up.
        foreach (var f in typeof(T).GetFields()) {
            string key = String.Format("{0}/{1}", clsName, f.Name);
            dict.Add(key, f);
        }
    }

    public void OnEndParsing(Mono.Xml.SmallXmlParser parser) {
        clsName = null;
        path = null;
        dict.Clear();
        dict = null;
        current = null;
    }

    public void OnStartElement(string name, Mono.Xml.SmallXmlParser.IAttrList attrs) {
        // Pushes the element onto the path; for example, "/root" becomes "/root/Item".
        path += String.Format("/{0}", name);
        if (path.EndsWith(clsName))
        {
            current = new T();
        }
    }

    public void OnEndElement(string name) {
        // The object is added to result when its own element closes.
        if (current != null && path.EndsWith(clsName))
        {
            result.Add(current);
            current = null;
        }
        // Pops the last element: ending "Item" turns "/root/Item" back into "/root".
        path = path.Substring(0, path.LastIndexOf(String.Format("/{0}", name)));
    }

    public void OnChars(string s) {
        if (s.Equals("NULL")) return;
        // For a path of "/root/Item/name" the key becomes "Item/name". Text in deeper elements
        // gives keys such as "Item/a/b", which are not in dict and are ignored.
        int i = path.LastIndexOf(clsName + "/");
        if (i > -1) {
            string key = path.Substring(i);
            if (dict.ContainsKey(key)) {
                FieldInfo f = dict[key];
                f.SetValue(current, ChangeType(s, f));
            }
        }
    }

    public void OnIgnorableWhitespace(string s) {
    }

    public void OnProcessingInstruction(string name, string text) {
    }

    public static object ChangeType(string value, FieldInfo fieldInfo)
    {
        object result = null;
        try
        {
            // Unlike TeldatiaTextParser.ChangeType, there is no array case here, so array fields
            // go through Convert.ChangeType.
            result = fieldInfo.FieldType.BaseType == typeof(System.Enum) ? System.Enum.Parse(fieldInfo.FieldType, value) : Convert.ChangeType(value, fieldInfo.FieldType);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(string.Format("The value '{0}', {1}", value, fieldInfo.Name));
        }
        return result;
    }
    #endregion
}
public class AchievementData
{

	//成就id
	public int achievementID;

	//下一個成就
	public AchievementData next;

	//是否為每日計算
	public bool isEveryDay;

	//優先順序(數字小越優先)
	public int serial;

	//行動對應文字(跳轉頁面)
	public AchievementUIWordData action;

	//成就條件
	public int achievementDataCondition;

	//道具
	public ItemData rewardItem;

	//獎勵數量
	public int rewardCount;

	//上一個成就
	public AchievementData pre;

	//成就類型
	public int type;

	//是否跳轉到banner
	public int isJumpBanner;
}
/// <summary>
/// 档案描述
/// </summary>
public class AchievementUIWordData
{

	//流水號
	public int actionID;

	//標題內容
	public string titleContent;

	//内容
	public string wordContent;
}
/// <summary>
/// 激活靈魂卡資料
/// </summary>
public class ActivateSoulCardData
{

	//卡牌品質
	public sbyte cardQuality;

	//材料
	public ItemData costItemID;

	//消耗數量
	public short cost;

	//消耗數量1
	public short costLock1;

	//消耗數量2
	public short costLock2;

	//消耗E幣
	public short eCoinCost;

	//消耗E幣1
	public short eCoinCost1;

	//消耗E幣2
	public short eCoinCost2;
}
/// <summary>
/// Links an asset id to its bundle and asset name. A TeldatiaTextParser header of
/// "AssetID|BundleName|AssetName" would match these field names.
/// </summary>
public class AssetRow
{
	public string AssetID;
	public string BundleName;
	public string AssetName;
}
/// <summary>
/// 章節總綱控制
/// </summary>
public class ChapterData
{

	//章节ID
	public int chapterID;

	//劇情
	public StoryData storyID;

	//章節名稱
	public string name;

	//順序
	public int orderID;

	//提示
	public string tip;

	//狀态
	public sbyte chapterState;

	//戰鬥旅伴
	public PartnerData partnerID;

	//开放时间
	public String activeTime;

	//結束時間
	public String endTime;

	//對應asset_bundle
	public string assetIcon;
}
/// <summary>
/// 劇情對話
/// </summary>
public class Chat
{

	//對話編號
	public int chat_id;

	//節點
	public int node_id;
	//角色名称（左）
	public string left_npc_name;
	//角色对应图档（左）
	public string left_npc_icon;
	//表情
	public string left_npc_brow;
	//角色名称（右）
	public string right_npc_name;
	//角色对应图档（右）
	public string right_npc_icon;
	//表情
	public string right_npc_brow;
	//npc名称
	public string chat_npc;
	//内容
	public string chat_content;
	//震动
	public float vibration;
	//音效
	public string se;
	//音乐
	public string bgm;
	//背景
	public string background;
}
/// <summary>
/// The attribute can be applied only to fields and carries one path string.
/// </summary>
[AttributeUsageAttribute(AttributeTargets.Field)]
public class NodePathAttribute:Attribute
{
	public NodePathAttribute(string path)
	{
		this.Path = path;
	}
	public string Path{ get; set; }
}
