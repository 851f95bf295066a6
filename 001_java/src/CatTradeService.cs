/*
 * Keeps the client-side state of the cat trader shop. Configuration tables are loaded once in
 * InitService. The server's shop response fills three parallel lists in product order: menu
 * entries, goods received and goods paid, so one index addresses the same product in all three.
 * CanTrade checks a menu index, or -1 for a refresh, against remaining buys, the close countdown
 * and the player's holdings, applying the level's discount as a percentage. Buy responses charge
 * the cost, flag the product traded and count the purchase. Traded flags live in a static table
 * keyed by item serial number, and index-based calls need a successful shop response first.
 */
using System;
using System.Collections;

#region //// [ CatTraderService ] ////

/// <summary>
/// 貓商人
/// </summary>
public class CatTraderService : ServiceBase, ICatTraderService
{
    /// <summary>
    /// 貓商人列表
    /// </summary>
    private Hashtable mTraderList;

    /// <summary>
    /// 總交易商品表
    /// </summary>
    private Hashtable mAllTradeItemTable;

    /// <summary>
    /// 等級表
    /// </summary>
    private Hashtable mLvAndRangeTable;

    /// <summary>
    /// 交易項目
    /// </summary>
    private ArrayList mTradingMenu;

    /// <summary>
    /// 交易道具
    /// </summary>
    private ArrayList mTradeItemList;

    /// <summary>
    /// 消耗項目
    /// </summary>
    private ArrayList mCostItemList;

    /// <summary>
    /// 是否為新的交易商
    /// </summary>
    private bool mTraderIsNew;

    /// <summary>
    /// 交易數量
    /// </summary>
    private int mCatCount;

    /// <summary>
    /// 關閉時間
    /// </summary>
    private DateTime mCloseTime;

    /// <summary>
    /// 交易員等級
    /// </summary>
    private int mSpecialStoreLevelID;

    /// <summary>
    /// Cat好感度
    /// </summary>
    private int mCatAffinity;

    /// <summary>
    /// 貓的ID
    /// </summary>
    private int mCatSerialID;

    /// <summary>
    /// 購買次數
    /// </summary>
    private int mBuyNumber;

    /// <summary>
    /// 增加貍貓商人的增值幣數量
    /// </summary>
    private int mLastStillNeedSupplyECoinCount;

    /// <summary>
    /// 是否已收到商人資料
    /// </summary>
    private bool mCheckTrade;

    /// <summary>
    /// 初始化服務
    /// </summary>
    public override void InitService()
    {
        // Product definitions keyed by itemSerialNum. OnRequestSpecialStore and the buy handlers
        // index this table with product IDs taken from packets, so every ID the server sends must
        // be a key here. Hashtable.Add throws on a duplicate key in the source data, and the same
        // holds for the two loads below.
        mAllTradeItemTable = new Hashtable();

        var iSpecialItemStore = dataModule.LoadSourceData<SpecialStoreItem>();
        foreach ( var specialItem in iSpecialItemStore )
        {
            mAllTradeItemTable.Add( specialItem.itemSerialNum, specialItem );
        }

        mTraderList = new Hashtable();

        // Trader definitions keyed by specialStoreNum. mCatSerialID is used as the key into this
        // table for the trader's refresh cost and NPC.
        var iCatStore = dataModule.LoadSourceData<SpecialStoreChance>();
        foreach ( var iCat in iCatStore )
        {
            mTraderList.Add( iCat.specialStoreNum, iCat );
        }

        // Level rows keyed by SpecialStoreLevelID, read through GetRewardRange for the discount
        // percentage.
        mLvAndRangeTable = new Hashtable();
        var iLvAndRangeTableSource = dataModule.LoadSourceData<SpecialStoreLevelRangeReawrd>();
        foreach ( var iLvAndRange in iLvAndRangeTableSource )
        {
            mLvAndRangeTable.Add( iLvAndRange.SpecialStoreLevelID, iLvAndRange );
        }
    }

