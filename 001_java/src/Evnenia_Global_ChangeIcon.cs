/*
 * Runs the player icon picker, with the current icon on top and the owned soul cards in a paged
 * slide of 15 per page. DoStart resets the SafeManager keys shared with the page children, icon
 * cells and GUIChangeIcon commands, stores the card list under "NowIcons", sizes the slide to the
 * page count and subscribes for the change result. DoGetMethod moves the slide when a page command
 * raised ChangeIconPageNow, otherwise it reads back the page the user slid to. It also swaps the
 * confirm button look by NowChooseIconConfirm. A PLAYER_CHECK_ATTRIBUTE result of 0 reports
 * success and reloads the top icon.
 */
using System;
using UnityEngine;


//修改Player頭像
public class Evnenia_Global_ChangeIcon : Evnenia_Base_Display, IDataCenterAdhesives
{

    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Card count behind the page math. It is only set when the NotRepeat query is non-null;
    /// otherwise it keeps its value, which on first open is 0, leaving maxPage at 0.
    /// </summary>
    int SoulCard_Length ;
    /// <summary>
    /// Zero-based page being shown.
    /// </summary>
    int nowPage = 0;
    /// <summary>
    /// ceil(count / 15), set in SetObject.
    /// </summary>
    int maxPage;
    /// <summary>
    /// Slide holding one child per page. While it is null, DoGetMethod only tries to fetch it.
    /// </summary>
    TeldatiaLayerSlideAndExtern tempSlide;

    bool pageLock = false;

    #region  接口

    #region IDataCenterAdhesives 成员

