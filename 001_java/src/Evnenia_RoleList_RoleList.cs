/*
 * Shows the partner list as pages of four items, with previous and next page buttons and a title
 * chosen by the "Role_Page_Type" value in SafeManager. DoStart fills m_objectList from the target
 * object, subscribes to DC messages, sets the fixed texts and builds the first page through
 * UpdatePartnerCount. UpdatePartnerCount sizes the slide list and registers
 * SlideListCreateFinished, which binds partners to items, sets the arrows and plays the move-in
 * animation. Page clicks turn off touch and play a move-out, which rebuilds the page, and
 * ListMoveInFinished turns touch back on. nowPage and nowPageCount are shared by all of these, and
 * DoDestroy removes the DC subscription.
 */
using UnityEngine ;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class Evnenia_RoleList_RoleList : Evnenia_Base_Display , IDataCenterAdhesives
{
    //角色列表 
    public enum eObjName
    {
        /// <summary>
        /// None is the value for an unmatched name, and MAX is the number of real entries, which
        /// sizes m_objectList.
        /// </summary>
        None = -1 , 
        title , titleShadow ,
        roleList , 
        pageLayer , prePageBtn , nextPageBtn , progressPage ,
        backBtn , backBtnText ,
        MAX,
    }

    /// <summary>
    /// Holds one slot per eObjName entry, indexed by casting the enum to int, and is filled in
    /// DoStart.
    /// </summary>
    protected UnityEngine.GameObject [] m_objectList= new UnityEngine.GameObject[(int)eObjName.MAX] ;    

    protected override int GetEnumFromString ( string inStr ) 
    {
        switch ( inStr )
        {
            case "title" : return (int)eObjName.title ;
            case "titleShadow" : return (int)eObjName.titleShadow ;
            // The list box object is named "V_Role_ListBox", not "roleList".
            case "V_Role_ListBox" : return (int)eObjName.roleList ;
            case "pageLayer" : return (int)eObjName.pageLayer ;
            case "prePageBtn" : return (int)eObjName.prePageBtn ;
            case "nextPageBtn" : return (int)eObjName.nextPageBtn ;
            case "progressPage" : return (int)eObjName.progressPage ;
            case "backBtn" : return (int)eObjName.backBtn ;
            case "backBtnText" : return (int)eObjName.backBtnText ;
        }
        // Any other name maps to -1, the value of eObjName.None.
        return -1 ;
    }
    
    public void DoStart ( UnityEngine.GameObject iTargetObject , object iDataCenter , string iAttentionData )
    {       
        // Runs before anything below reads DC.
        SetUpData ( iDataCenter , "" ) ;

        FindGameObject ( ref m_objectList , iTargetObject ) ;
        DC.OnMessageHandle += OnDCMessageHandler ;

        ChangeText ( DC.GetGameText( eGameText.BACK ) , ref m_objectList[(int)eObjName.backBtnText] );

        // Starting on the first page; UpdatePartnerCount lowers this if it is past the last page.
        nowPage = 0;
        EventHandlerBtnLogic eventHandler = m_objectList [ (int)eObjName.prePageBtn ].AddComponent<EventHandlerBtnLogic> ();
        eventHandler.OnClickHandler = OnPrePageClick;
        eventHandler = m_objectList [ (int)eObjName.nextPageBtn ].AddComponent<EventHandlerBtnLogic> ();
        eventHandler.OnClickHandler = OnNextPageClick;
        
        SetStaticDisplay();

        // Builds the first page; the arrows are set later, once the list reports that it is
        // created.
        UpdatePartnerCount();


    }

    public void DoGetMethod ( UnityEngine.GameObject iTargetObject , object iDataCenter , string iAttentionData )
    {
    }

    public void DoDestroy()
    {
        // Pairs with the subscription in DoStart.
        DC.OnMessageHandle -= OnDCMessageHandler ;
    }

    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        // Messages 136 and 91 both rebuild the current page; all other codes are ignored.
        if ( iMsgCode == 136 )
        {
            UpdatePartnerCount () ;        
        }

        if (iMsgCode == 91)
        {
            UpdatePartnerCount () ;        
        }
    }
       
    void SetStaticDisplay()
    {      
        string title = DC.GetGameText(eGameText.CLICK_TO_DISPLAY);
        eRolePageType pageType = (eRolePageType)SafeManager.Instance.Get("Role_Page_Type", eRolePageType.None);
        switch (pageType)
        {
            case eRolePageType.Review:
                title = DC.GetGameText(eGameText.CLICK_TO_DISPLAY);
                break;
            case eRolePageType.Equip:
                title = DC.GetGameText(eGameText.CLICK_LIST_TO_EQUIP);
                break;
            case eRolePageType.Skill:
                title = DC.GetGameText(eGameText.CLICK_LIST_TO_TRAIN);
                break;
            default:
                // An unset or unknown page type leaves both title texts empty.
                title = "";
                break;
        }
        ChangeText(title, ref m_objectList[(int)eObjName.title]);
        ChangeText(title, ref m_objectList[(int)eObjName.titleShadow]);
    }

    /// <summary>
    /// Items per page.
    /// </summary>
    const int maxPageCoount = 4;
    //更新角色序列    
    public void UpdatePartnerCount()
    {        
        Partner[] iPartners = DC.partners;
        // Ceiling division: 10 partners gives 10/4 = 2 with remainder 2, so 3 pages; 0 partners
        // gives 0 pages.
        nowPageCount = iPartners.Length / maxPageCoount;
        if (iPartners.Length % maxPageCoount > 0)
            nowPageCount++;
        // Clamps the page after the partner count shrinks, e.g. nowPage 5 with 3 pages becomes 2;
        // with 0 pages it becomes Max(-1, 0) = 0.
        if (nowPage > nowPageCount - 1)
            nowPage = Math.Max(nowPageCount - 1, 0);

        TeldatiaLayerSlideAndExtern item_list = m_objectList[(int)eObjName.roleList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();

        item_list.MovingToStart(true);


        // The count is set to zero and applied first. The completion listener is registered before
        // the real count is applied, so it is in place for that second resize.
        item_list.exampleExternObjectCount = 0;
        item_list.SetExternObjectPosition();
        item_list.AddCompleteListener(SlideListCreateFinished);
        // Items on the current page: with 10 partners on page 2, Min(4, 10 - 8) = 2.
        item_list.exampleExternObjectCount = Math.Min(maxPageCoount, iPartners.Length - maxPageCoount * nowPage);
        item_list.SetExternObjectPosition();  

    }

    public void SlideListCreateFinished ( bool iStatus )
    {
        // Builds a list with new partners first and the others after them, each group keeping DC
        // order. Items are bound from this list, while the page count uses DC.partners, which has
        // the same length.
        List<Partner> fPartnerList = new List<Partner>();
        List<Partner> nPartnerList = new List<Partner>();

        Partner[] iPartners = DC.partners;
        foreach (Partner p in iPartners)
        {       
            if(p.IsNew())
                fPartnerList.Add(p);
            else
                nPartnerList.Add(p);
        }
        fPartnerList.AddRange(nPartnerList);
        iPartners = fPartnerList.ToArray();

        TeldatiaLayerSlideAndExtern item_list = m_objectList[(int)eObjName.roleList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
        // Removed so it runs only once per UpdatePartnerCount call.
        item_list.RemoveCompleteListener(SlideListCreateFinished);
        //================================================
        int npage = nowPage * maxPageCoount;
        for (int i = 0; i < item_list.externObjects.Length; i++)
        {
            TeldatiaExtenGameItemBase eObjBase = item_list.externObjects[i].GetComponent<TeldatiaExtenGameItemBase>() ;            
            TeldatiaAdhesives aA = eObjBase.GetComponent<TeldatiaAdhesives>();
            aA.attentionData = iPartners[npage + i].pack_id.ToString();
            // Selection buttons are added only when a page type has been stored. A page type with
            // no case below leaves the ButtonChangeView fields unchanged.
            if (SafeManager.Instance.ContainsKey("Role_Page_Type"))
            {
                eRolePageType pageType = (eRolePageType)SafeManager.Instance.Get("Role_Page_Type", eRolePageType.None);
                RoleSelectPackIDBtnLogic btnLogic = null;
                btnLogic = aA.gameObject.AddComponent<RoleSelectPackIDBtnLogic>();
                // This index uses the item's own num instead of the loop index i.
                btnLogic.Pack_Id = iPartners[npage + eObjBase.num].pack_id;
                ButtonChangeView bcv = item_list.externObjects[i].GetComponent<ButtonChangeView>();
                if (bcv == null) bcv = item_list.externObjects[i].AddComponent<ButtonChangeView>();

                switch (pageType)
                {
                    case eRolePageType.Equip:
                        bcv.tagName = "TChooseView";
                        bcv.changingXml = "Role";
                        bcv.changingView = "V_Role_List_TChooseView";
                        break;

                    case eRolePageType.Review:
                        bcv.tagName = "TInfo2";
                        bcv.changingXml = "RoleInfo";
                        bcv.changingView = "V_RoleInfo_TInfo2";
                        break;

                    case eRolePageType.Skill:
                        bcv.tagName = "TInfo1";
                        bcv.changingXml = "Role";
                        bcv.changingView = "V_Role_Train_TInfo1";
                        break;
                }
            }
        }

        // Passing nowPage skips reading the page back from the slide list.
        UpdateArrow(item_list, nowPage);

        TeldatiaLayerSequence layerAnim = m_objectList[(int)eObjName.roleList].GetComponent<TeldatiaLayerSequence>();
        layerAnim.SequenceMovingIn(ListMoveInFinished);
    }

    public void ListMoveInFinished()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }
        
    protected void UpdateArrow(TeldatiaLayerSlideAndExtern item_list, int newPageIndex = -1)
    {
        if (item_list != null)
        {
            // The default of -1 means the page is read from the slide list instead.
            nowPage = newPageIndex == -1 ? (int)item_list.SendReviceObjectSlidePage() : newPageIndex;
            if (nowPageCount > 1)
            {
                m_objectList[(int)eObjName.pageLayer].SetActive(true);
                // With 3 pages on the first page, the progress text gets "1" and "3", the previous
                // button is hidden and the next button is shown.
                ChangeText(DC.GetGameText(eGameText.DIVIDE, (nowPage+1).ToString(), nowPageCount.ToString()), ref m_objectList[(int)eObjName.progressPage]);
                if (nowPage > 0)
                    m_objectList[(int)eObjName.prePageBtn].SetActive(true);
                else
                    m_objectList[(int)eObjName.prePageBtn].SetActive(false);

                if (nowPage == nowPageCount - 1)
                    m_objectList[(int)eObjName.nextPageBtn].SetActive(false);
                else
                    m_objectList[(int)eObjName.nextPageBtn].SetActive(true);
            }
            else
            {
                // With one page or none, the whole page control is hidden.
                m_objectList[(int)eObjName.pageLayer].SetActive(false);
            }
        }
    }

    private int nowPage = 0;
    public void OnPrePageClick(int iValue)
    {
        // Nothing here stops the page going below zero, so this relies on UpdateArrow hiding this
        // button on the first page; UpdatePartnerCount clamps only the upper end.
        nowPage--;
        m_objectList[(int)eObjName.roleList].SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);

        m_objectList[(int)eObjName.roleList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>().MovingToStart(true);
        // Touch stays off until ListMoveInFinished runs at the end of the rebuild chain: move-out,
        // UpdatePartnerCount, SlideListCreateFinished, move-in.
        TeldatiaGUIManager.Instance.SetTouchStatus(false);

        TeldatiaLayerSequence layerAnim = m_objectList[(int)eObjName.roleList].GetComponent<TeldatiaLayerSequence>();
        layerAnim.SequenceMovingOut(UpdatePartnerCount);
    }
    public void OnNextPageClick(int iValue)
    {
        // UpdatePartnerCount pulls this back to the last page if it goes past it.
        nowPage++;
        m_objectList[(int)eObjName.roleList].SendMessage(EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);

        m_objectList[(int)eObjName.roleList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>().MovingToStart(true);
        TeldatiaGUIManager.Instance.SetTouchStatus(false);

        TeldatiaLayerSequence layerAnim = m_objectList[(int)eObjName.roleList].GetComponent<TeldatiaLayerSequence>();
        layerAnim.SequenceMovingOut(UpdatePartnerCount);
    }

    /// <summary>
    /// Set by UpdatePartnerCount and read by UpdateArrow to decide which arrows to show.
    /// </summary>
    private int nowPageCount = 1;
    private static Dictionary<string, int> ask;
}
