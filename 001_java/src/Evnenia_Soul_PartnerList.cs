/*
 * Shows the partner list four partners per page. DoStart wires the back and arrow buttons, sets
 * the static texts and loads the first page. UpdatePartnerCount counts pages from DC.partners,
 * slides the list out, sizes it for the current page and starts the slide-in step.
 * SlideListCreateFinished then binds each item to a partner pack id and a view target, updates the
 * arrows and slides the list back in. Touch input stays off from slide-out until slide-in
 * completes, and nowPage is the state shared by the arrow clicks and these callbacks.
 */
using UnityEngine;

public class Evnenia_Soul_PartnerList : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,
        tittle,
        tittleShadow,
        roleList,

        pageLayer,
        prePageBtn,
        nextPageBtn,
        progressPage,

        backBtn,
        backBtnText,

        MAX
    };

    /// <summary>
    /// Number of partners shown on one page.
    /// </summary>
    private const int maxPageCoount = 4;
    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Only nowPageCount starts at 1; nowPage starts at 0 and is a zero-based page index.
    /// </summary>
    private int nowPage, nowPageCount = 1;

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);
        FindGameObject(ref m_objectList, iTargetObject);

        nowPage = 0;

        EventHandlerBtnLogic com = m_objectList[(int)eObjName.backBtn].AddComponent<EventHandlerBtnLogic>();
        com.OnClickHandler = OnBackClick;

        com = m_objectList[(int)eObjName.prePageBtn].AddComponent<EventHandlerBtnLogic>();
        com.OnClickHandler = OnPrePageClick;

        com = m_objectList[(int)eObjName.nextPageBtn].AddComponent<EventHandlerBtnLogic>();
        com.OnClickHandler = OnNextPageClick;
        // The page layer stays hidden until UpdateArrow finds more than one page.
        m_objectList[(int)eObjName.pageLayer].SetActive(false);
        // 設定靜態顯示
        SetStaticDisplay();
        // 設定顯示 cell, 同時會開啟相關顯示
        UpdatePartnerCount();

        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), new object[] { true });
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), new object[] { true });
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
    }

    private void SetStaticDisplay()
    {
		// 靜態顯示 : 返回
        ChangeText(DC.GetGameText(eGameText.BACK), ref m_objectList[(int)eObjName.backBtnText]);
        // 靜態顯示 : 點擊列表裝備
        string str = DC.GetGameText(eGameText.CLICK_LIST_TO_EQUIP);
        ChangeText(str, ref m_objectList[(int)eObjName.tittle]);
        ChangeText(str, ref m_objectList[(int)eObjName.tittleShadow]);
    }

    public void UpdatePartnerCount()
    {
        var partners = DC.partners;
        // Ceiling division. With 10 partners, 10 / 4 = 2 with remainder 2, which gives 3 pages;
        // with 0 partners the count is 0.
        nowPageCount = partners.Length / maxPageCoount;
        if (partners.Length % maxPageCoount > 0)
        {
            nowPageCount++;
        }
        TeldatiaLayerSequence uie = m_objectList[(int)eObjName.roleList].GetComponent<TeldatiaLayerSequence>();
        uie.SequenceMovingOut(() =>
                              {
                                  TeldatiaLayerSlideAndExtern axy = m_objectList[(int)eObjName.roleList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
                                  axy.MovingToStart(true);
                                  axy.AddCompleteListener(SlideListCreateFinished);
                                  // The last page holds only the remainder: with 10 partners on
                                  // page 2 that is 10 - 4 * 2 = 2 items. Every earlier page holds
                                  // 4.
                                  axy.exampleExternObjectCount = nowPage >= nowPageCount - 1 ? partners.Length - maxPageCoount * nowPage : maxPageCoount;
                                  axy.SetExternObjectPosition();
                              });
        // Input is blocked while the list slides; the slide-in callback in SlideListCreateFinished
        // turns it back on.
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
    }

    public void SlideListCreateFinished(bool iStatus)
    {
        Partner[] partners = DC.partners;
        TeldatiaLayerSlideAndExtern slidenExtern = m_objectList[(int)eObjName.roleList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();

        // Offset of the page's first partner, for example page 2 starts at index 8.
        int showIndex = nowPage * maxPageCoount;

        for (int i = 0; i < slidenExtern.externObjects.Length; i++)
        {
            TeldatiaExtenGameItemBase extern_item = slidenExtern.externObjects[i].GetComponent<TeldatiaExtenGameItemBase>();

            TeldatiaAdhesives attData = extern_item.GetComponent<TeldatiaAdhesives>();
            attData.attentionData = partners[showIndex + i].pack_id.ToString();

            ButtonChangeView Change_Script = slidenExtern.externObjects[i].GetComponent<ButtonChangeView>();
            Change_Script.tagName = "TView";
            Change_Script.changingXml = "Soul";
            Change_Script.changingView = "V_Soul_Equip_CardSet_TView";

            SaveDataBtnLogic temp = slidenExtern.externObjects[i].AddComponent<SaveDataBtnLogic>();
            temp.saveType = "Role_List_PackID";
            temp.saveString = string.Empty;
            // The saved pack id is indexed by the item's num, while attentionData above is indexed
            // by the loop position i.
            temp.saveInt = partners[showIndex + extern_item.num].pack_id;
        }

        // Passes nowPage explicitly, so the page is not read back from the slider.
        UpdateArrow(slidenExtern, this.nowPage);
        TeldatiaLayerSequence uie = m_objectList[(int)eObjName.roleList].GetComponent<TeldatiaLayerSequence>();
        uie.SequenceMovingIn(() =>
                             {
                                 TeldatiaGUIManager.Instance.SetTouchStatus(true);
                             });
    }

    /// <summary>
    /// With the default of -1 the page comes from the slider. Arrows and progress appear only when
    /// there is more than one page. The progress text shows the page 1-based, for example "2" of
    /// "3". Previous is hidden on the first page and next on the last.
    /// </summary>
    protected void UpdateArrow(TeldatiaLayerSlideAndExtern item_list, int newPageIndex = -1)
    {
        if (item_list != null)
        {
            nowPage = newPageIndex == -1 ? (int) item_list.SendReviceObjectSlidePage(): newPageIndex;
            if (nowPageCount > 1)
            {
                m_objectList[(int) eObjName.pageLayer].SetActive(true);

                ChangeText(DC.GetGameText(eGameText.DIVIDE, (nowPage + 1).ToString(), nowPageCount.ToString()), ref m_objectList[(int)eObjName.progressPage]);

                if (nowPage > 0)
                {
                    m_objectList[(int) eObjName.prePageBtn].SetActive(true);
                }
                else
                {
                    m_objectList[(int) eObjName.prePageBtn].SetActive(false);
                }

                if (nowPage == nowPageCount - 1)
                {
                    m_objectList[(int) eObjName.nextPageBtn].SetActive(false);
                }
                else
                {
                    m_objectList[(int)eObjName.nextPageBtn].SetActive(true);
                }
            }
            else
            {
                m_objectList[(int) eObjName.pageLayer].SetActive(false);
            }
        }
    }

    public void OnBackClick(int iValue)
    {
    }

    public void OnPrePageClick(int iValue)
    {
        // Stays in range only because UpdateArrow hides the previous button on page 0.
        nowPage--;
        // Plays the list's button-down effect, resets the slider and rebuilds the page.
        m_objectList[(int)eObjName.roleList].SendMessage(global::EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);
        m_objectList[(int)eObjName.roleList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>().MovingToStart(true);
        UpdatePartnerCount();
    }

    public void OnNextPageClick(int iValue)
    {
        // Stays in range only because UpdateArrow hides the next button on the last page.
        nowPage++;
        m_objectList[(int)eObjName.roleList].SendMessage(global::EffectStatus.ButtonDown.ToString(), SendMessageOptions.DontRequireReceiver);
        m_objectList[(int)eObjName.roleList].GetComponentInChildren<TeldatiaLayerSlideAndExtern>().MovingToStart(true);
        UpdatePartnerCount();
    }

    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "title": return (int)eObjName.tittle;
            case "titleShadow": return (int)eObjName.tittleShadow;
            // The list container's scene name "V_Soul_ListBox" maps to roleList; any name not
            // listed returns None.
            case "V_Soul_ListBox": return (int)eObjName.roleList;

            case "pageLayer": return (int)eObjName.pageLayer;
            case "prePageBtn": return (int)eObjName.prePageBtn;
            case "nextPageBtn": return (int)eObjName.nextPageBtn;
            case "progressPage": return (int)eObjName.progressPage;

            case "backBtn": return (int)eObjName.backBtn;
            case "backBtnText": return (int)eObjName.backBtnText;

            default: return (int)eObjName.None;
        }
    }
}
