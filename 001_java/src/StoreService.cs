/*
 * Keeps the store's product list cached in memory and persisted through the data module's
 * PlayerPrefsModule. Each product is stored as one object under "STORE_PRODUCT_LIST_{serialID}",
 * with an array of serial IDs under STORE_PRODUCT_LIST. The ProductList getter reloads from
 * storage whenever the cache is empty, and the setter, SetProduct and RemoveProduct write changes
 * back. Query methods filter the list by sell type and other fields. The service also supplies
 * banner and tag asset IDs, sets digit sprites for VIP levels and gift amounts, formats the
 * month-card unlock countdown, and handles FIX_BUY_BTNUI messages once InitService subscribes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using TeldatiaKit;

public class StoreService : ServiceBase, IStoreService
{
    #region Variable Defined

    private const int STORE_BTN_REFRESH_MESSAGE = 186;

    /// <summary>
    /// Holds a version assigned through StoreProductListVersion until SetStoreProductListVersion
    /// persists it. It is -1 until first assigned.
    /// </summary>
    private int mStoreProductListVersionTemp = -1;

    /// <summary>
    /// 商城产品集合
    /// </summary>
    private List<ProductStruct> mProductList = new List<ProductStruct>();

    #endregion

    #region Constructor and Destructor
    #endregion

    #region Private Method

    #endregion

    #region Public Method

    /// <summary>
    /// <convert>连接登录服务器成功</convert>
    /// </summary>
    public override void InitService()
    {
        // Without this subscription OnMessageHandle never runs, and the store-button messages are
        // ignored.
        dataModule.OnMessageHandle += OnMessageHandle;
    }

    #endregion
       
    #region Implementation of IStoreService

    #region 存储

    /// <summary>
    /// 商城产品列表版本
    /// </summary>
    private const string STORE_PRODUCT_LIST_VERSION = "STORE_PRODUCT_LIST_VERSION";
    public int StoreProductListVersion
    {
        // The getter always reads the persisted value, or -1 when none is stored. A version just
        // assigned is not visible here until SetStoreProductListVersion writes it.
        get { return dataModule.PlayerPrefsModule.GetInt(STORE_PRODUCT_LIST_VERSION, -1, true); }
        set { mStoreProductListVersionTemp = value; }
    }

    public void SetStoreProductListVersion()
    {
        dataModule.PlayerPrefsModule.SetInt(STORE_PRODUCT_LIST_VERSION, mStoreProductListVersionTemp, true);
    }


    /// <summary>
    /// 商城产品列表
    /// </summary>
    private const string STORE_PRODUCT_LIST = "STORE_PRODUCT_LIST";
    public ProductStruct[] ProductList
    {
        get
        {
            if(mProductList == null)
                mProductList = new List<ProductStruct>();

            // An empty cache triggers a reload: the ID index is read, and each ID's stored object
            // is added if present, so IDs without a stored entry are skipped. An empty list looks
            // the same as an unloaded one, so every read while the store is empty goes back to
            // storage.
            if (mProductList.Count == 0)
            {
                var _ListSerialID = dataModule.PlayerPrefsModule.GetIntArray(STORE_PRODUCT_LIST, 0, 0, true);
                foreach (var _SerialID in _ListSerialID)
                {
                    var structproduct = dataModule.PlayerPrefsModule.GetObject<ProductStruct>(string.Format("{0}_{1}", STORE_PRODUCT_LIST, _SerialID), null, true);
                    if (structproduct != null)
                    {
                        mProductList.Add(dataModule.PlayerPrefsModule.GetObject<ProductStruct>(
                            string.Format("{0}_{1}", STORE_PRODUCT_LIST, _SerialID), null, true));
                    }
                }
            }

            // Returns a new array on each call, so editing it does not change the cache. The
            // product objects themselves are shared.
            return mProductList.ToArray();
        }
        set
        {
            if (value == null) return;

            // Stored entries are removed using the old ID index before the cache is replaced, so
            // products missing from the new list leave no keys behind. DeleteProductList sets the
            // cache to null, which is why it is re-created below.
            DeleteProductList();

            if(mProductList == null)
                mProductList = new List<ProductStruct>();

            mProductList.Clear();
            mProductList.AddRange(value);
            SetProductList();
        }
    }

    /// <summary>
    /// 设置商城单项商品信息
    /// </summary>
    private void SetProductList()
    {
        // Iterates the getter, which at this point returns the just-filled cache. Each product is
        // written under its serial-ID key before the index is rewritten.
        foreach (var _ProductStruct in ProductList)
        {
            dataModule.PlayerPrefsModule.SetObject(
                string.Format("{0}_{1}", STORE_PRODUCT_LIST, _ProductStruct.serialID), _ProductStruct, true);
        }

        SetProductSerialIDs();
    }

    private class ProductStructSortRule : IComparer<ProductStruct>
    {
        public int Compare(ProductStruct x, ProductStruct y)
        {
            if (x.sellType == 1 && y.sellType == 1)
            {
                if (x.order < y.order)
                {
                    return -1;
                }
                if (y.order < x.order)
                {
                    return 1;
                }
                return 0;
            }
            return 0;
        }
    }

    /// <summary>
    /// 设置商城中商品列表中已存在的商品序列ID
    /// </summary>
    private void SetProductSerialIDs()
    {
        // The Where keeps every product, so the index is exactly the current list's serial IDs, in
        // list order.
        var _ListSerialID = ProductList.Where(_ProductStruct => true)
            .Select(_ProductStruct => _ProductStruct.serialID).ToArray();
        dataModule.PlayerPrefsModule.SetIntArray(STORE_PRODUCT_LIST, true, _ListSerialID.ToArray());
    }

    /// <summary>
    /// 删除在商城中的商品列表信息
    /// </summary>
    private void DeleteProductList()
    {
        var _ListSerialID = dataModule.PlayerPrefsModule.GetIntArray(STORE_PRODUCT_LIST, 0, 0, true);
        foreach (var _SerialID in _ListSerialID)
        {
            dataModule.PlayerPrefsModule.DeleteKey(string.Format("{0}_{1}", STORE_PRODUCT_LIST, _SerialID), true);
        }

        dataModule.PlayerPrefsModule.DeleteKey(STORE_PRODUCT_LIST, true);

        mProductList = null;
    }

    /// <summary>
    /// 设置商城中的商品
    /// </summary>
    public void SetProduct(int iProductSerialID)
    {
        // When no product has this ID, FirstOrDefault gives null and the overload below writes
        // nothing.
        var _ProductStruct = ProductList.Where(_Item => _Item.serialID == iProductSerialID)
            .FirstOrDefault();

        SetProduct(_ProductStruct);
    }

    public void SetProduct(ProductStruct iProductStruct)
    {
        // Only the stored entry is rewritten. The ProductList getter reloads it later only if its
        // serial ID is in the ID index.
        if (iProductStruct != null)
        {
            dataModule.PlayerPrefsModule.SetObject(
                string.Format("{0}_{1}", STORE_PRODUCT_LIST, iProductStruct.serialID),
                iProductStruct, true);
        }
    }
    #endregion

    #region 商城产品列表操作

    /// <summary>
    /// 获取指定类型的商城产品
    /// </summary>
    public ProductStruct[] GetProduct(eSellType iType)
    {
        var _Type = (byte)iType;

        return ProductList.Where(_ProductStruct => _ProductStruct.sellType == _Type)
            .ToArray();
    }

    public ProductStruct[] GetECoinProduct()
    {
        const int type = 99;
        var templist=GetProduct(eSellType.ECoin);
        // ECoin products are split by firstbilling_index. The value 99 marks the month card that
        // GetMonthCard returns, and this list excludes it.
        return templist.Where(_ProductStruct => _ProductStruct.firstbilling_index != type).ToArray();
    }

    public ProductStruct GetProduct(int iProductSerialID)
    {
        return ProductList.Where(_ProductStruct => _ProductStruct.serialID == iProductSerialID).FirstOrDefault();
    }

    public ProductStruct GetVIPGift(int iVIP)
    {
        var _List = GetProduct(eSellType.VIPGift);

        // Returns the first VIPGift product whose vipLimit equals iVIP exactly, or null when none
        // matches.
        return _List.Where(_ProductStruct => _ProductStruct.vipLimit == iVIP).FirstOrDefault();
    }
    /// <summary>
    ///获得月卡
    /// </summary>
    
    public ProductStruct GetMonthCard()
    {
        const int type=99;
        var templist=GetProduct(eSellType.ECoin);
       
        return templist.Where(_ProductStruct => _ProductStruct.firstbilling_index==type).FirstOrDefault();
    }
    /// <summary>
    /// 获得市场类型的月卡
    /// </summary>
    /// <returns></returns>
    public ProductStruct[] GetMyCard()
    {
        const int type = 3;
        var templist = GetProduct(eSellType.ECoin);
        // Unlike GetMonthCard, this filters ECoin products by identifier_type 3 and can return
        // several.
        return templist.Where(_ProductStruct => _ProductStruct.identifier_type == type).ToArray();
    }

    public void RemoveProduct(int iProductSerialID, bool iIsBroadcast = true)
    {
        var _ProductStruct = ProductList.Where(_Item => _Item.serialID == iProductSerialID).FirstOrDefault();
        if (_ProductStruct != null) //异常情况下_ProductStruct可能为空（原因目前不明确）
        {
            dataModule.PlayerPrefsModule.DeleteKey(
                string.Format("{0}_{1}", STORE_PRODUCT_LIST, _ProductStruct.serialID), true);
            // After the key is deleted, the cache entry is removed and the index is rewritten, so
            // storage and memory hold the same serial IDs. The BUY_STORE_PRODUCTLIST_REMOVE
            // broadcast is skipped when iIsBroadcast is false.
            mProductList.Remove(_ProductStruct);

            SetProductSerialIDs();

            if (iIsBroadcast)
                dataModule.BroadcastModuleMessage((int) eMessageCode.BUY_STORE_PRODUCTLIST_REMOVE);
        }
    }
    #endregion

    #region 外部引用资源ID
    /// <summary>
    /// 获取BannerID
    /// </summary>
    /// <returns></returns>
    public string GetBannerAssetID()
    {
        // Billing state chooses the banner: isBilling equal to True gives mall_ad_02, and any
        // other value gives mall_ad_01.
        if (dataModule.vipService.isBilling == (int)TrueOrFalse.True)
            return "mall_ad_02";
        return "mall_ad_01";
    }

    /// <summary>
    /// 获取活动类型IconID
    /// </summary>
    /// <param name="activityType"></param>
    /// <param name="iProduct"></param>
    /// <returns></returns>
    public string GetActivityIconAssetID(eProductType iActivityType, ProductStruct iProduct = null)
    {
        string resID = string.Empty;
        // None, and any value not listed, leaves resID empty.
        switch (iActivityType)
        {
            case eProductType.None:
                break;
            case eProductType.LowPrice:
                resID = "mall_tag_03";
                break;
            case eProductType.Popularity:
                resID = "mall_tag_01";
                break;
            case eProductType.Hot:
                resID = "mall_tag_05";
                break;
            case eProductType.Activity:
                resID = "mall_tag_04";
                break;
            case eProductType.CutPrice:
                resID = "mall_tag_08";
                break;
            case eProductType.LimitBuy:
                resID = "mall_tag_02";
                break;
            case eProductType.LimitAmount:
                resID = "mall_tag_07";
                break;
            case eProductType.LimitTime:
                resID = "mall_tag_06";
                break;
            case eProductType.LimitVIP:
                resID = "mall_tag_09";
                break;
        }

        return resID;
    }
    #endregion

    #region 获取Channel_id
    /// <summary>
    /// 适用于移动端和联通
    /// </summary>
    /// <returns></returns>
    public int GetChennel_id()
    {
        // GetBusinesseType always returns 6, so this method always returns 3.
        if (GetBusinesseType() == 6)
        {
            return 3;
        }
        return 0;
    }

    public int GetBusinesseType()
    {
        return 6;
    }

    #endregion
    #region 更改设计图中的数字
    public void UpdateVip(int viplv, ref GameObject Obj_Viplv1, ref GameObject Obj_Viplv2)
    {
        int money = viplv;
        // Splits the level into ones and tens digits. For example, 12 gives digit1 2 and digit2 1,
        // applied as texture offsets 0.2 on lvNum2 and 0.1 on lvNum1. Each digit moves its
        // sprite's texture by a tenth per unit, and levels of 100 or more show only their last two
        // digits.
        int digit1 = money % 10;
        int digit2 = ((money - digit1) / 10) % 10;
        if (money >= 10)
        {
            Obj_Viplv1.SetActive(false);
            Obj_Viplv2.SetActive(true);
            Vector2 numoffset = new Vector2(digit1 / 10.0f, 0);
            Obj_Viplv2.transform.FindChild("lvNum2").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
            numoffset = new Vector2(digit2 / 10.0f, 0);
            Obj_Viplv2.transform.FindChild("lvNum1").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
        }
        else
        {
            Obj_Viplv1.SetActive(true);
            Obj_Viplv2.SetActive(false);
            Vector2 numoffset = new Vector2(digit1 / 10.0f, 0);
            Obj_Viplv1.transform.FindChild("lvNum1").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
        }
    }
    public void UpdateVipGift(int money, ref GameObject Obj_Money1, ref GameObject Obj_Money2)
    {
        // For example, 12345 splits into digit1 5, digit2 4, digit3 3, digit4 2 and digit5 1.
        // Subtracting digit1 first leaves the quotients unchanged, since it only clears the ones
        // place.
        int digit1 = money % 10;
        int digit2 = ((money - digit1) / 10) % 10;
        int digit3 = ((money - digit1) / 100) % 10;
        int digit4 = ((money - digit1) / 1000) % 10;
        int digit5 = (money) / 10000;
        // Below 10000 the four-digit object is used, with money4 showing ones up to money1 showing
        // thousands. Otherwise the five-digit object is used, and digit5 is money divided by 10000
        // with no modulus.
        if (money < 10000)
        {
            Obj_Money1.SetActive(true);
            Obj_Money2.SetActive(false);
            Vector2 numoffset = new Vector2(digit1 / 10.0f, 0);
            Obj_Money1.transform.FindChild("money4").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
            numoffset = new Vector2(digit2 / 10.0f, 0);
            Obj_Money1.transform.FindChild("money3").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
            numoffset = new Vector2(digit3 / 10.0f, 0);
            Obj_Money1.transform.FindChild("money2").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
            numoffset = new Vector2(digit4 / 10.0f, 0);
            Obj_Money1.transform.FindChild("money1").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
        }
        else
        {
            Obj_Money1.SetActive(false);
            Obj_Money2.SetActive(true);
            Vector2 numoffset = new Vector2(digit1 / 10.0f, 0);
            Obj_Money2.transform.FindChild("money5").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
            numoffset = new Vector2(digit2 / 10.0f, 0);
            Obj_Money2.transform.FindChild("money4").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
            numoffset = new Vector2(digit3 / 10.0f, 0);
            Obj_Money2.transform.FindChild("money3").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
            numoffset = new Vector2(digit4 / 10.0f, 0);
            Obj_Money2.transform.FindChild("money2").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
            numoffset = new Vector2(digit5 / 10.0f, 0);
            Obj_Money2.transform.FindChild("money1").gameObject.renderer.material.SetTextureOffset("_MainTex", numoffset);
        }
    }
    #endregion
    #region monthcard
    public int lastDays { get; set; }
    public byte isReceive { get; set; }
    public bool IsGetReceive
    {
        // isReceive stores a TrueOrFalse byte, and this property reads and writes it as a bool.
        get {return isReceive==(int)TrueOrFalse.True; }
        set {isReceive = value?(byte)TrueOrFalse.True:(byte)TrueOrFalse.False; } 
    }
    public byte isPurchase { get; set; }
    public byte[] firstBillingData { get; set; }
    public int productSerialID { get; set; }
    public int productBtnNum { get; set; }
    public long unlockTimeForUC { get; set; }
    private IDataForLogic mDataCenter = null;
    private IDataForLogic DataCenter
    {
        get
        {
            // Looks up the data module on first use and reuses it afterwards. A lookup that gives
            // null is retried on the next access.
            if (mDataCenter == null)
            {
                mDataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                return mDataCenter as IDataForLogic;
            }
            else
            {
                return mDataCenter as IDataForLogic;
            }
        }
    }
    public bool unlockOnForUC { get; set; }
    public string showUnlockTimeForUC()
    { 
        string now="";
        TimeSpan ts = dataModule.ConvertLongToDateTime(unlockTimeForUC) - DataCenter.Now;
        // Once the unlock time has passed, the month-card detail command runs a single time.
        // unlockOnForUC blocks later calls from running it again until the flag is set back to
        // false.
        if (ts.TotalMilliseconds < 0 && !unlockOnForUC)
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GetMonthCardDeitalCommand).ToString());
            unlockOnForUC = true;
        }
        // A passed unlock time shows 0 and 0. Otherwise only the Minutes and Seconds parts of the
        // remaining span are formatted, so hours and days are not shown.
        var str1 = ts.TotalMilliseconds < 0
                          ? DataCenter.GetGameText(eGameText.TIME_FORMAT_MINUTE, "0", "0")
                          : DataCenter.GetGameText(eGameText.TIME_FORMAT_MINUTE, ts.Minutes, ts.Seconds);
        now = DataCenter.GetGameText(eGameText.BUY_PROCESS_COUNT) + str1;
        return now;
    }
    
    #endregion
    #region Message Module Handal

    private void OnMessageHandle(int iMsgCode, string iToModule, params object[] iObject)
    {
        if (iMsgCode == (int)eMessageCode.FIX_BUY_BTNUI)
        {
            // The payload must be a byte, an int and a long, in that order, because the unboxing
            // casts need the exact types.
            byte _DynObjVFXType = (byte)iObject[0];
            int _BagSerialID = (int)iObject[1];
            long _BagInvalidTime = (long)iObject[2];
            if (_DynObjVFXType == (int)StoreBtnStatus.BtnEnd)
            {
                ISafeModule _SafeManager = SafeManager.Instance;
                // The refresh broadcast and the detail command run only when the
                // Store_I_AM_In_Store flag reads false. false is passed as the default when the
                // flag is unset.
                var _IsStore = (bool)_SafeManager.Get("Store_I_AM_In_Store", false);
                if (_IsStore == false)
                {
                    dataModule.BroadcastModuleMessage(STORE_BTN_REFRESH_MESSAGE, true);
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GetMonthCardDeitalCommand).ToString());
                }
            }
            else if (_DynObjVFXType == (int)StoreBtnStatus.BtnWeekCardStart)
            {

                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GetMonthCardDeitalCommand).ToString());
            }
            else if (_DynObjVFXType == (int)StoreBtnStatus.BtnCountDown)
            {
                ProductStruct _StoreStruct = GetProduct(_BagSerialID);
                // Marks the product as billed and persists it through SetProduct, then asks
                // listeners to refresh the store-button timer.
                if (_StoreStruct.isbilling == (int)TrueOrFalse.False) _StoreStruct.isbilling = (int)TrueOrFalse.True;
                SetProduct(_StoreStruct);

                TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eMessageCode.BUY_STOREBTN_TIMEREFRESH);
            }
        }
    }
    #endregion
    #endregion
}
