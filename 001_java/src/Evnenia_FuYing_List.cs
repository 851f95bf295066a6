/*
 * Shows a paged list of FuYing battle records, five per page. On start it wires the page buttons.
 * It then either shows the service's battle list or, if there is none yet, shows loading, requests
 * the list and waits for FuYingUpdateListView. A page turn changes mCurrentPage and plays the exit
 * animation. When the exit ends, the page is clamped, the slide is sized to that page's item
 * count, each item gets its serial ID and row number, and the entry animation plays. DoGetMethod
 * polls the service's view total and rebuilds the list when it changes.
 */
using UnityEngine;
using Debug = TeldatiaDebug;

public class Evnenia_FuYing_List : Evnenia_Base_Display, IDataCenterAdhesives
{
    private enum eObjName
    {
        None = -1,
        pageLayer = 0,
        prePageBtn,
        nextPageBtn,
        progressPage,
        nofightLayer,
        MAX
    }

    /// <summary>
    /// Slots indexed by eObjName, filled by FindGameObject in DoStart.
    /// </summary>
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Starts as an empty array, so Length reads work before the first fetch. DoStart replaces it
    /// with the service's list, which may be null.
    /// </summary>
    private FuYingBattleData[] mFuYingBattleList = new FuYingBattleData[0];

    // 目前畫面是什麼List
    private int mSelfListType = -1;

    // 頁數設定
    private int mCurrentPage;
    /// <summary>
    /// Items per page. SetListLimit sets this before any page math runs.
    /// </summary>
    private int mListLimit;

    // slidlayer
    private TeldatiaLayerSlideAndExtern mSlid;
    private TeldatiaLayerSequence mSlidSequence;

