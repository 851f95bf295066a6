/*
 * Fills a month-card purchase popup for storeService.productSerialID and enables or disables its
 * buy button based on storeService.isPurchase. The button state is set in DoStart and again
 * whenever a month-card detail or state response arrives; the message handler is added in DoStart
 * and removed in DoDestroy. For the BlackMall business type, the yes button runs the
 * Store_GoToOtherBuy command instead of getting an ItemReviewBtnLogic. Both paths then change to
 * V_Store__TPop2.
 */
using UnityEngine;

public class Evnenia_Store_BuyMonthCardPoP : Evnenia_Base_Display, IDataCenterAdhesives
{
    //========================================================================
    #region 列舉
    public enum eObjName : int
    {
        None = -1,
        yesBtn,
        btnText,
        btnTextShadow,
        noBtnBg,
        yesBtnBg,
        close,
        MAX
    }
    #endregion

    //========================================================================
    #region 字串所對應到的列舉
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "yesBtn": return (int)eObjName.yesBtn;
            case "btnText": return (int)eObjName.btnText;
            case "btnTextShadow": return (int)eObjName.btnTextShadow;
            case "noBtnBg": return (int)eObjName.noBtnBg;
            case "yesBtnBg": return (int)eObjName.yesBtnBg;
            case "close": return (int)eObjName.close;
            default: return (int)eObjName.None;
        }
    }
    #endregion
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    private ProductStruct mProduct;
    private ItemReviewBtnLogic mBuyBtnLogic;
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, string.Empty, null);
        FindGameObject(ref mObjectList, iTargetObject);

        DC.OnMessageHandle += OnMessageHandle;

        mProduct = DC.storeService.GetProduct(DC.storeService.productSerialID);

        staicBtn();
        SetBtnGroups();
    }

    //========================================================================
    //刷新畫面參考用
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        UpdateBtnGroups();
    }

    //========================================================================

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
    }

    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        // Both month-card responses re-run SetBtnGroups so the button reflects the latest
        // isPurchase.
        if (iMsgCode == (int)eMsgCode.GetMonthCardDeitalRes || iMsgCode == (int)eMsgCode.GetMonthCardStateRes)
        {
            SetBtnGroups();
        }
    }

    //========================================================================
    //靜態資料設定
    private void staicBtn()
    {

        // The business type is read once here to decide whether to attach ItemReviewBtnLogic. The
        // click handler below reads it again at click time.
        if (DC.storeService.GetBusinesseType() != (int)eStorerBusinessType.BlackMall)
        {
            mBuyBtnLogic = this.AddComponent<ItemReviewBtnLogic>(mObjectList[(int)eObjName.yesBtn]);
            mBuyBtnLogic.Target = ItemReviewBtnLogic.eTarget.Store;
            mBuyBtnLogic.ProductStruct = mProduct;
        }

        OnButtonUpDelegateBtnLogic iDel = this.AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.yesBtn]);
        iDel.OnButtonUpHandle = () =>
        {
            if (DC.storeService.GetBusinesseType() == (int)eStorerBusinessType.BlackMall)
            {
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(Store_GoToOtherBuy).ToString());
            }

            TeldatiaGUIManager.Instance.ChangeView("TPop2", string.Empty, string.Empty, "Store", "V_Store__TPop2");
        };

        OnButtonUpDelegateBtnLogic iCloseDel = this.AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.close]);
        iCloseDel.OnButtonUpHandle = () =>
        {
            //清除上一个页面留下来的暂存资料
            DC.storeService.productBtnNum = 0;
        };
    }

    //========================================================================
    private void SetBtnGroups()
    {
        // Runs on start and on each month-card response. It first resets the button to its enabled
        // look, so every run starts from the same state.
        ChangeText(DC.GetGameText(eGameText.BUY), ref mObjectList[(int)eObjName.btnText]);
        ChangeText(DC.GetGameText(eGameText.BUY), ref mObjectList[(int)eObjName.btnTextShadow]);

        mObjectList[(int)eObjName.yesBtnBg].SetActive(true);
        mObjectList[(int)eObjName.noBtnBg].SetActive(false);
        mObjectList[(int)eObjName.yesBtn].GetComponent<BoxCollider>().enabled = true;

        // An isPurchase of 1 hides the yes background and turns off the button's BoxCollider, so
        // it takes no taps; noBtnBg keeps the hidden state set above. Any other value leaves the
        // button enabled.
        if (DC.storeService.isPurchase == 1)
        {
            mObjectList[(int)eObjName.yesBtnBg].SetActive(false);
            mObjectList[(int)eObjName.yesBtn].GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            mObjectList[(int)eObjName.yesBtnBg].SetActive(true);
            mObjectList[(int)eObjName.noBtnBg].SetActive(false);
            mObjectList[(int)eObjName.yesBtn].GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void UpdateBtnGroups()
    {
    }
}
