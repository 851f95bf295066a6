/*
 * Runs the friend list screen, which shows one of several list types from the shared
 * "BE_Friend_List" array in pages of four entries. DoGetMethod polls SafeManager: a new list type
 * resets to page 0 and rebuilds through ObjectSetting, a new page number slides the list out, and
 * the BE_FriendListChange flag forces a rebuild. After the slide-out, IsCompleteOut lays out the
 * new page. IsCompleteExtern, registered as the slide's complete listener, refreshes friend info
 * rows and slides back in, and IsCompleteIn re-enables touch. Message 155 empties the stored list
 * and sets the change flag, so the rebuild happens on the next DoGetMethod.
 */
using UnityEngine;

public class Evnenia_Friend_List : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// The slide list in use for the current type; oldtempSlide keeps the one hidden when
    /// ObjectSetting switches slides.
    /// </summary>
    private TeldatiaLayerSlideAndExtern tempSlide = null, oldtempSlide = null;
    private FriendStruct[] nowFriendList;
    private LineFriendStruct[] nowLineFriendList;

    /// <summary>
    /// Starts as Null, with nowPage at -1, so the first non-Null type read in DoGetMethod counts as
    /// a change.
    /// </summary>
    private eFriendListType nowFriendType = eFriendListType.Null;
    private int nowPage = -1;

    #region ==== set up Action ====

    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    public enum eObjName
    {
        None = -1,
        title,
        titleShadow,
        V_Friend_SearchList,
        V_Friend_SearchList_Line,
        prePageBtn,
        nextPageBtn,
        progressPage,
        pageLayer,
        V_Friend_Tab,
        total,
        friend_line,
        Btn_Line_Invie,
        Text_Line_Invite,
        friend_Num,
        text,
        numbertext,
        noFriend,
        questBtn,
        MAX,
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "title":
                return (int)eObjName.title;
            case "titleShadow":
                return (int)eObjName.titleShadow;
            case "V_Friend_SearchList":
                return (int)eObjName.V_Friend_SearchList;
            case "V_Friend_SearchList_Line":
                return (int)eObjName.V_Friend_SearchList_Line;
            case "prePageBtn":
                return (int)eObjName.prePageBtn;
            case "nextPageBtn":
                return (int)eObjName.nextPageBtn;
            case "progressPage":
                return (int)eObjName.progressPage;
            case "pageLayer":
                return (int)eObjName.pageLayer;
            case "V_Friend_Tab":
                return (int)eObjName.V_Friend_Tab;
            case "total":
                return (int)eObjName.total;
            case "text":
                return (int)eObjName.text;
            case "numbertext":
                return (int)eObjName.numbertext;
            case "friend_line":
                return (int)eObjName.friend_line;
            case "Text_Line_Invite":
                return (int)eObjName.Text_Line_Invite;
            case "Btn_Line_Invie":
                return (int)eObjName.Btn_Line_Invie;
            case "friend_Num":
                return (int)eObjName.friend_Num;
            case "noFriend":
                return (int)eObjName.noFriend;
            case "Global_QBtn":
                return (int)eObjName.questBtn;
        }

        return -1;
    }

    /// <summary>
    /// Last step of a page change: allows touch again and has the slide recheck its children's
    /// positions.
    /// </summary>
    public void IsCompleteIn()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
        tempSlide.CheckAllChildPosition();
    }

    /// <summary>
    /// Passed as the slide-out callback, so the page counter and row count update for the page
    /// chosen in DoGetMethod.
    /// </summary>
    public void IsCompleteOut()
    {
        
        CheckPageSetting();
        if (nowFriendType == eFriendListType.LineFriend)
        {
            SetLineListCount();
        }
        else
        {
            SetListCount();
        }

    }

    public void IsCompleteExtern(bool s)
    {
        if (s && tempSlide != null)
        {
            foreach (GameObject g in tempSlide.externObjects)
            {
                // Only rows whose adhesive is bound to an Evnenia_Friend_Info refresh their data;
                // other extern objects are skipped.
                if (g.GetComponent<TeldatiaAdhesives>() && g.GetComponent<TeldatiaAdhesives>()._IDataCenterAdhesives is Evnenia_Friend_Info)
                {
                    (g.GetComponent<TeldatiaAdhesives>()._IDataCenterAdhesives as Evnenia_Friend_Info).CheckFriendInfo();
                }
            }


            tempSlide.transform.gameObject.GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(IsCompleteIn);
        }
    }
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SafeManager.Instance.Get("BE_FriendPage", 0);
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList);

        // nowFriendType is still Null here, so the non-LINE slide and list count are used until
        // DoGetMethod reads a type.
        ObjectSetting();

        DC.OnMessageHandle += OnMessageHandle;
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUIFriend_CheckList).ToString());
        ChangeLineGiftCount();
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        // Type and page are checked only when a list type has been stored.
        if (SafeManager.Instance.Get("BE_Friend_ListType") != null)
        {
            eFriendListType f = (eFriendListType)SafeManager.Instance.Get("BE_Friend_ListType");

            if (f != nowFriendType)
            {
                SafeManager.Instance.Set("BE_FriendPage", 0);
                nowFriendType = f;
                nowPage = 0;
                ObjectSetting();

                // Switching to Recommend also runs the GUIFriend_RandomSearch command.
                if (nowFriendType == eFriendListType.Recommend)
                {
                    ExceCommand(typeof(GUIFriend_RandomSearch).ToString());
                }
            }
            else
            {
                int i = (int)SafeManager.Instance.Get("BE_FriendPage");
                if (i != nowPage)
                {
                    // The slide is reset to its start and moved out, with IsCompleteOut passed as
                    // the callback that finishes the page change.
                    tempSlide.MovingToStart(true);
                    nowPage = i;

                    tempSlide.transform.gameObject.GetComponent<TeldatiaLayerSequence>().SequenceMovingOut(IsCompleteOut);
                }
            }
        }

        // BE_FriendListChange must hold a bool here, because unboxing a missing value throws. The
        // flag is cleared before the rebuild, so one change triggers one rebuild.
        if ((bool)SafeManager.Instance.Get("BE_FriendListChange"))
        {
            nowPage = 0;
            SafeManager.Instance.Set("BE_FriendPage", 0);
            SafeManager.Instance.Set("BE_FriendListChange", false);
            ObjectSetting();
        }

    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
        FriendStruct[] f = new FriendStruct[0];
       // Leaves an empty FriendStruct array in the shared slot when the screen closes.
       SafeManager.Instance.Set("BE_Friend_List", f);
    }

    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        // 155 clears the list now but defers the rebuild to DoGetMethod through the change flag.
        if (iMsgCode == 155)
        {
            FriendStruct[] f = new FriendStruct[0];
            SafeManager.Instance.Set("BE_Friend_List", f);
            SafeManager.Instance.Set("BE_FriendListChange", true);
        }
    }

    private void ChangeLineGiftCount() {
        // Row 50 of OtherSettingsData supplies the daily limit, shown under today's
        // DC.get_gift_count_daily.
        int t = DC.LoadSourceData<OtherSettingsData>()[50].value;
        int a = DC.get_gift_count_daily;

        ChangeText(DC.GetGameText(eGameText.LINE_SEND_GIFT_NUM,a.ToString(),t), ref ObjectList[(int)eObjName.friend_Num]);

        //Line功能識別
        ObjectList[(int)eObjName.questBtn].SetActive( DC.functionStateService.isAllWeb_Switch);
    }

    public void ObjectSetting()
    {
        ChangeText(DC.GetGameText(eGameText.FRIEND_LIST), ref ObjectList[(int)eObjName.title]);
        ChangeText(DC.GetGameText(eGameText.FRIEND_LIST), ref ObjectList[(int)eObjName.titleShadow]);
        ChangeText(DC.GetGameText(eGameText.LINE_INVITE_FRIEND), ref ObjectList[(int)eObjName.Text_Line_Invite]);

        // The previous slide is hidden before the new one is picked; when the type keeps the same
        // slide, it is hidden and then shown again.
        if (tempSlide != null)
        {
            oldtempSlide = tempSlide;
            oldtempSlide.gameObject.SetActive(false);
        }

        if (nowFriendType == eFriendListType.LineFriend)
        {

            tempSlide = ObjectList[(int)eObjName.V_Friend_SearchList_Line].GetComponent<TeldatiaLayerSlideAndExtern>();
        }
        else
        {

            tempSlide = ObjectList[(int)eObjName.V_Friend_SearchList].GetComponent<TeldatiaLayerSlideAndExtern>();
        }
        tempSlide.gameObject.SetActive(true);

        // Removing before adding keeps a single registration, even though ObjectSetting runs on
        // every type change and rebuild.
        tempSlide.RemoveCompleteListener(IsCompleteExtern);
        tempSlide.AddCompleteListener(IsCompleteExtern);


        // Check and Delete show the friend count texts, while Search and Recommend hide them.
        // LineFriend shows the LINE block, with the invite button tied to isAllWeb_Switch. Null
        // and other types leave these objects as they are.
        switch (nowFriendType)
        {
            case eFriendListType.Check:
            case eFriendListType.Delete:
                ObjectList[(int)eObjName.text].SetActive(true);
                ObjectList[(int)eObjName.numbertext].SetActive(true);
                ObjectList[(int)eObjName.friend_line].SetActive(false);
                break;
            case eFriendListType.Search:
            case eFriendListType.Recommend:
                ObjectList[(int)eObjName.text].SetActive(false);
                ObjectList[(int)eObjName.numbertext].SetActive(false);
                ObjectList[(int)eObjName.friend_line].SetActive(false);
                break;
            case eFriendListType.LineFriend:
                ObjectList[(int)eObjName.text].SetActive(false);
                ObjectList[(int)eObjName.numbertext].SetActive(false);
                ObjectList[(int)eObjName.friend_line].SetActive(true);
                ObjectList[(int)eObjName.Btn_Line_Invie].SetActive(DC.functionStateService.isAllWeb_Switch);

                break;
            default:
                break;

        }

        CheckPageSetting();
        if (nowFriendType == eFriendListType.LineFriend)
        {
            SetLineListCount();
        }
        else
        {
            SetListCount();
        }


    }


    /// <summary>
    /// Builds count entries with random fields. UnityEngine.Random.Range with ints excludes the
    /// upper bound, so lv falls in 0..99 and partnerID in 0..2.
    /// </summary>
    public FriendStruct[] RandoomFriend(int count)
    {
        FriendStruct[] f = new FriendStruct[count];

        for (int i = 0; i < count; i++)
        {
            f[i] = new FriendStruct();
            f[i].activeScore = (byte)UnityEngine.Random.Range(0, 100);
            f[i].lv = UnityEngine.Random.Range(0, 100);
            f[i].playerName = UnityEngine.Random.Range(0, 10).ToString();
            f[i].playerID = UnityEngine.Random.Range(0, 10000);
            f[i].partnerID = UnityEngine.Random.Range(0, 3);
            f[i].lastLoginTime = UnityEngine.Random.Range(0, 100000000);
        }

        return f;
    }

    public void SetListCount()
    {
        ObjectList[(int)eObjName.noFriend].SetActive(false);
        tempSlide.MovingToStart(true);
        //資料
        nowFriendList = SafeManager.Instance.Get("BE_Friend_List") as FriendStruct[];

        if (nowFriendList != null)
        {
            ChangeText(DC.GetGameText(eGameText.NOW_FRIEND_AMOUNT), ref ObjectList[(int)eObjName.text]);
            // Shown as the current count over the limit taken from row 12 of OtherSettingsData.
            ChangeText(DC.GetGameText(eGameText.DIVIDE,new string[]{ nowFriendList.Length.ToString(),DC.LoadSourceData<OtherSettingsData>()[12].value.ToString()}), ref ObjectList[(int)eObjName.numbertext]);
        }
        //每頁初始4個
        if (tempSlide != null && nowFriendList != null)
        {
            // The last page gets only the remainder, and earlier pages get 4. For example, 10
            // friends on page 2 give (2+1)*4=12 > 10, so 10-4*2=2 rows.
            if ((nowPage + 1) * 4 > nowFriendList.Length)
            {
                tempSlide.exampleExternObjectCount = nowFriendList.Length - 4 * nowPage;
            }
            else
            {
                tempSlide.exampleExternObjectCount = 4;
            }
            tempSlide.SetExternObjectPosition();
        }


    }

    public void SetLineListCount()
    {
        tempSlide.MovingToStart(true);
        //資料
        nowLineFriendList = SafeManager.Instance.Get("BE_Friend_List") as LineFriendStruct[];

        //每頁初始4個
        if (tempSlide != null && nowLineFriendList != null)
        {
            if ((nowPage + 1) * 4 > nowLineFriendList.Length)
            {
                tempSlide.exampleExternObjectCount = nowLineFriendList.Length - 4 * nowPage;
            }
            else
            {
                tempSlide.exampleExternObjectCount = 4;
            }
            tempSlide.SetExternObjectPosition();
        }
        if (nowLineFriendList == null)
        {
            SetNoLineFriendState(true);
        }
        else if (nowLineFriendList.Length == 0)
        {
            SetNoLineFriendState(true);

        }
        else {
            SetNoLineFriendState(false);
            
        }


    }

    private void SetNoLineFriendState(bool b) {
        ObjectList[(int)eObjName.noFriend].SetActive(b);
        ObjectList[(int)eObjName.friend_Num].SetActive(!b);
        if (!b)
        {
            // When friends exist, the gift count visibility follows isAllWeb_Switch rather than
            // the line above.
            ObjectList[(int)eObjName.friend_Num].SetActive(DC.functionStateService.isAllWeb_Switch);
        }
    }

    public void CheckPageSetting()
    {
        // The page buttons are pointed at the previous and next page commands on every call,
        // before the counts are computed.
        ObjectList[(int)eObjName.prePageBtn].GetComponent<ButtonExternBase>().command = typeof(GUIFriend_PrePage).ToString();
        ObjectList[(int)eObjName.nextPageBtn].GetComponent<ButtonExternBase>().command = typeof(GUIFriend_NextPage).ToString();
        //資料
        if(nowFriendType == eFriendListType.LineFriend){
             // The stored array holds one element type; the as-cast for the other type gives null.
             nowLineFriendList = SafeManager.Instance.Get("BE_Friend_List") as LineFriendStruct[];
        }else{
            nowFriendList = SafeManager.Instance.Get("BE_Friend_List") as FriendStruct[];
        }


        int totalPageCount = 0;
        if (nowFriendList != null && nowFriendType != eFriendListType.LineFriend)
        {
            // Four entries per page, so 9 entries give CeilToInt(9/4f)=3 pages and 0 entries give
            // 0.
            totalPageCount = Mathf.CeilToInt(nowFriendList.Length / 4f);
        }
        else if(nowLineFriendList != null)
        {
            
            totalPageCount = Mathf.CeilToInt(nowLineFriendList.Length / 4f);
        }else{
            totalPageCount = Mathf.CeilToInt(0 / 4f);

        }


        // With no pages, the counter reads nowPage over 0, such as 0/0. Otherwise it shows the
        // page 1-based, so page index 2 of 3 reads 3/3.
        if (totalPageCount == 0)
        {
            ChangeText(DC.GetGameText(eGameText.DIVIDE,nowPage.ToString(), totalPageCount), ref ObjectList[(int)eObjName.progressPage]);
        }
        else
        {
            ChangeText(DC.GetGameText(eGameText.DIVIDE,(nowPage + 1).ToString(), totalPageCount), ref ObjectList[(int)eObjName.progressPage]);
        }

        // nowPage is clamped into 0..totalPageCount and written back to BE_FriendPage, so
        // DoGetMethod does not see the clamp as a new page.
        if (nowPage > totalPageCount)
        {
            nowPage = totalPageCount;
            SafeManager.Instance.Set("BE_FriendPage", nowPage);
        }
        else if (nowPage < 0)
        {
            nowPage = 0;
            SafeManager.Instance.Set("BE_FriendPage", nowPage);
        }

        // With one page or none, both buttons are hidden. On the first page only next shows, from
        // index total-1 onward only previous shows, and otherwise both show.
        if (totalPageCount > 1)
        {
            if (nowPage == 0)
            {
                ObjectList[(int)eObjName.prePageBtn].SetActive(false);
                ObjectList[(int)eObjName.nextPageBtn].SetActive(true);
            }
            else if (nowPage >= totalPageCount - 1)
            {
                ObjectList[(int)eObjName.prePageBtn].SetActive(true);
                ObjectList[(int)eObjName.nextPageBtn].SetActive(false);
            }
            else
            {
                ObjectList[(int)eObjName.prePageBtn].SetActive(true);
                ObjectList[(int)eObjName.nextPageBtn].SetActive(true);
            }

        }
        else
        {
            ObjectList[(int)eObjName.prePageBtn].SetActive(false);
            ObjectList[(int)eObjName.nextPageBtn].SetActive(false);
        }
    }


    #endregion
}