    protected override Int32 GetEnumFromString(String iObjectName)
    {
        switch (iObjectName)
        {
            case "playerIcon":  return (Int32)eObjName.playerIcon;
            case "empty":  return (Int32)eObjName.empty;
            case "V_View_Player_IconList":  return (Int32)eObjName.V_View_Player_IconList;
            case "prePageBtn":  return (Int32)eObjName.prePageBtn;
            case "nextPageBtn":  return (Int32)eObjName.nextPageBtn;
            case "progressPage":  return (Int32)eObjName.progressPage;
            case "rightArrow":  return (Int32)eObjName.rightArrow;
            case "leftArrow":  return (Int32)eObjName.leftArrow;
            case "pageLayer":  return (Int32)eObjName.pageLayer;
            case "confirmBtn":  return (Int32)eObjName.confirmBtn;
            case "confirmN":  return (Int32)eObjName.confirmN;
            case "btnText":  return (Int32)eObjName.btnText;
            case "btnTextShadow":  return (Int32)eObjName.btnTextShadow;
            case "Global_BtnBg08":  return (Int32)eObjName.Global_BtnBg08;

            default: return (Int32)eObjName.None;
        }
    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {

        // Shared keys: -1 means no icon chosen, ChangeIconPage holds a page offset rather than a
        // page number, and the two flags start false.
        SafeManager.Instance.Set("NowChooseIconNum", -1);
        SafeManager.Instance.Set("ChangeIconPage", 0);
        SafeManager.Instance.Set("NowChooseIconConfirm", false);
        SafeManager.Instance.Set("ChangeIconPageNow", false);
        nowPage = 0;
        SetUpData(datacenter, attentionData, targetObject);
        FindGameObject(ref ObjectList, TargetObject);

        // Page children and icon cells read this same list back, so its order decides which card
        // sits in which slot.
        SafeManager.Instance.Set("NowIcons", DC.GetSoulCards(eSoulCardDataTypeFlags.Have_Active_Used_Able));

        if (DC.GetSoulCards(eSoulCardDataTypeFlags.NotRepeat) != null)
        {
            SoulCard_Length = DC.GetSoulCards(eSoulCardDataTypeFlags.Have_Active_Used_Able).Length;
        }

        // SetObject must run first, because it sets maxPage, which PageSetting reads.
        SetObject();
        PageSetting();
        DC.OnMessageHandle += new DataModuleMsgHandle(this.DataModuleMsgHandle);

    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        if(tempSlide != null)
        {
            if((bool)SafeManager.Instance.Get("ChangeIconPageNow"))
            {
                // A page command is pending. Once the slide stops moving, the flag is cleared and
                // the slide moves to nowPage plus the offset; for example, on page 2 the next
                // command's +1 targets page 3.
                if (!tempSlide.GetSlideStatus())
                {
                    SafeManager.Instance.Set("ChangeIconPageNow", false);
                    int sName = (int)SafeManager.Instance.Get("ChangeIconPage") + nowPage;
                    tempSlide.MovingToTargetPage(sName);
                    
                }
            }
            else
            {
                // With no command pending, nowPage follows the slide, so dragging keeps the
                // counter in step.
                nowPage = (int)tempSlide.SendReviceObjectSlidePage();
            }
            PageSetting();

            // With an icon chosen, Global_BtnBg08 shows and confirmN hides; without one, the
            // reverse.
            if ((bool)SafeManager.Instance.Get("NowChooseIconConfirm"))
            {
                ObjectList[(int)eObjName.Global_BtnBg08].SetActive(true);
                ObjectList[(int)eObjName.confirmN].SetActive(false);
            }
            else
            {
                ObjectList[(int)eObjName.Global_BtnBg08].SetActive(false);
                ObjectList[(int)eObjName.confirmN].SetActive(true);
            }
        }
        else{
            tempSlide = ObjectList[(int)eObjName.V_View_Player_IconList].GetComponent<TeldatiaLayerSlideAndExtern>();
        }
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= new DataModuleMsgHandle(this.DataModuleMsgHandle);
    }
    #endregion

    public void SetObject()
    {
        SetIconList();

        // For example, 31 cards gives ceil(31/15) = 3 pages; 0 cards gives 0, and the slide is
        // left unsized.
        maxPage = (int)Mathf.Ceil((float)SoulCard_Length / (float)15);
        tempSlide = ObjectList[(int)eObjName.V_View_Player_IconList].GetComponent<TeldatiaLayerSlideAndExtern>();
        
        if (tempSlide != null && maxPage > 0 )
        {
            // One child per page; each child then lays out its own icons.
            tempSlide.exampleExternObjectCount = maxPage;
            tempSlide.SetExternObjectPosition();
        }
        
        // The confirm button runs GUIChangeIcon_Confirm, which only acts once an icon is chosen.
        ObjectList[(int)eObjName.confirmBtn].GetComponent<ButtonExternBase>().command = typeof(GUIChangeIcon_Confirm).ToString();

        ChangeText(DC.GetGameText(eGameText.CONFIRM), ref ObjectList[(int)eObjName.btnText],false);
        ChangeText(DC.GetGameText(eGameText.CONFIRM), ref ObjectList[(int)eObjName.btnTextShadow],false);
    }

    public void SetIconList()
    {
        FindGameObject(ref ObjectList, TargetObject);

        // Falls back to the default icon name when the goods lookup for the player's icon returns
        // null.
        BagGoods playerIcon = EquipItemProxy.GetGoods(DC.playerIcon);
        string playerIconURL = "soulcard_icon_default";
        if(playerIcon != null)
        {
            playerIconURL = playerIcon.GetDetailProxy().assetLittleIcon;
        }

        string[] players = new string[1]{playerIconURL};
        GameObject[] plays = new GameObject[1] { ObjectList[(int)eObjName.playerIcon] };
        // Runs ChangeIconList through TeldatiaThread.Start; the callback copies plays[0] back into
        // ObjectList, so the slot holds whatever object ChangeIconList left in the array.
        TeldatiaThread.Start(ChangeIconList(players, plays, false, () => { ObjectList[(int)eObjName.playerIcon] = plays[0]; }));
    }

    public void PageSetting()
    {

        if (maxPage > 0)
        {
            // The counter is one-based; for example, nowPage 0 of 3 shows "1 / 3".
            ChangeText(nowPage + 1 + " / " + maxPage, ref ObjectList[(int)eObjName.progressPage],false);
        }
        else
        {
            ObjectList[(int)eObjName.progressPage].SetActive(false);
        }

        ObjectList[(int)eObjName.prePageBtn].GetComponent<ButtonExternBase>().command = typeof(GUIChangeIcon_PrePage).ToString();
        ObjectList[(int)eObjName.nextPageBtn].GetComponent<ButtonExternBase>().command = typeof(GUIChangeIcon_NextPage).ToString();

        // One page or fewer hides all navigation, the first page hides the back controls, the last
        // page hides the forward ones, and any middle page shows all four.
        if (maxPage <= 1)
        {
            ObjectList[(int)eObjName.prePageBtn].SetActive(false);
            ObjectList[(int)eObjName.nextPageBtn].SetActive(false);
            ObjectList[(int)eObjName.leftArrow].SetActive(false);
            ObjectList[(int)eObjName.rightArrow].SetActive(false);
        }
        else if (nowPage == 0)
        {
            ObjectList[(int)eObjName.prePageBtn].SetActive(false);
            ObjectList[(int)eObjName.nextPageBtn].SetActive(true);
            ObjectList[(int)eObjName.leftArrow].SetActive(false);
            ObjectList[(int)eObjName.rightArrow].SetActive(true);
        }
        else if (nowPage >= maxPage - 1)
        {
            ObjectList[(int)eObjName.prePageBtn].SetActive(true);
            ObjectList[(int)eObjName.nextPageBtn].SetActive(false);
            ObjectList[(int)eObjName.leftArrow].SetActive(true);
            ObjectList[(int)eObjName.rightArrow].SetActive(false);
        }
        else
        {
            ObjectList[(int)eObjName.prePageBtn].SetActive(true);
            ObjectList[(int)eObjName.nextPageBtn].SetActive(true);
            ObjectList[(int)eObjName.leftArrow].SetActive(true);
            ObjectList[(int)eObjName.rightArrow].SetActive(true);
        }

    }

    public void DataModuleMsgHandle(int iMsgCode, String iSender, params System.Object[] iObject)
    {
    

        if (iMsgCode == eMessageType.PLAYER_CHECK_ATTRIBUTE)
        {
            byte iResult;
            iResult = (byte)iObject[0];
            // 0 means success: the top icon is reloaded and the confirm flag reset. Any other byte
            // shows the failure text and leaves the choice in place.
            if(iResult == 0)
            {
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.CHANGE_PLAYER_ICON), DC.GetGameText(eGameText.CHANGE_PLAYER_ICON_SUCCESS), DC.GetGameText(eGameText.CONFIRM), String.Empty, String.Empty, String.Empty, String.Empty, 0, false, String.Empty, String.Empty, String.Empty, " ", String.Empty);
                SetIconList();
                SafeManager.Instance.Set("NowChooseIconConfirm", false);
            }
            else
            {
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.CHANGE_PLAYER_ICON), DC.GetGameText(eGameText.CHANGE_PLAYER_ICON_FIELD), DC.GetGameText(eGameText.CONFIRM), String.Empty, String.Empty, String.Empty, String.Empty, 0, false, String.Empty, String.Empty, String.Empty, " ", String.Empty);
            }
        }
    }

    #endregion

    /// <summary>
    /// Child slots of ObjectList; MAX sizes the array and None marks unmapped names.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        playerIcon,
        empty,
        V_View_Player_IconList,
        prePageBtn,
        nextPageBtn,
        progressPage,
        rightArrow,
        leftArrow,
        pageLayer,
        confirmBtn,
        confirmN,
        btnText,
        btnTextShadow,
        Global_BtnBg08,
        MAX
    }
}
