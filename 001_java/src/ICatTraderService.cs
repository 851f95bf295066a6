/*
 * Contract for the cat trader's special store: open state, countdown to closing, affinity, stock
 * and purchase counts. Server replies arrive through the two On handlers, which receive both the
 * sent packet and its response. The trade and cost lists are exposed as untyped ArrayLists, so
 * readers must cast each element.
 */
using System;
using System.Collections;
using UnityEngine;

public interface ICatTraderService {

    /// <summary>
    /// A read-only property despite the Get prefix; read it without parentheses.
    /// </summary>
    TimeSpan GetCloseCountDown{ get;}

    int GetCatAffinity { get;}    

    int GetStoreSpecialStoreLevelID { get; }

    /// <summary>
    /// Write-only: the serial ID can be set but not read back through this interface.
    /// </summary>
    int CatSerialID { set; }

    string CatAssetID { get; }

    SpecialStoreChance TraderStoreData { get; }

    bool IsOpening();

    bool IsNew { get;}

    int RemainingNumber { get; }
    int BuyedNumber { get; }
    /// <summary>
    /// Returns a CatTraderService.RequestState for the product at the given index.
    /// </summary>
    CatTraderService.RequestState CanTrade(int iIndex);

    void OnRequestSpecialStore(RequestSpecialStorePacket iSendPacket, RequestSpecialStoreResPacket iResPacket);

    void OnBuySpecialStoreProduct(BuySpecialStoreProductPacket iSendPacket, BuySpecialStoreProductResPacket iResPacket);

    void SendTestPacket();

    SpecialStoreChance GetTraderData();

    ArrayList TradingItems { get; }

    ArrayList CostItems { get; }


    /// <summary>
    /// Maps a trade index to its product ID, the key used by GetProductItemFormID.
    /// </summary>
    int GetProductID(int iIndex);

    /// <summary>
    /// 取得貓咪商人的物品可購買次數。
    /// </summary>
    /// <param name="SpecialStoreLevelID">貓咪商人可出現物品的詳細資料table.SpecialStoreChance 的 Internal ID。</param>
    /// <returns>回傳貓咪商人的物品可購買次數。</returns>
    SpecialStoreLevelRangeReawrd GetRewardRange(int SpecialStoreLevelID);

    Item GetRefreshItem();

    /// <summary>
    /// 使用商品ID搜尋itemMode裡的商品
    /// </summary>
    /// <param name="iProductID">商品ID</param>
    SpecialStoreItem GetProductItemFormID(int iProductID);

    void OnDialogClose();

    bool WithoutMenu();

    bool HasData { get; }
}
