public class GUI_EcoinEnough_SupplyPay : GUICommandBase {
 
    public GUI_EcoinEnough_SupplyPay(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { 
        //商品資訊於購買物品前設置
    }

    /// <summary>
    /// These values are static, so they are shared by every instance and stay set until the next
    /// call to SetBuyProductInfo; if it is never called, Execute sends 0 and 0.
    /// </summary>
    private static int mProductID = 0;
    private static byte mPayType  = 0;

    /// <summary>The pay type set before the purchase (PayType's numbers).</summary>
    public enum eAutoPayType
    {
        Type_AutoPayExchange = PayType.SupplyPay_Type,  //make up what is short with ecoin
    }
    
    //指定於購買物品前
    public static void SetBuyProductInfo(int iProductID, byte iPayType)
    {
        mProductID = iProductID;
        mPayType = iPayType;
    }
    
    public override void Execute(params object[] iArgs)
    {        

        //商品ProductID與PayType需先設定才可以接續購買流程
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(CatTradeBuyCommand).ToString(), mProductID, mPayType);
    }
}
