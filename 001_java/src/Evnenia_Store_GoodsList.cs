/*
 * Shows one page of store products at a time and pages through them with previous and next
 * buttons. DoStart reads the page size from the attention data and wires the buttons. DoGetMethod
 * is called repeatedly: it loads the product list once the shared "Store_Page_Type" value becomes
 * 1, and it runs a short delayed reload after a product-list response. Every page change goes
 * through MoveOutList, whose out-animation callback OnCompleteOut recomputes the page bar, the
 * slot count and the slot serial IDs and then calls MoveInList. Touch stays off from the start of
 * the out-animation until the in-animation finishes.
 */
using System;
using UnityEngine;
using ZalleBex.CollectionDesign4._60;

/// <summary>
/// Evnenia store goods list.
/// </summary>
public class Evnenia_Store_GoodsList : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Indexes into mObjectList. GetEnumFromString maps child object names onto these values, and
    /// MAX sizes the array.
    /// </summary>
    private enum eObjName
    {
        None = -1, pageLayer,
        prePageBtn, nextPageBtn,
        progressPage, MAX
    }

    /// <summary>
    /// Zero-based page index. The page buttons move it by one, and UpdatePage clamps it back to the
    /// last page.
    /// </summary>
    private int mCurrentPage;
    /// <summary>
    /// Products per page, always at least 1 after SetListLimit.
    /// </summary>
    private int mListLimit;
    /// <summary>
    /// 0:ECoin 1:Store
    /// </summary>
    private int mESellType = -1;
    private ProductStruct[] mProductList = new ProductStruct[0];
    /// <summary>
    /// Seconds to wait after a StoreProductListRes message before the list is reloaded. Each new
    /// response restarts the count.
    /// </summary>
    private const float mWaitUpdateListTime = 0.3f;
    private float mWaitUpdateListTemp;
    private bool mIsWaitUpdateList;
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// SetListCount writes its slot count here, and UpdateListContentStatus reads its
    /// externObjects.
    /// </summary>
    private TeldatiaLayerSlideAndExtern mSlid;
    /// <summary>
    /// Plays the list's out and in animations and calls back when each one finishes.
    /// </summary>
    private TeldatiaLayerSequence mSlidSequence;

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // SetUpData runs first. SetListLimit must come before UpdatePage, because the page count
        // divides by mListLimit. mProductList is still empty here, so the first UpdatePage finds
        // zero pages and hides the page layer.
        SetUpData(iDataCenter);
        SetListLimit(iAttentionData);
        FindGameObject(ref mObjectList, iTargetObject);
        mSlid = iTargetObject.GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
        mSlidSequence = iTargetObject.GetComponentInChildren<TeldatiaLayerSequence>();
        UpdatePage();
        SetBtnLogic();
        // DoDestroy removes this handler again.
        DC.OnMessageHandle += OnMessageHandle;
    }


    private void SetBtnLogic()
    {
        // Each button moves the page by one and runs the out/in cycle. OnCompleteOut then
        // refreshes the buttons, so a page past the end is clamped back and the list still
        // animates in.
        OnButtonUpDelegateBtnLogic lgc = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.prePageBtn]);
        lgc.OnButtonUpHandle = () =>
        {
            mCurrentPage--;
            MoveOutList();
        };
        lgc = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.nextPageBtn]);
        lgc.OnButtonUpHandle = () =>
        {
            mCurrentPage++;
            MoveOutList();
        };
    }

    private void SetListLimit(string iAttentionData)
    {
        // Matches "listlimit=" without regard to case and parses what follows its 10 characters;
        // for example "foo,ListLimit=6" gives 6. A later entry overrides an earlier one, and
        // int.Parse throws on a value that is not a number.
        string[] sp = iAttentionData.Split(',');
        foreach (string item in sp)
        {
            if (item.ToLower().StartsWith("listlimit="))
            {
                mListLimit = int.Parse(item.Substring(10));
            }
        }
        // A missing, zero or negative limit falls back to 1 item per page.
        if (mListLimit <= 0)
        {
            mListLimit = 1;
        }
    }

    private void UpdateProductList(bool iIsCheck = false)
    {
        mProductList = DC.storeService.GetProduct((eSellType)mESellType);
        // With iIsCheck, ActivityTimeWithCheck(false) runs on every product and the service is
        // queried again, so the kept array is the one fetched after those checks.
        if (iIsCheck)
        {
            foreach (ProductStruct item in mProductList)
            {
                item.ActivityTimeWithCheck(false);
            }
            mProductList = DC.storeService.GetProduct((eSellType)mESellType);
        }
    }

    private void SetListCount()
    {
        // A full page gets mListLimit slots and the last partial page gets the remainder. Example:
        // with 7 products, a limit of 3 and page 2, 3*3=9 is more than 7, so 7-6 gives 1 slot.
        if ((mCurrentPage + 1) * mListLimit > mProductList.Length)
        {
            mSlid.exampleExternObjectCount = mProductList.Length - mListLimit * mCurrentPage;
        }
        else
        {
            mSlid.exampleExternObjectCount = mListLimit;
        }
        mSlid.SetExternObjectPosition();
    }

    private void UpdateListContentStatus()
    {
        // Each slot's num is its position on the page, so the product index is page*limit+num;
        // page 1, limit 3, num 2 selects product 5. The index stays in range only while
        // externObjects holds no more slots than SetListCount set.
        GameObject[] externObjects = mSlid.externObjects;
        foreach (GameObject item in externObjects)
        {
            TeldatiaExtenGameItemBase extGmItem = item.GetComponent<TeldatiaExtenGameItemBase>();
            TeldatiaAdhesives evnenia = item.GetComponent<TeldatiaAdhesives>();
            evnenia.attentionData = mProductList[mCurrentPage * mListLimit + extGmItem.num].serialID.ToString();
        }
    }

    private void OnCompleteIn()
    {
        // Turns touch back on after MoveInList disabled it.
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    private void OnCompleteOut(bool iIsMoveIn = true)
    {
        // Runs after the out-animation, or directly on the first load. With iIsMoveIn false (the
        // quiet refresh from DoGetMethod), the list animates in again only if UpdatePage had to
        // clamp the page.
        bool pChange = UpdatePage();
        SetListCount();
        UpdateListContentStatus();
        if (iIsMoveIn || pChange)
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
        // Resets the slide to its start before animating out. The callback then refills the list
        // and brings it back in.
        mSlid.MovingToStart();
        mSlidSequence.SequenceMovingOut(() => { OnCompleteOut(); });
    }

    /// <summary>
    /// 如果是假設當前頁數為1 -> 2不會改變，但 3 -> 2則會 -> return true如果改變
    /// </summary>
    /// <returns></returns>
    private bool UpdatePage()
    {
        bool isResetIn = false;
        // The conditional has type float, so this is float division before rounding up. Example: 7
        // products at a limit of 3 gives 2.33 and so 3 pages. An empty or null list gives 0 pages.
        int pageCount = Mathf.CeilToInt((mProductList == null ? 0f : mProductList.Length) / mListLimit);
        if (pageCount <= 1)
        {
            mObjectList[(int)eObjName.pageLayer].SetActive(false);
        }
        else
        {
            mObjectList[(int)eObjName.pageLayer].SetActive(true);
        }
        // A page past the end is clamped to the last page, or to 0 when there are no pages, and
        // the change is reported.
        if (mCurrentPage > pageCount - 1)
        {
            isResetIn = true;
            mCurrentPage = pageCount <= 0 ? 0 : pageCount - 1;
        }
        // Shows the one-based page number over the page count; on an empty list that is 1 over 0.
        ChangeText(DC.GetGameText(eGameText.DIVIDE, mCurrentPage + 1, pageCount),
            ref mObjectList[(int)eObjName.progressPage], false);
        // The first-page test runs before the last-page test. So with one page or none, the
        // previous button is hidden and the next button is shown.
        if (mCurrentPage == 0)
        {
            mObjectList[(int)eObjName.prePageBtn].SetActive(false);
            mObjectList[(int)eObjName.nextPageBtn].SetActive(true);
            return isResetIn;
        }
        else if (mCurrentPage >= pageCount - 1)
        {
            mObjectList[(int)eObjName.prePageBtn].SetActive(true);
            mObjectList[(int)eObjName.nextPageBtn].SetActive(false);
            return isResetIn;
        }
        mObjectList[(int)eObjName.prePageBtn].SetActive(true);
        mObjectList[(int)eObjName.nextPageBtn].SetActive(true);
        return isResetIn;
    }

    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "pageLayer":
                return (int)eObjName.pageLayer;
            case "prePageBtn":
                return (int)eObjName.prePageBtn;
            case "nextPageBtn":
                return (int)eObjName.nextPageBtn;
            case "progressPage":
                return (int)eObjName.progressPage;
        }
        return (int)eObjName.None;
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Only a change to type 1 is acted on. The title's Store tab writes 1, the other tabs
        // write -1, and a missing key reads as -1.
        int page = (int)SafeManager.Instance.Get("Store_Page_Type", -1);
        if (page != mESellType && page == 1)
        {
            mCurrentPage = 0;
            int pPrePage = mESellType;
            mESellType = page;
            UpdateProductList(true);
            // On the first load nothing is on screen yet, so the list is built and brought in
            // without an out-animation.
            if (pPrePage == -1)
            {
                OnCompleteOut();
            }
            else
            {
                MoveOutList();
            }
        }

        // Once more than 0.3 s has passed since the latest StoreProductListRes, the list is
        // fetched again and redrawn in place, without a forced in-animation.
        if (mIsWaitUpdateList)
        {
            mWaitUpdateListTemp += Time.deltaTime;
            if (mWaitUpdateListTemp > mWaitUpdateListTime)
            {
                mIsWaitUpdateList = false;
                UpdateProductList();
                OnCompleteOut(false);
            }
        }
    }

    public void DoDestroy()
    {
        // Removing the key makes the next opened store read -1 again.
        SafeManager.Instance.Remove("Store_Page_Type");
        DC.OnMessageHandle -= OnMessageHandle;
    }

    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if ((eMsgCode)iMsgCode == eMsgCode.GUIStoreUpdateProduct)
        {
            // Reacts only once a sell type of 0 or 1 is set. It then returns to the first page and
            // animates the refreshed list.
            if (mESellType == 0 || mESellType == 1)
            {
                mCurrentPage = 0;
                UpdateProductList();
                MoveOutList();
            }
        }
        else if ((eMsgCode)iMsgCode == eMsgCode.StoreProductListRes)
        {
            // Starts or restarts the delay that DoGetMethod counts.
            mWaitUpdateListTemp = 0;
            mIsWaitUpdateList = true;
        }
    }
}