    /// <summary>
    /// 釋放服務
    /// </summary>
    public override void Destroy()
    {
        if ( mAllTradeItemTable != null )
        {
            mAllTradeItemTable.Clear();
            mAllTradeItemTable = null;
        }
    }

    /// <summary>
    /// 取得關閉時間的倒數
    /// </summary>
    public TimeSpan GetCloseCountDown
    {
        get
        {
            // Returns the remaining time only while it is strictly positive. For example, a close
            // time 30 seconds ahead of dataModule.Now gives 30 seconds.
            var inow = mCloseTime - dataModule.Now;

            if ( inow.TotalMilliseconds > 0 )
                return inow;

            // Once the time has run out, the getter itself resets mCloseTime to DateTime.MinValue.
            // Later reads then stay at zero until a new shop response sets a close time.
            mCloseTime = DateTime.MinValue;
            return TimeSpan.Zero;
        }
    }

    /// <summary>
    /// 取得等級
    /// </summary>
    public int GetStoreSpecialStoreLevelID
    {
        get
        {
            return mSpecialStoreLevelID;
        }
    }

    /// <summary>
    /// 取得商人好感度
    /// </summary>
    public int GetCatAffinity
    {
        get
        {
            return mCatAffinity;
        }
    }

    /// <summary>
    /// 取得貓ID
    /// </summary>
    public int CatSerialID
    {
        set
        {
            mCatSerialID = value;
            // Choosing a trader marks it as new until a successful non-refresh shop response
            // clears the flag.
            mTraderIsNew = true;
        }
    }

    /// <summary>
    /// 取得商人的模型ID
    /// </summary>
    public string CatAssetID
    {
        get
        {
            // Uses a direct cast with no key check, unlike GetTraderData, so an mCatSerialID
            // missing from mTraderList gives null and the npcID access throws. An empty string is
            // returned when the NPC service has no data for that NPC.
            var data = dataModule.npcService.GetNpcData( (eNPC)( (SpecialStoreChance)mTraderList[ mCatSerialID ] ).npcID );

            if ( data != null )
            {
                return data.assetID;
            }

            return string.Empty;

        }
    }

    /// <summary>
    /// 判斷商人是否為活動期間
    /// </summary>
    /// <returns></returns>
    public bool IsOpening()
    {
        // The checks run in order and the first failure closes the trader: a negative trader ID,
        // no menu yet, an expired countdown (which also resets mCloseTime), or no buys left.
        if ( mCatSerialID < 0 )
            return false;

        if ( mTradingMenu == null )
            return false;

        if ( GetCloseCountDown <= TimeSpan.Zero )
            return false;

        if ( RemainingNumber <= 0 )
            return false;

        return true;
    }

    /// <summary>
    /// 判斷是否新的交易商
    /// </summary>
    public bool IsNew
    {
        get
        {
            return mTraderIsNew;
        }
    }

    /// <summary>
    /// 取得貓商人數據
    /// </summary>
    public SpecialStoreChance TraderStoreData
    {
        get
        {
            // Returns null when mCatSerialID is not a key, since both the Hashtable indexer and
            // the as cast yield null.
            return mTraderList[ mCatSerialID ] as SpecialStoreChance;
        }
    }

    /// <summary>
    /// 剩餘次數
    /// </summary>
    public int RemainingNumber
    {
        get
        {
            // The VIP level's catTradeCount is the allowance: an allowance of 5 with 3 buys leaves
            // 2. The value goes below zero if mBuyNumber exceeds the allowance, so callers test
            // for <= 0.
            return vipService.GetVIPData().catTradeCount - mBuyNumber;
        }
    }

    /// <summary>
    /// 已購買次數
    /// </summary>
    public int BuyedNumber
    {
        get
        {
            return mBuyNumber;
        }
    }

    /// <summary>
    /// 交易物品
    /// </summary>
    public ArrayList TradingItems
    {
        get
        {
            // Null until the first successful shop response. Position i here matches position i in
            // CostItems and in the menu.
            return mTradeItemList;
        }
    }

