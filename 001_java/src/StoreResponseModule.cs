/*
 * Applies store-related server responses to the client's store and currency state. Those responses
 * cover product-list versioning, purchases, serial-code redemption and the month-card queries.
 * OnMessageHandle sends each response type to one handler. Each handler updates
 * dataCenter.storeService, currency or items, and may show a dialog or run a GUI command. It then
 * notifies DataModule. The version handler reports whether the cached product list is stale. When
 * it is, the list handler replaces the list and records its version. Purchase results change both
 * the product entries and the player's ECoin balance.
 */
using UnityEngine;
using System;

//============================================================
// StoreResponseModule();
//============================================================
public class StoreResponseModule : ResponseBaseModule
{
	/// <summary>
	/// 建構子
	/// </summary>
	public StoreResponseModule ()
	{
	}
	/// <summary>
	/// 商城產品列表版本
	/// </summary>
	/// <param name="iSendPacket">要送給server 端的封包</param>
    /// <param name="iResPacket">要送回client端的封包</param>
    private void OnStoreProductListVersion (GamePacket iSendPacket, GamePacket iResPacket)
	{
		StoreProductListVersionResPacket _Res = iResPacket as StoreProductListVersionResPacket;
		// The result is true whenever the server's version differs from the stored one. The new
		// version is stored at once, and the flag tells DataModule listeners that the product list
		// must be fetched again.
		bool _Status = _Res.version != dataCenter.storeService.StoreProductListVersion;
		if (_Status)
		{
			dataCenter.storeService.StoreProductListVersion = _Res.version;
		}
		ModuleMessage (typeof (DataModule), (int)eDataModule.StoreProductListVersion, _Status);
	}

	private void OnStoreProductList (GamePacket iSendPacket, GamePacket iResPacket)
	{
		StoreProductListResPacket _Res = iResPacket as StoreProductListResPacket;
		// The list is replaced as a whole, then SetStoreProductListVersion records that it matches
		// the current version.
		dataCenter.storeService.ProductList = _Res.products;
		dataCenter.storeService.SetStoreProductListVersion ();
		ModuleMessage (typeof (DataModule), (int)eDataModule.GetStoreProductList);
	}

