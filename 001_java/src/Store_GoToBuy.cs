/*
 * Buys the product stored under Store_Normal_Buy. A shared callback sends PurchaseProductCommand
 * with the billing token and data; for sellType 0 it also shows loading and, on success, reports
 * the payment. Products with sellType 0 start the in-app purchase for platform types 1, 3 and 5,
 * while types 2 and 4 start nothing. Any other sellType skips billing and calls the callback at
 * once as a success with an empty token and data.
 */
#pragma warning disable 219

using UnityEngine;
using System;


public class Store_GoToBuy : ICommand
{
	private IDataForGUI DC;
	private byte channel_platform_type;


	public Store_GoToBuy()
	{
	}

	public void Execute(params object[] iArgs)
	{
        IDataForLogic dc = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
        var tempNpcStruct = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)0);
        string tipsText = (tempNpcStruct == null) ? string.Empty : tempNpcStruct.context;

        DC = DataModule.GetDataCenterForGUI();
        // A product must be stored under Store_Normal_Buy before Execute runs.
        ProductStruct tempProductStruct = SafeManager.Instance.Get("Store_Normal_Buy", null) as ProductStruct;
        channel_platform_type = (byte)DC.storeService.GetBusinesseType();

        Action<bool, string, string> onPurchaseResponse;

        onPurchaseResponse = (_iIsBillingSuccess, _iToken, _iBillingData) =>
        {
            if (_iIsBillingSuccess)
            {
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(PurchaseProductCommand).ToString(), new object[] { tempProductStruct.serialID, _iToken, _iBillingData });

                if (tempProductStruct.sellType == (byte)0)
                {
                    DC.GetDialogController().ShowLoading(tipsText);
                    // The price string is trimmed and parsed as a float, then widened to double;
                    // for example, " 30 " gives 30.
                    SdkSend_PayInfo(tempProductStruct.productidentifier, float.Parse(tempProductStruct.price.Trim()));
                }
            }
            else
            {
                // A failure token longer than 180 characters is cut to its first 180, then sent
                // with billing data "-1".
                if (_iToken.Length > 180) { _iToken = _iToken.Substring(0, 180); }

                // For other sell types, a failed billing sends nothing.
                if (tempProductStruct.sellType == (byte)0)
                {
                    DC.GetDialogController().ShowLoading(tipsText);
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(PurchaseProductCommand).ToString(), new object[] { tempProductStruct.serialID, _iToken, "-1" });
                }
            }
        };




        if (tempProductStruct.sellType == (byte)0)
        {
            BillingModule billingModule = TeldatiaModuleManager.Instance.FindModule<BillingModule>() as BillingModule;
            ServerList tempMemo = BeforeGameManager.instance.GetNowChoiceServer();
            ItemData itemFormSoureData = DC.GetItemFormSoureData(tempProductStruct.itemID);


            switch (channel_platform_type)
            {
                case 1:
                case 3:
                case 5:
                    {
                        IAPIAB_PORPG.instance.PurchaseProduct(tempProductStruct.productidentifier, onPurchaseResponse);
                        break;
                    }
                case 2:
                case 4:
                    break;

            }
        }
        else
        {
            DC.GetDialogController().ShowLoading(tipsText);
            // Reuses the success path, which sends the purchase command but shows no second
            // loading tip and skips the payment report.
            onPurchaseResponse(true, string.Empty, string.Empty);
        }
	}
private void SdkSend_PayInfo(string iProductId, double iDollar_tw)
{          
    //只有android或ios才送Tag
    if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
    {
        return;
    }

    Party_Track_PORPG.instance.Send_PayInfo(iProductId, iDollar_tw); 
}
}



/// <summary>
/// On click, calls OnButtonUpHandle when one is set.
/// </summary>
public class OnButtonUpDelegateBtnLogic : ButtonCustomLogic
{
    public Action OnButtonUpHandle;

    public override void CustomLogic(params object[] iArgs)
    {
        if (OnButtonUpHandle != null)
        {
            OnButtonUpHandle();
        }
    }
}