    /// <summary>
    /// 消耗物品
    /// </summary>
    public ArrayList CostItems
    {
        get
        {
            return mCostItemList;
        }
    }

    /// <summary>
    /// 是否已經交易過
    /// </summary>
    /// <param name="iIndex"></param>
    /// <returns></returns>
    public RequestState CanTrade( int iIndex )
    {
        // Both gates apply to refreshing and buying alike: with no buys left or an expired close
        // time, the result is NotTrade.
        if ( RemainingNumber <= 0 )
        {
            return RequestState.NotTrade;
        }

        if ( GetCloseCountDown.TotalMilliseconds <= 0 )
        {
            return RequestState.NotTrade;
        }

        // An index of -1 means the refresh request rather than a menu entry. Holding at least one
        // refresh pill is enough; otherwise the trader's ECoin cost must be affordable. This
        // matches what GetRefreshItem offers and what the refresh branch of OnRequestSpecialStore
        // deducts.
        if ( iIndex == -1 )
        {
            var refreshItem = itemService.GetItem( GameItemList.Pill_AllCatTraderRefresh );


            if ( refreshItem != null && refreshItem.amount > 0 )
            {
                return RequestState.CanRefresh;
            }

            if ( dataModule.ecoin < ( mTraderList[ mCatSerialID ] as SpecialStoreChance ).cost )
            {
                return RequestState.NotTrade;
            }

            return RequestState.CanRefresh;
        }

        // iIndex must lie within the menu built by OnRequestSpecialStore. A product already bought
        // from the current menu cannot be bought again.
        if ( ( (SpecialStoreItem)mTradingMenu[ iIndex ] ).IsTraded() )
        {
            return RequestState.NotTrade;
        }

        var item = (Item)mCostItemList[ iIndex ];

        if ( item.id == GameItemList.Item_ECoin )
        {

            // mCatCount holds the level's discount as a percentage, and the result is rounded up.
            // An amount of 30 at 85 gives 30 × 85 / 100 = 25.5, so 26 ECoin. The buy handler for
            // the original pay type deducts the same rounded value.
            int iCostValue = ( int )System.Math.Ceiling( (float)item.amount * (float)mCatCount / 100f );

            if ( iCostValue > dataModule.ecoin )
            {
                // Too little ECoin gives Store, while too few of another cost item gives Exchange
                // below, so the caller can tell the two shortfalls apart.
                return RequestState.Store;
            }

            return RequestState.CanTrade;
        }

        int iExchangeValue = ( int )System.Math.Ceiling( (float)item.amount * (float)mCatCount / 100f );

        var needItem = dataModule.GetItem( item.id );

        // A missing entry counts as owning none of the item.
        if ( needItem == null || needItem.amount < iExchangeValue )
        {
            return RequestState.Exchange;
        }

        return RequestState.CanTrade;
    }

    /// <summary>
    /// 取得刷新道具
    /// </summary>
    /// <returns></returns>
    public Item GetRefreshItem()
    {
        // The refresh item is offered only when the player holds at least one, as CanTrade checks.
        var item = itemService.GetItem( GameItemList.Pill_AllCatTraderRefresh );

        if ( item != null && item.amount > 0 )
        {
            // Returns a new Item on each call. The amount of one is what the refresh branch of
            // OnRequestSpecialStore removes when useItemID names a non-ECoin item.
            return new Item()
            {
                id = GameItemList.Pill_AllCatTraderRefresh,
                amount = 1
            };
        }

        // 返回錢幣
        return new Item()
        {
            id = GameItemList.Item_ECoin,
            amount = ( mTraderList[ mCatSerialID ] as SpecialStoreChance ).cost
        };
    }