    private void OnPurchaseProduct(GamePacket iSendPacket, GamePacket iResPacket)
    {
        string _Msg = string.Empty;
        string _CallBackName = string.Empty;
        bool _CloseLoading = true;
        PurchaseProductResPacket _Res = iResPacket as PurchaseProductResPacket;
		PurchaseProductPacket _Send = iSendPacket as PurchaseProductPacket;
		// The product is looked up by the serial id of the request before the result is checked,
		// because both the success branches and error -3 change this entry.
		ProductStruct _Product = dataCenter.storeService.GetProduct (_Send.serialID);

		// 算購買商品花費
		Func<int> _GetCostECoin = () => {
			// Products with activityType 5 are priced from effect_value rather than Price, and a
			// negative price counts as 0. For example, a Price of -1 costs 0.
			var price = _Product.activityType == 5 ? 
				_Product.effect_value : _Product.Price;
			return price < 0 ? 0 : (int)price;
		};

		// Code 0 is success and the negative codes are failures. Any code not listed leaves the
		// message empty.
		switch (_Res.errorCode)
		{
			case 0:
			int _SpendECoinAmount = 0;
			switch ((eSellType)_Product.sellType)
			{
				case eSellType.ECoin: 
					dataCenter.vipExp += _Res.exp;
						// In these four store categories an ECoin-type purchase is a top-up: the
						// server returns the bought currency as items[0].
						if (dataCenter.storeService.GetBusinesseType () == (int)eStoreCategory.VIPCategory ||
						    dataCenter.storeService.GetBusinesseType () == (int)eStoreCategory.ECoinCategory ||
						    dataCenter.storeService.GetBusinesseType () == (int)eStoreCategory.VIPCustomService ||
						    dataCenter.storeService.GetBusinesseType () == (int)eStoreCategory.ExchangeCategory)
					{
						_Msg = dataCenter.GetGameText (eGameText.MSG_C_PURCHASE_SUCCESSFUL);
						_Msg += dataCenter.GetGameText (eGameText.MSG_C_GOT_ITEM, 
                            _Res.items[0].detail.name, "x" + _Res.items[0].amount);

						// The amount is moved out of the item before the item is added, so the
						// currency is credited once, through AddECoin. For example, an amount of
						// 300 gives AddECoin(300) and adds the item with amount 0.
						_SpendECoinAmount = _Res.items [0].amount;
						_Res.items [0].amount = 0;
						if (_Product.isbilling == 0)
						{
							//更新商品[首次充值]為已儲值
							_Product.isbilling = 1;
						}
					}
					else
					{
						_Msg = dataCenter.GetGameText (eGameText.PLEASE_WAIT);
					}


					// The first top-up of any kind sets the VIP first-charge flag.
					if (dataCenter.vipService.isBilling == 0)
					{
						//更新貴賓狗[首次充值]為已儲值
						dataCenter.vipService.isBilling = 1;
					}
					// The product, possibly with isbilling now set to 1, is written back so the
					// store shows it as already charged.
					dataCenter.storeService.SetProduct (_Product);
					if (dataCenter.storeService.GetBusinesseType () == (int)eStoreCategory.VIPCategory ||
					    dataCenter.storeService.GetBusinesseType () == (int)eStoreCategory.ECoinCategory ||
					    dataCenter.storeService.GetBusinesseType () == (int)eStoreCategory.VIPCustomService ||
					    dataCenter.storeService.GetBusinesseType () == (int)eStoreCategory.ExchangeCategory)
					{

						dataCenter.AddECoin (_SpendECoinAmount, false);
						dataCenter.itemService.AddItems (new Item[] { _Res.items[0] });
					}
					// After an ECoin purchase the month-card details are requested again.
					TeldatiaGUIManager.Instance.GetCommandSys().
						Execute(typeof(GetMonthCardDeitalCommand).ToString());
					break;
				case eSellType.Store: 
					_Msg = dataCenter.GetGameText (eGameText.MSG_C_PURCHASE_SUCCESSFUL);
                    _Msg += dataCenter.GetGameText(
                        eGameText.MSG_C_GOT_ITEM, 
                        _Res.items[0].detail.name, "x" + _Res.items[0].amount);

                    // _SpendECoinAmount starts at 0 here, so it becomes the negative cost. For
                    // example, a Price of 80 gives AddECoin(-80).
                    _SpendECoinAmount -= _GetCostECoin();

					// For limited products effect_value holds the remaining stock. Limit type 2
					// takes the count from the server, and any other type subtracts one locally.
					if (_Product.IsLimitAmount)
					{
						if (_Product.limit_type == 2)
						{
							_Product.effect_value = _Res.amount;
						}
						else
						{
							_Product.effect_value -= 1;
						}
						dataCenter.storeService.SetProduct (_Product);
					}
					dataCenter.AddECoin (_SpendECoinAmount, false);
					dataCenter.itemService.AddItems (new Item[] { _Res.items[0] });
					int _cost = _GetCostECoin();
					BISDK.instance.OnECoinBuyGameItem_SendEvent (
						dataCenter.GetItemFormSoureData (
							_Product.itemID).name, 1, _cost);
					break;
				case eSellType.VIPGift: 
					_Msg = dataCenter.GetGameText (eGameText.MSG_C_RECEIVE_SUCCESSFUL);
                    _Msg += dataCenter.GetGameText(
                        eGameText.MSG_C_GOT_ITEM, 
                        _Res.items[0].detail.name, "x" + _Res.items[0].amount);

					// The VIP gift branch charges and updates stock exactly like a Store purchase;
					// only the success text differs.
					_SpendECoinAmount -= _GetCostECoin();
					if (_Product.IsLimitAmount)
					{
						if (_Product.limit_type == 2)
						{
							_Product.effect_value = _Res.amount;
						}
						else
						{
							_Product.effect_value -= 1;
						}
						dataCenter.storeService.SetProduct (_Product);
					}
					dataCenter.AddECoin (_SpendECoinAmount, false);
					dataCenter.itemService.AddItems (new Item[] { _Res.items[0] });
					int _cost2 = _GetCostECoin();
					BISDK.instance.OnECoinBuyGameItem_SendEvent (
						dataCenter.GetItemFormSoureData (
							_Product.itemID).name, 1, _cost2);
					break;
			}	

            // 更新VIP頁面資料
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eVIPEventMessage.UpdateVIPDailyState);

			// On success, closing the dialog runs the GUIStoreUpdateVip command.
			_CallBackName = typeof(GUIStoreUpdateVip).ToString ();
			break;
            case -1: //商品編號不存在
                // For an unknown product id the loading screen stays open, and closing the dialog
                // runs StoreProductListVersionCommand to check the product list again.
                _CloseLoading = false;
                _Msg = dataCenter.GetGameText(eGameText.MSG_C_PURCHASE_FAIL_ITEM_ID_UNAVAILABLE);
                _CallBackName = typeof(StoreProductListVersionCommand).ToString();
                break;
            case -2: //商品已下架
                // A product taken off sale is removed from the local list.
                dataCenter.storeService.RemoveProduct(_Send.serialID, true);
                _Msg = dataCenter.GetGameText(eGameText.MSG_C_PURCHASE_FAIL_OVERDUE);
                break;
            case -3: //商品已售完
                // A sold-out product gets a stock of 0 so it shows as unavailable.
                _Product.effect_value = 0;
                dataCenter.storeService.SetProduct(_Product);
                _Msg = dataCenter.GetGameText(eGameText.MSG_C_PURCHASE_FAIL_OUT_OF_STOCK);
                break;
            case -4:
                _Msg = dataCenter.GetGameText(eGameText.MSG_C_PURCHASE_FAIL_ECOIN_NOT_ENOUGH);
                break;
            case -5:
                _Msg = dataCenter.GetGameText(eGameText.MSG_C_PURCHASE_FAIL_INSUFFICIENT_VIP_LEVEL);
                break;
            case -6:
                _Msg = dataCenter.GetGameText(eGameText.MSG_C_PURCHASE_FAIL_AUTHENTICATION_FAIL);
                break;
            case -7:
                _Msg = dataCenter.GetGameText(eGameText.CANCEL_PAYMENT);
                break;
            case -8:
                _Msg = dataCenter.GetGameText(eGameText.CANCEL_PAYMENT);
                break;
        }

