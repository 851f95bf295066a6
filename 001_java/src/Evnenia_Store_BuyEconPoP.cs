/*
 * Fills a purchase popup for the store product chosen by storeService.productSerialID: currency
 * labels, the amount, the value granted including any first-purchase bonus, the price and a gem
 * icon. The yes button gets an ItemReviewBtnLogic aimed at the store with this product, plus a
 * button-up handler that changes to the V_Store__TPop1 view. Nothing is refreshed or released
 * after DoStart.
 */
using UnityEngine;

public class Evnenia_Store_BuyEconPoP : Evnenia_Base_Display, IDataCenterAdhesives
{
    //========================================================================
    #region 列舉
    public enum eObjName : int
    {
        None = -1,
        Text0,
        Text1,
        Text2,
        TextNun0,
        TextNun1,
        TextNun2,
        icon,
        yesBtn,
        btnText,
        btnTextShadow,
        MAX
    }
    #endregion

    //========================================================================
    #region 字串所對應到的列舉
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "Text0": return (int)eObjName.Text0;
            case "Text1": return (int)eObjName.Text1;
            case "Text2": return (int)eObjName.Text2;
            case "TextNun0": return (int)eObjName.TextNun0;
            case "TextNun1": return (int)eObjName.TextNun1;
            case "TextNun2": return (int)eObjName.TextNun2;

            case "icon": return (int)eObjName.icon;
            case "yesBtn": return (int)eObjName.yesBtn;
            case "btnText": return (int)eObjName.btnText;
            case "btnTextShadow": return (int)eObjName.btnTextShadow;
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

        // The product is read once here. DisplayStatic uses it for all texts and for the buy
        // logic.
        mProduct = DC.storeService.GetProduct(DC.storeService.productSerialID);

        DisplayStatic();
    }

    //========================================================================
    //刷新畫面參考用
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    //========================================================================

    public void DoDestroy()
    {

    }

    private void DisplayStatic()
    {
        ChangeText(DC.GetGameText(eGameText.BUY), ref mObjectList[(int)eObjName.btnText]);
        ChangeText(DC.GetGameText(eGameText.BUY), ref mObjectList[(int)eObjName.btnTextShadow]);
        ChangeText(DC.GetGameText(eGameText.ECOIN), ref mObjectList[(int)eObjName.Text0]);
        ChangeText(DC.GetGameText(eGameText.PRESENT), ref mObjectList[(int)eObjName.Text1]);
        int iEffectValue = 0;

        // 二次儲值 > 修改遊戲獲得之數值
        iEffectValue = mProduct.effect_value;

        // The flag byte at firstbilling_index is read only when the array is non-empty and the
        // index is between 1 and Length - 1. A flag of 0 adds the purchased amount to the granted
        // value. Example: amount 100 and effect_value 110 with flag 0 shows 210; any other flag,
        // or an index of 0, shows 110.
        byte[] iAry = DC.storeService.firstBillingData;

        if (iAry != null && iAry.Length > 0 && mProduct.firstbilling_index > 0 && mProduct.firstbilling_index < iAry.Length)
        {
            byte stata = iAry[mProduct.firstbilling_index];

            if (stata != 0)
            {
                iEffectValue = mProduct.effect_value;
            }
            else
            {
                iEffectValue = mProduct.effect_value + mProduct.amount;
            }
        }

        ChangeText(DC.GetGameText(eGameText.CURRENCY), ref mObjectList[(int)eObjName.Text2]);
        ChangeText(mProduct.amount.ToString(), ref mObjectList[(int)eObjName.TextNun0]);
        ChangeText(iEffectValue.ToString(), ref mObjectList[(int)eObjName.TextNun1]);
        ChangeText(mProduct.price, ref mObjectList[(int)eObjName.TextNun2]);

        // The icon name counts from 1, so productBtnNum 0 loads "Store_Card_Gem1".
        TeldatiaThread.Start(ChangeIconList(
            new string[] { "Store_Card_Gem" + (DC.storeService.productBtnNum + 1) },
            new GameObject[] { mObjectList[(int)eObjName.icon] },
            true));

        // The buy logic and the view change are both added to the same yes button object.
        mBuyBtnLogic = this.AddComponent<ItemReviewBtnLogic>(mObjectList[(int)eObjName.yesBtn]);
        mBuyBtnLogic.Target = ItemReviewBtnLogic.eTarget.Store;
        mBuyBtnLogic.ProductStruct = mProduct;

        OnButtonUpDelegateBtnLogic iDel = this.AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.yesBtn]);
        iDel.OnButtonUpHandle = () =>
        {
            TeldatiaGUIManager.Instance.ChangeView("TPop1", string.Empty, string.Empty, "Store", "V_Store__TPop1");
        };
    }
}