    /// <summary>
    /// 回應貓商人封包處理
    /// </summary>
    /// <param name="iSendPacket"></param>
    /// <param name="iResPacket"></param>
    public void OnRequestSpecialStore( RequestSpecialStorePacket iSendPacket, RequestSpecialStoreResPacket iResPacket )
    {
        // The discount is read only on a successful response; GetRewardRange returns null for an
        // unknown level and this line then throws.
        if ( iResPacket.errorCode == 0 )
        {
            mCatCount = dataModule.catTraderService.GetRewardRange( iResPacket.SpecialStoreLevelID ).discount;

            // Set on success and on failure alike, so HasData turns true after the first response
            // of any outcome.
            mCheckTrade = true;

            // The three lists are rebuilt from productIdList in the same order, which keeps one
            // index valid across mTradingMenu, mTradeItemList and mCostItemList.
            mTradingMenu = new ArrayList();

            foreach ( var serialID in iResPacket.productIdList )
            {
                var item = (SpecialStoreItem)mAllTradeItemTable[ serialID ];               
                // Clears the shared traded flag for every listed product, so an item bought from
                // an earlier menu can be traded again when it reappears.
                item.Traded( false );
                mTradingMenu.Add( item );
            }



            mTradeItemList = new ArrayList();
            foreach ( var serialID in iResPacket.productIdList )
            {
                var productItem = EquipItemProxy.GetGoods( ( (SpecialStoreItem)mAllTradeItemTable[ serialID ] ).itemID );

                var itemType = productItem.GetGoodsType();

                // For plain items the goods object's amount is overwritten with the configured
                // itemAmount. Other goods types are added without any change to their amount.
                if ( itemType == eItemType.Item )
                {
                    var item = (Item)(object)productItem;
                    item.amount = ( (SpecialStoreItem)mAllTradeItemTable[ serialID ] ).itemAmount;
                    mTradeItemList.Add( productItem );
                }
                else
                {
                    mTradeItemList.Add( productItem );
                }
            }

            mCostItemList = new ArrayList();
            foreach ( var serialID in iResPacket.productIdList )
            {
                var exchangeItem = EquipItemProxy.GetGoods( ( (SpecialStoreItem)mAllTradeItemTable[ serialID ] ).exchangeItemID );

                var itemType = exchangeItem.GetGoodsType();

                if ( itemType == eItemType.Item )
                {
                    var item = (Item)(object)exchangeItem;
                    // The cost item gets the base exchangeItemAmount here. The discount is applied
                    // later, in CanTrade and in the buy handler.
                    item.amount = ( (SpecialStoreItem)mAllTradeItemTable[ serialID ] ).exchangeItemAmount;
                    mCostItemList.Add( exchangeItem );
                }
                else
                {
                    mCostItemList.Add( exchangeItem );
                }
            }


            // Level and affinity are taken from every successful response, whether it is a refresh
            // or not.
            mSpecialStoreLevelID = iResPacket.SpecialStoreLevelID;
            mCatAffinity = iResPacket.affinity;

            // A refresh response keeps the existing close time, buy count and trader ID; only the
            // menu, level and affinity change, and the refresh is paid for. A nonzero useItemID
            // other than ECoin removes one of that item. Any other value charges the trader's
            // ECoin cost and sends an analytics event.
            if ( iSendPacket.orderType == (int)StoreOrderType.Refresh_Type )
            {
                // 是購買過來的刷新道具刷新無法扣除
                if ( iSendPacket.useItemID != 0 && iSendPacket.useItemID != GameItemList.Item_ECoin )
                    dataModule.RemoveItemByItemID( iSendPacket.useItemID, 1 );
                else
                {// 代表使用增值貨幣刷新
                    // 刷新道具扣除
                    dataModule.AddECoin( -1 * ( mTraderList[ mCatSerialID ] as SpecialStoreChance ).cost, false );
                    BISDK.instance.OnECoinBuyGameItem_SendEvent( dataModule.GetGameText( eGameText.REFRESH_NOW ), 1, ( mTraderList[ mCatSerialID ] as SpecialStoreChance ).cost );
                }

                // 要求更新玩家資訊
                dataModule.SendUpdatePlayerInfoMessage();
            }
            else
            {// 直接進入活動
                // 設定關閉時間
                mCloseTime = dataModule.ConvertLongToDateTime( iResPacket.storeCloseTime );

                // The first-entry response sets the countdown and the buys already made.
                // mCatSerialID is replaced by the server's storeType, which becomes the key for
                // later mTraderList lookups.
                mBuyNumber = iResPacket.buyCount;

                mCatSerialID = iResPacket.storeType;

                TeldatiaDebug.Log( "目前時間:" + dataModule.Now + "關閉時間:" + mCloseTime );
                mTraderIsNew = false;
            }

            // Listeners get only the error code on success. The failure broadcast below also
            // carries the request's useItemID.
            dataModule.BroadcastModuleMessage( ModuleMessage.OnRequestSpecialStore, iResPacket.errorCode );
        }
        else
        {
            mCheckTrade = true;
            dataModule.BroadcastModuleMessage( ModuleMessage.OnRequestSpecialStore, iResPacket.errorCode, iSendPacket.useItemID );

        }
    }