        // The product button counter is reset after every result, success or failure.
        dataCenter.storeService.productBtnNum = 0;

        if (_CloseLoading)
            dataCenter.GetDialogController().CloseLoading();
        
        dataCenter.GetDialogController().ShowDialog(
			string.Empty, _Msg, dataCenter.GetGameText (eGameText.CONFIRM), 
			_CallBackName);

        // Both notifications are sent for every result code, along with the error code and the
        // serial id.
        ModuleMessage(typeof(DataModule), (int)eDataModule.UpdateGoods);
		ModuleMessage (typeof (DataModule), (int)eDataModule.PurchaseProduct, _Res.errorCode, _Send.serialID);
	}

	private void OnEnterStoreSerialNumber (GamePacket iSendPacket, GamePacket iResPacket)
	{
		EnterStoreSerialNumberResPacket _Res = iResPacket as EnterStoreSerialNumberResPacket;
		// The loading screen closes before the result is read, so every branch starts with it
		// gone.
		dataCenter.GetDialogController ().CloseLoading ();
		switch (_Res.errorCode)
		{
			case 0://true
				string _CallBackName = string.Empty;
				bool _IsGetVip = false;
				// A redeemed code grants either an item (positive item id) or a soul card
				// (positive card id). The item branch is checked first.
				if (_Res.items.id > 0)
				{
					dataCenter.AddItems (new Item[] { _Res.items });

					TeldatiaGUIManager.Instance.GetCommandSys ().
						Execute (typeof (GUI_Global_SixFrameBox).ToString (),
							new Item[]{_Res.items}, null, null, 
							typeof (DialogMsg_ChangeToItem).ToString ());
					// This one item id sets _IsGetVip, which selects GUIStoreUpdateVip as the
					// callback name.
					if (_Res.items.id == 500002)
					{
						_IsGetVip = true;
					}
				}
				else if (_Res.soulCard.id > 0)
				{
					dataCenter.soulCardService.AddSoulCard (_Res.soulCard);
					SafeManager.Instance.Set ("Command_Use_Str", 
                        dataCenter.GetGameText (eGameText.CHANGE_TO_PIECE, _Res.soulCard.detail.sellPrice));

					TeldatiaGUIManager.Instance.GetCommandSys ().
						Execute (typeof (GUI_Global_SixFrameBox).ToString (),
							null, null, new SoulCard[]{_Res.soulCard}, 
							typeof (DialogMsg_ChangeToItem).ToString ());
				}
				_CallBackName = _IsGetVip ? typeof (GUIStoreUpdateVip).ToString () : string.Empty;
				SafeManager.Instance.Set ("Command_Use_Str", dataCenter.GetGameText (
                    eGameText.MSG_C_REDEEM_SUCCESSFUL));
				break;
			// Code 1 adds the returned item and sets the CHANGE_TO_PIECE text with the item
			// amount.
			case 1:
				if (_Res.items.id > 0)
				{
					dataCenter.AddItems (new Item[] { _Res.items });
					TeldatiaGUIManager.Instance.GetCommandSys ().
						Execute (typeof (GUI_Global_SixFrameBox).ToString (),
							new Item[]{_Res.items}, null, null, 
							typeof (DialogMsg_ChangeToItem).ToString ());
					SafeManager.Instance.Set ("Command_Use_Str", dataCenter.GetGameText (
                        eGameText.CHANGE_TO_PIECE, _Res.items.amount));
				}
				break;
			// Code 2 shows the equipment and sets text saying it was sent by mail. Nothing is
			// added to local data here.
			case 2:
				TeldatiaGUIManager.Instance.GetCommandSys ().
					Execute (typeof (GUI_Global_SixFrameBox).ToString (),
						null, new Equip[]{_Res.equip}, null, typeof (DialogMsg_ChangeToItem).ToString ());
				SafeManager.Instance.Set ("Command_Use_Str", dataCenter.GetGameText (
                    eGameText.EXCHANGE_EQUIP_GET_MAIL));
				break;
			// Negative codes only show a failure dialog. DataModule is notified of every code
			// below.
			case -1:
				dataCenter.GetDialogController ().ShowDialog (
					string.Empty, dataCenter.GetGameText (eGameText.MSG_C_REDEEM_FAIL_INVALID_CODE),
					dataCenter.GetGameText (eGameText.CONFIRM));
				break;
			case -2:
				dataCenter.GetDialogController ().ShowDialog (string.Empty,
					dataCenter.GetGameText (eGameText.MSG_C_REDEEM_FAIL_ALREADY_BEEN_REDEEMED),
					dataCenter.GetGameText (eGameText.CONFIRM));
				break;
			case -3:
                dataCenter.GetDialogController().ShowDialog(
					string.Empty, dataCenter.GetGameText (eGameText.MSG_C_REDEEM_FAIL_OVERDUE),
					dataCenter.GetGameText (eGameText.CONFIRM));
				break;
			case -4:
				dataCenter.GetDialogController ().ShowDialog (string.Empty,
					dataCenter.GetGameText (eGameText.MSG_C_REDEEM_FAIL_OUT_OF_STOCK),
					dataCenter.GetGameText (eGameText.CONFIRM));
				break;
            case -5:
                dataCenter.GetDialogController().ShowDialog(string.Empty,
                    dataCenter.GetGameText(eGameText.MSG_C_THIS_ACCOUNT_JUST_GET_REWARD),
                    dataCenter.GetGameText(eGameText.CONFIRM));
                break;
            case -6:
                dataCenter.GetDialogController().ShowDialog(string.Empty,
                    dataCenter.GetGameText(eGameText.CARD_PACK_SPACE_FULL),
                    dataCenter.GetGameText(eGameText.CONFIRM));
                break;
        }

        ModuleMessage(typeof(DataModule), (int)eDataModule.EnterStoreSerialNumber, _Res.errorCode);
    }

	/// <summary>
	/// 取得月卡剩餘天數
	/// </summary>
	/// <param name="iSendPacket">要送給server 端的封包</param>
	/// <param name="iResPacket">要送回client端的封包</param>
	private void OnGetMonthCardDeital (GamePacket iSendPacket, GamePacket iResPacket)
	{
		GetMonthCardDeitalResPacket _Res = (iResPacket as GetMonthCardDeitalResPacket);
		dataCenter.storeService.lastDays = _Res.lastDays;
		dataCenter.storeService.isReceive = _Res.isReceive;   
        dataCenter.storeService.isPurchase = _Res.isPurchase;
		//刷新月卡產品首次加值資料
		byte[] _firstBillingData = new byte[5];
		// Index 0 is fixed at 0 so that indices 1 to 4 line up with isBilling1 to isBilling4.
		_firstBillingData [0] = 0;
		_firstBillingData [1] = _Res.isBilling1;
		_firstBillingData [2] = _Res.isBilling2;
		_firstBillingData [3] = _Res.isBilling3;
		_firstBillingData [4] = _Res.isBilling4;
		dataCenter.storeService.firstBillingData = _firstBillingData;

		ModuleMessage (typeof (DataModule), (int)eDataModule.GetMonthCardDeital);
	}

	/// <summary>
	/// 取得月卡 一次性領取鑽石
	/// </summary>
	/// <param name="iSendPacket">要送給server 端的封包</param>
	/// <param name="iResPacket">要送回client端的封包</param>
	private void OnGetMonthCardProduct (GamePacket iSendPacket, GamePacket iResPacket)
	{
		GetMonthCardProductResPacket _Res = iResPacket as GetMonthCardProductResPacket;
		dataCenter.GetDialogController ().CloseLoading ();
		string _Msg = string.Empty;
		int _DiamondNum = 0;
		switch (_Res.errorCode)
		{
			case 0: 
				// The diamond count is saved before the item amount is cleared, so the message and
				// AddECoin both use the real number.
				_DiamondNum = _Res.item [0].amount;
				_Res.item [0].amount = 0;
				_Msg = dataCenter.GetGameText (eGameText.MSG_C_RECEIVE_SUCCESSFUL);
                _Msg += dataCenter.GetGameText(
                    eGameText.MSG_C_GOT_ITEM, 
                    _Res.item[0].detail.name, "x" + _DiamondNum);
				dataCenter.AddECoin (_DiamondNum, false);
				dataCenter.GetDialogController ().ShowDialog (
					string.Empty, _Msg, dataCenter.GetGameText (eGameText.CONFIRM));
				// IsGetReceive is set only on success. Code 1 just shows the failure dialog.
				dataCenter.storeService.IsGetReceive = true;
				break;
			case 1:
				dataCenter.GetDialogController ().ShowDialog (
					string.Empty, dataCenter.GetGameText (eGameText.MSG_C_RECEIVE_FAILED), 
					dataCenter.GetGameText (eGameText.CONFIRM));
				break;
		}

		ModuleMessage (typeof (DataModule), (int)eDataModule.GetMonthCardProduct, _Res.errorCode);
	}

    /// <summary>
    /// 取得購買狀態
    /// </summary>
    /// <param name="iSendPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnGetMonthCardState(GamePacket iSendPacket, GamePacket iResPacket)
    {
        GetMonthCardStateResPacket _Res = iResPacket as GetMonthCardStateResPacket;
        // The server's coolDownTime is stored unchanged as unlockTimeForUC.
        dataCenter.storeService.unlockTimeForUC = _Res.coolDownTime;
        ModuleMessage (typeof (DataModule), (int)eDataModule.GetMonthCardState);
    }
	
	#region Message
	/// <summary>
	/// 此 Module 現在能處理哪些訊息
	/// </summary>
	/// <param name="iPacketType">封包類型</param>
	/// <param name="iSendPacket">要送給server 端的封包</param>
	/// <param name="iResPacket">被server端回應回來要給client端的封包</param>
	protected override void OnMessageHandle (PacketType iPacketType, 
		GamePacket iSendPacket, GamePacket iResPacket)
	{
		// Response types not listed here are ignored.
		switch (iPacketType)
		{
            case PacketType.StoreProductListVersionResPacket:
				OnStoreProductListVersion (iSendPacket, iResPacket);
				break;
			case PacketType.StoreProductListResPacket:
				OnStoreProductList (iSendPacket, iResPacket);
				break;
			case PacketType.PurchaseProductResPacket:
				OnPurchaseProduct (iSendPacket, iResPacket);
				break;
			case PacketType.EnterStoreSerialNumberResPacket:
				OnEnterStoreSerialNumber (iSendPacket, iResPacket);
				break;
			case PacketType.GetMonthCardDeitalResPacket:
				OnGetMonthCardDeital (iSendPacket, iResPacket);
				break;
			case PacketType.GetMonthCardProductResPacket: 
				OnGetMonthCardProduct (iSendPacket, iResPacket);
				break;
		    case PacketType.GetMonthCardStateResPacket:
			    OnGetMonthCardState (iSendPacket, iResPacket);
				break;
			default:
                break;
        }
    }
	#endregion
}
