/*
 * Declares the store service: a product list version, products by sell type, serial ID or ECoin,
 * VIP gift and month card products, and removal with an optional broadcast flag that defaults to
 * true. It also holds purchase, channel and unlock state. ProductList has only a setter, so
 * products are read back through the GetProduct overloads.
 */
using UnityEngine;

public interface IStoreService
{
    int StoreProductListVersion { get; set; }
    void SetStoreProductListVersion();
    ProductStruct[] ProductList { set; }
    void SetProduct(int iProductSerialID);
    void SetProduct(ProductStruct iProductStruct);
    ProductStruct[] GetProduct(eSellType iType);
    ProductStruct[] GetECoinProduct();
    ProductStruct GetProduct(int iProductSerialID);
    ProductStruct GetVIPGift(int iVIP);
    ProductStruct GetMonthCard();
    void RemoveProduct(int iProductSerialID, bool iIsBroadcast = true);
    string GetBannerAssetID();
    string GetActivityIconAssetID(eProductType iActivityType, ProductStruct iProduct = null);
    int GetBusinesseType();
    /// <summary>
    /// Takes GameObjects by ref, so an implementation may replace the caller's references.
    /// </summary>
    void UpdateVip(int viplv, ref GameObject Obj_Viplv1, ref GameObject Obj_Viplv2);
    void UpdateVipGift(int money, ref GameObject Obj_Money1, ref GameObject Obj_Money2);
    int lastDays { get; set; }
    byte isReceive { get; set; }
    byte isPurchase { get; set; }
    bool IsGetReceive { get; set; }
    int productSerialID { get; set; }
    byte[] firstBillingData { get; set; }
    int GetChennel_id();
    int productBtnNum { get; set; }
    long unlockTimeForUC { get; set; }
    string showUnlockTimeForUC();
    bool unlockOnForUC { get; set; }
    ProductStruct[] GetMyCard();
}
