/*
 * Shows the LINE invite rewards: four milestones from the first four LineInviteGiftData rows, plus
 * a progress bar and count text driven by DC.invite_count. Each milestone has an item icon, the
 * invite count it needs and a check mark. DoStart builds the milestones and subscribes
 * OnMessageHandle, which DoDestroy removes. Messages 273 and 274, which
 * Evnenia_Friend_Invite_Info_Line raises after a counted invite, refresh the bar, and 274 also
 * opens the gift view when the count lands on a milestone. Clicking a milestone stores it under
 * the SafeManager keys that Evnenia_Friend_LineItemReview reads.
 */
using UnityEngine;

public class Evnenia_Friend_Invite_Line : Evnenia_Base_Display, IDataCenterAdhesives
{
    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    /// <summary>
    /// Per milestone, in gift-row order: the check-mark object, the item picture and the invite
    /// count needed.
    /// </summary>
    private GameObject[] Checks = new GameObject[4];
    private GameObject[] ItemPics = new GameObject[4];
    private int[] GiftCheckPoint = new int[4];
    TeldatiaLayerDefaultBar ProgressBar;
    TeldatiaLayerSlideAndExtern tempSlide;

    public enum eObjName
    {
        None = -1,
        Btn_Item_1,
        Btn_Item_2,
        Btn_Item_3,
        Btn_Item_4,
        Text_Value_1,
        Text_Value_2,
        Text_Value_3,
        Text_Value_4,
        Text_ProgressValue,
        Bar_ProgressBar,
        SearchList_LineInvite,
        noInvite,
        MAX,
    }


