/*
 * Spends the cat-call E-coin cost, reports the spend to BISDK, and refreshes the special cat shop.
 * It then sets the VIP cat flags and opens the special store through UI_SpecialStore_Enter.
 */
using UnityEngine;

public class UI_SpecialStoreEcoinCallingCommand : ICommand
{
    IDataForGUI dc = DataModule.GetDataCenterForGUI();
	public UI_SpecialStoreEcoinCallingCommand()
	{
	}
	
	public void Execute(params object[] iArgs)
	{
        // The cost is deducted by adding its negation; for example, a cost of 50 passes -50.
        dc.AddECoin(-1 * dc.RequestCatCoinCost);

        BISDK.instance.OnECoinBuyGameItem_SendEvent(dc.GetGameText(eGameText.CATTRADER_CALLING_REQUEST, dc.RequestCatCoinCost), 1, dc.RequestCatCoinCost);

        // The serial ID is set to 1 before the refresh command runs.
        dc.catTraderService.CatSerialID = 1;

        // The refresh receives the special-shop item type as a byte, plus the VipCat_Zeny item's
        // ID.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(CatTradeRefreshCommand).ToString(),
            (byte)QItemType.CatTrader_SpecialShop, dc.GetItemFormSoureData(ItemID.VipCat_Zeny).itemID);
        SafeManager.Instance.Set("isVipCatCalled_Key", 0);
        SafeManager.Instance.Set("isVIPCatFirstMoveIn", true);

        // The store view opens last, after both SafeManager flags are set.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_SpecialStore_Enter).ToString());
	}
}