    /// <summary>
    /// 購買貓商人商品處理
    /// </summary>
    /// <param name="iSendPacket"></param>
    /// <param name="iResPacket"></param>
    public void OnBuySpecialStoreProduct( BuySpecialStoreProductPacket iSendPacket, BuySpecialStoreProductResPacket iResPacket )
    {

        // Pay types other than the two handled here change no state but are still broadcast below.
        if ( (int)iSendPacket.payType == (int)PayType.Org_Type )
        {
            OnServerRes_Org_BuySpecialStoreProduct( iSendPacket, iResPacket );
        }
        else if ( (int)iSendPacket.payType == (int)PayType.SupplyPay_Type )
        {
            OnServerRes_SupplyPay_BuySpecialStoreProduct( iSendPacket, iResPacket );
        }
        // The broadcast carries the error code, the product ID and the server's still-needed ECoin
        // count, whatever the outcome.
        dataModule.BroadcastModuleMessage( ModuleMessage.OnBuySpecialStoreProduct, iResPacket.error_code, iSendPacket.productID, iResPacket.stillNeedSupplyECoinCount );

    }
    /// <summary>
    /// 購買貓商人商品處理 (OrgType類型)
    /// </summary>
    /// <param name="iSendPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnServerRes_Org_BuySpecialStoreProduct( BuySpecialStoreProductPacket iSendPacket, BuySpecialStoreProductResPacket iResPacket )
    {
        // On success the product is flagged traded and its discounted cost is charged: ECoin
        // through AddECoin plus an analytics event, anything else by item removal. The buy count
        // then rises. OutOfTime closes the trader by resetting mCloseTime. Over_MaxBuyCount pins
        // the buy count to the VIP allowance, so RemainingNumber becomes 0. ECoinNotEnough stores
        // the shortfall for a later SupplyPay purchase.
        if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.Success )
        {
            // iSendPacket.productID is used as an itemSerialNum key, the same kind of value
            // GetProductID returns for a menu index.
            var iProduct = (SpecialStoreItem)mAllTradeItemTable[ iSendPacket.productID ];

            iProduct.Traded( true );

            // 道具消耗
            // 成功後進行扣除
            var iCostValue = ( int )System.Math.Ceiling( (float)iProduct.exchangeItemAmount * (float)mCatCount / 100f );

            if ( iProduct.exchangeItemID == GameItemList.Item_ECoin )
            {
                dataModule.AddECoin( -1 * iCostValue, false );
                // 消耗ECoin買到物品
                BISDK.instance.OnECoinBuyGameItem_SendEvent( iProduct.itemIDName, 1, iCostValue );

            }
            else
            {
                dataModule.RemoveItemByItemID( iProduct.exchangeItemID, iCostValue );
            }



            //設定為已被購買
            mBuyNumber++;

            // Requests fresh player data after the local deduction.
            dataModule.SendUpdatePlayerInfoMessage();
        }
        else if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.OutOfTime )
        {
            // 時間已經過了!
            mCloseTime = DateTime.MinValue;
        }
        else if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.ItemIsOut )
        {
            // 物件沒有了!
        }
        else if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.Over_MaxBuyCount_WithOrgPay )
        {
            // 購買次數超過
            mBuyNumber = vipService.GetVIPData().catTradeCount;
        }
        else if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.ECoinNotEnough )
        {
            // 沒有足夠的錢進行補足, 要開啟付費點擊
            mLastStillNeedSupplyECoinCount = iResPacket.stillNeedSupplyECoinCount;
        }
    }

    /// <summary>
    /// 購買貓商人商品處理 (Supply_Type類型)
    /// </summary>
    /// <param name="iSendPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnServerRes_SupplyPay_BuySpecialStoreProduct( BuySpecialStoreProductPacket iSendPacket, BuySpecialStoreProductResPacket iResPacket )
    {
        // Handles results the same way as the original pay type, except that the ECoin charged is
        // the shortfall remembered from the earlier ECoinNotEnough response rather than a
        // discounted price.
        if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.Success )
        {
            var iProduct = (SpecialStoreItem)mAllTradeItemTable[ iSendPacket.productID ];

            iProduct.Traded( true );

            // 道具消耗, 先消耗掉現有道具, 如果不足則補足增值貨幣
            var hasItem = dataModule.GetItem( iProduct.exchangeItemID );
            if ( hasItem != null && hasItem.amount < iProduct.exchangeItemAmount )
            {
                // 消耗玩家身上的這個道具
                dataModule.RemoveItemByItemID( iProduct.exchangeItemID, iProduct.exchangeItemAmount );
            }
            else
            {
            }

            // 扣除用付費方式補足的ECoin(如果需要)
            if ( mLastStillNeedSupplyECoinCount > 0 )
            {
                dataModule.AddECoin( -1 * mLastStillNeedSupplyECoinCount, false );

                BISDK.instance.OnECoinBuyGameItem_SendEvent( iProduct.itemIDName, 1, mLastStillNeedSupplyECoinCount );
            }
            else
            {
            }
            // Cleared after each success, so the remembered shortfall is charged at most once.
            mLastStillNeedSupplyECoinCount = 0;

            //設定為已被購買
            mBuyNumber++;

            dataModule.SendUpdatePlayerInfoMessage();
        }
        else if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.OutOfTime )
        {
            // 時間已經過了!
            mCloseTime = DateTime.MinValue;
        }
        else if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.ItemIsOut )
        {
            // 物件沒有了!
        }
        else if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.Over_MaxBuyCount_WithOrgPay )
        {
            // 購買次數超過
            mBuyNumber = vipService.GetVIPData().catTradeCount;
        }
        else if ( (int)iResPacket.error_code == (int)BuySpecialStoreProductPacket.ResultType.ECoinNotEnough )
        {
        }
    }

    /// <summary>
    /// 發送假封包測試用
    /// </summary>
    public void SendTestPacket()
    {
        // Builds a request and a response locally and feeds them to OnRequestSpecialStore as if
        // the server had answered. Product IDs 1 to 8 must exist in mAllTradeItemTable, and the
        // response's other fields keep their defaults.
        var iSendPacket = new RequestSpecialStorePacket()
        {
            orderType = 1,
            useItemID = 500110
        };

        var iResPacket = new RequestSpecialStoreResPacket()
        {
            productIdList = new int[] { 1, 2, 3, 4, 5, 6, 7, 8 },
            storeCloseTime = 123456
        };

        OnRequestSpecialStore( iSendPacket, iResPacket );
    }

    /// <summary>
    /// 取得貓商人資料
    /// </summary>
    /// <returns></returns>
    public SpecialStoreChance GetTraderData()
    {
        // The checked lookup: returns null when mCatSerialID is not a trader key.
        if ( mTraderList.ContainsKey( mCatSerialID ) )
        {
            return mTraderList[ mCatSerialID ] as SpecialStoreChance;
        }

        return null;
    }

    /// <summary>
    /// 取得交易商品ID
    /// </summary>
    /// <param name="iIndex"></param>
    /// <returns></returns>
    public int GetProductID( int iIndex )
    {
        // Returns the serial number of the menu entry at iIndex. Throws if no menu has been
        // received or the index is out of range.
        return ( (SpecialStoreItem)mTradingMenu[ iIndex ] ).itemSerialNum;
    }

    /// <summary>
    /// 取得商品物件
    /// </summary>
    /// <param name="iProductID"></param>
    /// <returns></returns>
    public SpecialStoreItem GetProductItemFormID( int iProductID )
    {
        // Returns null for an unknown product ID.
        return (SpecialStoreItem)mAllTradeItemTable[ iProductID ];
    }

    /// <summary>
    /// 取得商人範圍資訊
    /// </summary>
    /// <param name="SpecialStoreLevelID"></param>
    /// <returns></returns>
    public SpecialStoreLevelRangeReawrd GetRewardRange( int SpecialStoreLevelID )
    {
        // Returns null for an unknown level ID.
        return (SpecialStoreLevelRangeReawrd)mLvAndRangeTable[ SpecialStoreLevelID ];
    }

    /// <summary>
    /// 貓商人視窗關閉, 通知所有訂閱頻道
    /// </summary>
    public void OnDialogClose()
    {
        dataModule.BroadcastModuleMessage( ModuleMessage.OnCatTradeDialogClose );
    }

    /// <summary>
    /// 是否有交易物品
    /// </summary>
    /// <returns></returns>
    public bool WithoutMenu()
    {
        // True until the first successful shop response builds mTradingMenu.
        if ( mTradingMenu == null )
        {
            return true;
        }

        return false;
    }

    #region //// ＜商人與玩家交易＞ STEP 1.查詢是否有發現商人（查詢是否為商人的來訪時機）

    /// <summary>
    /// 判斷是否有發現貓商人
    /// </summary>
    public bool HasData
    {
        get
        {
            // Turns true on the first shop response, whether it succeeded or failed, and nothing
            // in this class sets it back.
            return mCheckTrade;
        }
    }

    #endregion

    /// <summary>
    /// 交易請求狀態
    /// </summary>
    public enum RequestState
    {
        /// <summary>
        /// Results of CanTrade. NotTrade blocks the action, CanTrade and CanRefresh allow it,
        /// Exchange reports too few of a non-ECoin cost item and Store reports too little ECoin.
        /// </summary>
        NotTrade = 0,
        CanTrade = 1,
        Exchange = 2,
        Store = 3,
        CanRefresh = 4,
        NotRefresh = 5,
    }
}

/// <summary>
/// Keeps traded flags outside SpecialStoreItem, in a static table keyed by itemSerialNum. All
/// instances with one serial number share a flag, and flags last until Clear is called.
/// </summary>
internal static class SpecialStoreItemExtensions
{
    private static Hashtable mIsTraded = new Hashtable();

    public static void Traded( this SpecialStoreItem iTradeItem, bool iTraded )
    {
        // Inserts or overwrites the flag for this serial number.
        if ( mIsTraded.ContainsKey( iTradeItem.itemSerialNum ) )
        {
            mIsTraded[ iTradeItem.itemSerialNum ] = iTraded;
        }
        else
        {
            mIsTraded.Add( iTradeItem.itemSerialNum, iTraded );
        }
    }

    public static bool IsTraded( this SpecialStoreItem iTradeItem )
    {
        // A serial number that was never flagged counts as not traded.
        if ( mIsTraded.ContainsKey( iTradeItem.itemSerialNum ) )
        {
            return (bool)mIsTraded[ iTradeItem.itemSerialNum ];
        }
        else
        {
            return false;
        }

    }

    public static void Clear()
    {
        mIsTraded.Clear();
        mIsTraded = new Hashtable();
    }

}
#endregion