    #region ==== set up Action ====
    /// <summary>
    /// Scene names differ from slot names for the item buttons and the bar, so "loginBar" fills
    /// Bar_ProgressBar; any other name gives -1.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "L_Btn_Item_1":
                return (int)eObjName.Btn_Item_1;
            case "L_Btn_Item_2":
                return (int)eObjName.Btn_Item_2;
            case "L_Btn_Item_3":
                return (int)eObjName.Btn_Item_3;
            case "L_Btn_Item_4":
                return (int)eObjName.Btn_Item_4;
            case "Text_Value_1":
                return (int)eObjName.Text_Value_1;
            case "Text_Value_2":
                return (int)eObjName.Text_Value_2;
            case "Text_Value_3":
                return (int)eObjName.Text_Value_3;
            case "Text_Value_4":
                return (int)eObjName.Text_Value_4;
            case "Text_ProgressValue":
                return (int)eObjName.Text_ProgressValue;
            case "loginBar":
                return (int)eObjName.Bar_ProgressBar;
            case "V_Friend_SearchList_LineInvite":
                return (int)eObjName.SearchList_LineInvite;
            case "noInvite":
                return (int)eObjName.noInvite;
        }

        return -1;
    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList);
        ProgressBar = ObjectList[(int)eObjName.Bar_ProgressBar].GetComponent<TeldatiaLayerDefaultBar>();
        tempSlide = ObjectList[(int)eObjName.SearchList_LineInvite].GetComponent<TeldatiaLayerSlideAndExtern>();

        ObjectList[(int)eObjName.SearchList_LineInvite].AddComponent<LineFriendObjController>();
        SetItemsObj();
        SetInviteListContent();

        DC.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandle);

        // The no-invite notice is shown only when there are no LINE friends at all; this method
        // does not hide it otherwise.
        if (DC.AllLineFriend.Count == 0)
        {
            ObjectList[(int)eObjName.noInvite].SetActive(true);
           
        }
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    public void DoDestroy()
    {
        // Delegates compare by target and method, so this new instance removes the one added in
        // DoStart.
        DC.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandle);
    }


    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject) {
        if (iMsgCode == 273)
        {
            SetProgressBar();
        }
        else if (iMsgCode == 274) {
            SetProgressBar();
            for (int i = 0; i < 4; i++)
            {
                // Only an exact match counts. The first matching row wins, and its gift ID is
                // stored with the GetGift type before the view opens.
                if (DC.invite_count == DC.LoadSourceData<LineInviteGiftData>()[i].InviteCount)
                {
                    SafeManager.Instance.Set("BE_LineInviteGiftType", eLineGiftReviewType.GetGift);
                    SafeManager.Instance.Set("BE_LineInviteGiftID", DC.LoadSourceData<LineInviteGiftData>()[i].InveteGift);
                    TeldatiaGUIManager.Instance.ChangeView("TInfo3", string.Empty, string.Empty, "Friend", "V_Friend_TInfo3",false,false);
                    break;
                }
            }
            
        }
    }

    private void SetItemsObj() {
        for (int i = 0; i < 4; i++)
        {
            int ic = DC.LoadSourceData<LineInviteGiftData>()[i].InveteGift;
            string url = DC.GetItemFormSoureData(ic).assetLittleIcon;
            int icount = DC.LoadSourceData<LineInviteGiftData>()[i].InviteCount;
            // Relies on Text_Value_1..4 and Btn_Item_1..4 being consecutive in eObjName, so slot +
            // i picks milestone i.
            ChangeText(icount.ToString(), ref ObjectList[(int)eObjName.Text_Value_1 + i]);
            GameObject gi = ObjectList[(int)eObjName.Btn_Item_1 + i];
            EventHandlerBtnLogic btnLogic = gi.AddComponent<EventHandlerBtnLogic>();
            // A click passes the gift item ID to OnClickHandler.
            btnLogic.EnterValue = ic;
            btnLogic.OnClickHandler = OnClickHandler;

            GameObject pic = gi.transform.Find("Pic_ItemPic").gameObject;
            ItemPics[i] = pic;
         
            TeldatiaThread.Start(ChangeIconList(new string[] { url }, new GameObject[] { ItemPics[i] }, true));

            GameObject pichk = gi.transform.Find("Pic_ItemCheck").gameObject;
            Checks[i] = pichk;
            GiftCheckPoint[i] = icount;

        }

        // This text uses the uncapped count, and SetProgressBar on the next line rewrites it with
        // the capped one.
        int temp = DC.LoadSourceData<LineInviteGiftData>()[3].InviteCount;
        string s = DC.invite_count.ToString() + "/" + temp.ToString();
        ChangeText(s, ref ObjectList[(int)eObjName.Text_ProgressValue]);
        SetProgressBar();
    }

    public void OnClickHandler(int iValue)
    {
        
        // The Review type makes the item review show the item's description instead of the
        // gift-received message.
        SafeManager.Instance.Set("BE_LineInviteGiftType",eLineGiftReviewType.Review);
        SafeManager.Instance.Set("BE_LineInviteGiftID",iValue);
    }

    private void SetProgressBar() 
    {
        FindGameObject(ref ObjectList);
        int max = DC.LoadSourceData<LineInviteGiftData>()[3].InviteCount;
        // The shown count is capped at 30, while the bar's maximum is the fourth milestone's
        // count. For example, 12 invites against a maximum of 30 give the text 12/30 and a bar of
        // 0.4.
        int temp = DC.invite_count < 30 ? DC.invite_count : 30 ;
        string s = temp.ToString() + "/" + max.ToString();
      
        ChangeText(s, ref ObjectList[(int)eObjName.Text_ProgressValue]);
        float f = (float)temp / (float)max;

        ProgressBar = ObjectList[(int)eObjName.Bar_ProgressBar].GetComponent<TeldatiaLayerDefaultBar>();
        ProgressBar.barThumb = f;

        for (int i = 0; i < Checks.Length; i++)
        {
            // Check marks use the uncapped count, so every milestone whose requirement is at or
            // below DC.invite_count is checked.
            Checks[i].SetActive( GiftCheckPoint[i] <= DC.invite_count);
        }
    }


    private void SetInviteListContent() {

    }

    #endregion
}