    #region 介面實作
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter);
        SetListLimit(iAttentionData);

        FindGameObject(ref mObjectList, iTargetObject);
        mSlid = iTargetObject.GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
        mSlidSequence = iTargetObject.GetComponentInChildren<TeldatiaLayerSequence>();

        // Stays hidden until UpdateProductList knows whether the list is empty.
        mObjectList[(int)eObjName.nofightLayer].SetActive(false);

        // Runs before any data arrives. listViewTotal is 0, so maxPage is 0, the page layer is
        // hidden and the label reads page 1 of 0.
        UpdatePage();
        SetBtnLogic();

        DC.OnMessageHandle += OnMessageHandle;

        mFuYingBattleList = DC.fuYingService.GetBattleList();
        // Null means the service has no list yet. The request's reply arrives as
        // FuYingUpdateListView.
        if (mFuYingBattleList == null)
        {
            // 等待列表產生
            NpcChatData ncData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 5);
            string msg = ncData == null ? string.Empty : ncData.context;

            DC.GetDialogController().ShowLoading(msg);

            ExceCommand(typeof(FuYingSelfListCommand).ToString());

            // While this is true, DoGetMethod skips polling, so no rebuild races the pending
            // request.
            mIsWaitUpdateList = true;
        }
        else
        {
            UpdateProductList();
        }


    }

    /// <summary>
    /// Length of the full battle list. listViewTotal below is the number of rows actually paged.
    /// </summary>
    int listTotal = 0;
    int listViewTotal = 0;
    bool mIsWaitUpdateList = false;
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Polls the list. When the service's view timer is on and its count for listTotal differs
        // from the count shown, it rebuilds the list. A rebuild also returns to page 0.
        if (mFuYingBattleList != null && !mIsWaitUpdateList)
        {
            if (DC.fuYingService.isListViewTimeOn)
            {
                int t = DC.fuYingService.isListViewTotal(listTotal);
                if (listViewTotal != t)
                    UpdateProductList();
            }
        }
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
    }

    #endregion

    #region 訊息處理
    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        eMsgCode msgCode = (eMsgCode)iMsgCode;

        switch (msgCode)
        {
            case eMsgCode.FuYingUpdateListView:
                {
                    // Reply to FuYingSelfListCommand: closes loading, rebuilds the list and ends
                    // the wait.
                    DC.GetDialogController().CloseLoading();
                    UpdateProductList();
                    mIsWaitUpdateList = false;
                }
                break;

            case eMsgCode.FuYingUnderAttackUpdate:
                {
                    // An under-attack update refetches the whole list, using the same
                    // loading-and-wait path as DoStart.
                    NpcChatData ncData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 5);
                    string msg = ncData == null ? string.Empty : ncData.context;

                    DC.GetDialogController().ShowLoading(msg);

                    ExceCommand(typeof(FuYingSelfListCommand).ToString());

                    mIsWaitUpdateList = true;
                }
                break;
        }
    }
    #endregion

    #region 私有方法
    private void SetBtnLogic()
    {
        // 翻頁
        OnButtonUpDelegateBtnLogic btnLogic;
        btnLogic = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.prePageBtn]);
        // The handlers only change the page number and start the exit animation. UpdatePage clamps
        // the value when the exit completes.
        btnLogic.OnButtonUpHandle = delegate
        {
            --mCurrentPage;
            MoveOutList();
        };

        btnLogic = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.nextPageBtn]);
        btnLogic.OnButtonUpHandle = delegate
        {
            ++mCurrentPage;
            MoveOutList();
        };
    }
    
    private void SetListLimit(string iAttentionData)
    {
        mListLimit = 5;
        if (mListLimit <= 0)
        {
            mListLimit = 1;
        }
    }
    #endregion

    #region 更新邏輯
    private void UpdateProductList()
    {
        // Every rebuild goes back to the first page.
        mCurrentPage = 0;
        mFuYingBattleList = DC.fuYingService.GetBattleList();

        listTotal = mFuYingBattleList.Length;

        // With the view timer on, the service decides how many of listTotal rows are paged;
        // otherwise all rows are paged.
        if (DC.fuYingService.isListViewTimeOn)
            listViewTotal = DC.fuYingService.isListViewTotal(listTotal);
        else
            listViewTotal = listTotal;

        // An empty list only shows the no-fight layer. No animation runs, so the slide's items are
        // not rebuilt.
        if(mFuYingBattleList.Length == 0)
        {
            mObjectList[(int)eObjName.nofightLayer].SetActive(true);
        }
        else
        {
            mObjectList[(int)eObjName.nofightLayer].SetActive(false);
            MoveOutList();
        }
    }

    private void SetListCount()
    {
        // Example: 12 rows with 5 per page. Pages 0 and 1 show 5 items. On page 2, 15 > 12, so it
        // shows 12 - 10 = 2 items.
        if ((mCurrentPage + 1) * mListLimit > listViewTotal)
        {
            mSlid.exampleExternObjectCount = listViewTotal - mListLimit * mCurrentPage;
        }
        else
        {
            mSlid.exampleExternObjectCount = mListLimit;
        }
        // Lays out the new item count before UpdateListContentStatus reads externObjects.
        mSlid.SetExternObjectPosition();
    }

    private void UpdateListContentStatus()
    {
        GameObject[] listContents = mSlid.externObjects;

        foreach (GameObject go in listContents)
        {
            TeldatiaExtenGameItemBase extenItem = go.GetComponent<TeldatiaExtenGameItemBase>();
            TeldatiaAdhesives teldatiaAd = go.GetComponent<TeldatiaAdhesives>();

            // The battle index is page × limit + the item's num; for example, page 1, item 3 gives
            // entry 8. That entry is tagged with row number 9, its 1-based position in the whole
            // list. Its serial ID is stored as the item's attentionData string.
            teldatiaAd.attentionData = mFuYingBattleList[mCurrentPage * mListLimit + extenItem.num].mSerialID.ToString();
            mFuYingBattleList[mCurrentPage * mListLimit + extenItem.num].selfListNum = (byte)(mCurrentPage * mListLimit + extenItem.num + 1);
        }
    }

    private void OnCompleteIn()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    private void OnCompleteOut(bool iIsMoveIn = true)
    {
        // UpdatePage runs first, so mCurrentPage is already clamped when SetListCount and the
        // index math use it.
        bool limitReset = UpdatePage();
        SetListCount();
        UpdateListContentStatus();

       
        // iIsMoveIn defaults to true, and MoveOutList passes no argument, so the entry animation
        // always follows an exit.
        if (iIsMoveIn || limitReset)
        {
            MoveInList();
        }
    }

    private void MoveInList()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        mSlidSequence.SequenceMovingIn(OnCompleteIn);
    }

    private void MoveOutList()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        // Snaps the slide to its start position before the exit sequence plays. Touch stays off
        // until OnCompleteIn.
        mSlid.MovingToStart(true);
        mSlidSequence.SequenceMovingOut(() => { OnCompleteOut(); });
    }
   
    private bool UpdatePage()
    {
        bool limitReset = false;

        // Example: 12 rows at 5 per page gives ceil(2.4) = 3 pages, and 0 rows gives 0 pages.
        int maxPage = Mathf.CeilToInt((float)(mFuYingBattleList == null ? 0 : listViewTotal) / (float)mListLimit);

        if (maxPage <= 1)
        {
            mObjectList[(int)eObjName.pageLayer].SetActive(false);
        }
        else
        {
            mObjectList[(int)eObjName.pageLayer].SetActive(true);
        }

        // Pulls a page past the end back to the last page. For example, if the list shrinks to 2
        // pages while on page 2, it moves to page 1; with 0 pages it moves to 0.
        if (mCurrentPage > maxPage - 1)
        {
            limitReset = true;
            mCurrentPage = (maxPage <= 0) ? 0 : maxPage - 1;
        }

        // 頁數
        ChangeText(DC.GetGameText(eGameText.DIVIDE, mCurrentPage + 1, maxPage), ref mObjectList[(int)eObjName.progressPage]);
    
        // 按鈕切換
        if (mCurrentPage == 0)
        {
            // On the first page the previous button is hidden and the next button is shown,
            // whatever maxPage is.
            mObjectList[(int)eObjName.prePageBtn].SetActive(false);
            mObjectList[(int)eObjName.nextPageBtn].SetActive(true);
        }
        else
        {
            // On the last page the next button is hidden; on middle pages both buttons show.
            if (mCurrentPage >= maxPage - 1)
            {
                mObjectList[(int)eObjName.prePageBtn].SetActive(true);
                mObjectList[(int)eObjName.nextPageBtn].SetActive(false);
            }
            else
            {
                mObjectList[(int)eObjName.prePageBtn].SetActive(true);
                mObjectList[(int)eObjName.nextPageBtn].SetActive(true);
            }
        }

        return limitReset;
    }
    #endregion
    #region 支援切換語言相關
    /// <summary>
    /// Maps scene object names to eObjName slots; "Global_PageGroup" fills pageLayer. Unknown names
    /// return -1.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "Global_PageGroup":
                return (int)eObjName.pageLayer;
            case "prePageBtn":
                return (int)eObjName.prePageBtn;
            case "nextPageBtn":
                return (int)eObjName.nextPageBtn;
            case "progressPage":
                return (int)eObjName.progressPage;
            case "L_FuYing_nofight":
                return (int)eObjName.nofightLayer;
            default:
                break;
        }
        return -1;
    }
    #endregion
}
