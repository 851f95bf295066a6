/*
 * Keeps the home screen's client-side state: a queue of marquee texts that empties when read,
 * badge counts per sub-function, the enabled-function list in gameFunctions, tutorial ids
 * persisted through PlayerPrefsModule, a one-time reward prompt, and downloaded textures for the
 * products-lead icon and the activity banners. InitService subscribes OnMessageHandle to
 * dataModule, and nothing here reacts to messages until it has run. An UPDATAFUNCTIONEXCLAMATIO
 * message recomputes the aggregate badges from their child counts, and each count that actually
 * changes is broadcast again under that same code. Banner and icon downloads go through
 * RequestWWWModule callbacks, which apply a texture only while the URL they captured is still the
 * current one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HomePageService : ServiceBase, IHomePageService
{ 
    #region Marquees(跑馬燈)
    /// <summary>
    /// Checked once per incoming batch in marqueesTexts, not per item: with 101 texts queued a
    /// batch is dropped, but with 100 queued a batch of 20 is accepted and the queue reaches 120.
    /// </summary>
    private const int MARQUEES_MAX = 100;

    /// <summary>
    /// Holds one marquee text behind the read-only IMarqueesInfo view; the explicit interface
    /// property exposes mWord.
    /// </summary>
    private class MarqueesInfo : IMarqueesInfo
    {
        public string mWord = string.Empty;

        string IMarqueesInfo.word { get { return mWord; } }
    }

    private bool mIsReceiveMarquees = false;
    /// <summary>
    /// While false, marqueesTexts ignores every batch, and setting it to false also discards
    /// whatever is already queued.
    /// </summary>
    public bool IsReceiveMarquees
    {
        get { return mIsReceiveMarquees; }
        set 
        {
            mIsReceiveMarquees = value;
            
            if (mIsReceiveMarquees == false)
            {
                mMarquees.Clear();
            }
        }
    }
    private Queue<IMarqueesInfo> mMarquees = new Queue<IMarqueesInfo>();
    /// <summary>
    /// Reading this drains the queue in arrival order, so a second read right after the first
    /// returns an empty array until more text is set.
    /// </summary>
    public IMarqueesInfo[] marqueesInfos 
    {
        get 
        {
            List<IMarqueesInfo> infos = new List<IMarqueesInfo>();

            while (mMarquees.Count != 0)
            {
                infos.Add(mMarquees.Dequeue());
            }

            return infos.ToArray();
        }
    }
    /**
     * @brief 來自後台補發跑馬燈存這
     */
    public string[] marqueesTexts
    {
        set
        {
            // A closed gate, a null batch or a queue already above MARQUEES_MAX drops the whole
            // batch; nothing is trimmed.
            if (IsReceiveMarquees == false || value == null || mMarquees.Count > MARQUEES_MAX)
            {
                return;
            }

            foreach (string text in value)
            {
                mMarquees.Enqueue(new MarqueesInfo { mWord = text });
            }
        }
    }
    #endregion
    /// <summary>
    /// One byte per enabled eSubFunction value; CanUseSubFunction scans it linearly, and a null
    /// array means no function counts as enabled.
    /// </summary>
    public byte[] gameFunctions { get; set; }//* 開啟任務 
    /// <summary>
    /// An entry is created only for a function that CanUseSubFunction accepts at that moment; once
    /// present it is updated regardless, and a missing entry reads as 0.
    /// </summary>
    private Dictionary<eSubFunction, int> mFumctionExclamationState = new Dictionary<eSubFunction, int>();
    /// <summary>
    /// Set through SetHomePageFunctionData; while null, GetSubFunctionData() answers with the
    /// TiamMain row.
    /// </summary>
    private UnlockFunctionData DefaultHomePage = null;

    /*新手用功能列開關*/
    private List<byte> SubFunctionListInPlayerPrefs = null; 


    public override void InitService()
    {
        this.dataModule.OnMessageHandle += OnMessageHandle;
    }

    /// <summary>
    /// If no row has this id, null is stored, which puts GetSubFunctionData() back on its TiamMain
    /// fallback.
    /// </summary>
    public void SetHomePageFunctionData(eSubFunction targetFunctionType)
    {
        DefaultHomePage = GetSubFunctionData(targetFunctionType);
    }

    /// <summary>
    /// With no home page chosen yet this falls back to TiamMain.
    /// </summary>
    public UnlockFunctionData GetSubFunctionData()
    {
        if (DefaultHomePage != null)
        {
            return DefaultHomePage;
        }


        return GetSubFunctionData(eSubFunction.TiamMain);
    }

    public UnlockFunctionData GetSubFunctionData(eSubFunction iFunctionID)
    {
        // Each lookup loads the UnlockFunctionData rows and filters them by unlockFunctionID,
        // comparing against the enum value cast to int.
        UnlockFunctionData[] TempUnlockFunctionData = this.dataModule.LoadSourceData<UnlockFunctionData>();
        IEnumerable<UnlockFunctionData> TempTarget = TempUnlockFunctionData.Where(_Data => _Data.unlockFunctionID == (int)iFunctionID);
        // A lookup leaves the chosen home page as it is; null when no row matches the id.
        return TempTarget.FirstOrDefault();
    }

    public UnlockFunctionData GetHomePageData()//* for HomeCommand
    {
        return GetSubFunctionData();
    }

    public UnlockFunctionData[] GetAllSubFunctionData()
    {
        return this.dataModule.LoadSourceData<UnlockFunctionData>();
    }

    public int GetFunctionExclamation(eSubFunction iFunction)
    {
        if (mFumctionExclamationState.ContainsKey(iFunction))
        {
            return mFumctionExclamationState[iFunction];
        }
        return 0;
    }

    /// <summary>
    /// Broadcasts UPDATAFUNCTIONEXCLAMATIO only on a real change. An equal count returns early, so
    /// a recount in OnMessageHandle that reproduces the same numbers sends no further broadcast. A
    /// function with no entry gets one only when CanUseSubFunction accepts it; otherwise the call
    /// does nothing and GetFunctionExclamation keeps returning 0 for it.
    /// </summary>
    public void SetFunctionExclamation(eSubFunction iFunction, int iCount)
    {
        if (mFumctionExclamationState.ContainsKey(iFunction))
        {
            if (mFumctionExclamationState[iFunction] == iCount)
            {
                return;
            }
            mFumctionExclamationState[iFunction] = iCount;
        }
        else
        {
            if (CanUseSubFunction(iFunction) == false)
            {
                return;
            }
            mFumctionExclamationState.Add(iFunction, iCount);
        }

        this.dataModule.BroadcastModuleMessage((int)eBroadcastType.UPDATAFUNCTIONEXCLAMATIO);
    }
    
    /// <summary>
    /// The Menu badge is the sum of four child counts: Mail 3, Backpack 2, Achievement 0 and
    /// Setting 0 give Menu 5; a child without an entry adds 0.
    /// </summary>
    private void CheckMenuExclamation()
    {
        int TempMenuCount = 0;

        TempMenuCount += GetFunctionExclamation(eSubFunction.Mail);
        TempMenuCount += GetFunctionExclamation(eSubFunction.Backpack);
        TempMenuCount += GetFunctionExclamation(eSubFunction.Achievement);
        TempMenuCount += GetFunctionExclamation(eSubFunction.Setting);
        SetFunctionExclamation(eSubFunction.Menu, TempMenuCount);
    }

    /// <summary>
    /// Home adds Achievement and PartnerPractice, so an Achievement count shows up in both the Home
    /// and Menu totals.
    /// </summary>
    private void CheckHomeExclamation()
    {
        int TempHomeCount = 0;

        TempHomeCount += GetFunctionExclamation(eSubFunction.Achievement);
        TempHomeCount += GetFunctionExclamation(eSubFunction.PartnerPractice);
        SetFunctionExclamation(eSubFunction.Home, TempHomeCount);
    }

    /// <summary>
    /// Counts enabled stories whose isHaveNew is 1, plus one each when the activity or the elite
    /// story's storyState is 1; two new stories and an elite state of 1 give TiamMain 3.
    /// </summary>
    private void CheckTiamMainExclamation()
    {
        int TianMingCount = 0;
      
        foreach (StoryDataStruct TempStoryDataStruct in this.dataModule.tianMingService.enabledStoryIDs)
        {
            if (TempStoryDataStruct.isHaveNew == 1)
            {
                TianMingCount++;
            }
        }

        if (this.dataModule.tianMingService.activityStoryData.storyState == 1)
        {
            TianMingCount++;
        }
        if (this.dataModule.tianMingService.eliteStoryData.storyState == 1)
        {
            TianMingCount++;
        }
        SetFunctionExclamation(eSubFunction.TiamMain, TianMingCount);
    }

    /// <summary>
    /// PartnerDisplay is set to 1 or 0 from HasNewPartner, and then Partner copies whatever
    /// PartnerDisplay holds; if PartnerDisplay is not enabled it never gets an entry, and Partner
    /// reads 0.
    /// </summary>
    private void CheckPartnerExclamation()
    {
        int TempPartnerCount = 0;

        if (this.dataModule.partnerService.HasNewPartner())
        {
            SetFunctionExclamation(eSubFunction.PartnerDisplay, 1);
        }
        else
        {
            SetFunctionExclamation(eSubFunction.PartnerDisplay, 0);
        }
        TempPartnerCount += GetFunctionExclamation(eSubFunction.PartnerDisplay);
        SetFunctionExclamation(eSubFunction.Partner, TempPartnerCount);
    }

    private void CheckWuYingExclamation()
    {
        int TempWuYingCount = this.dataModule.wuYingService.wuYingChallengeAmount;
        SetFunctionExclamation(eSubFunction.WuYing, TempWuYingCount);
    }

    private void CheckJyuHunExclamation()
    {
        // JyuHun mirrors the DrawCard count one to one.
        int TempJyuHunCount = GetFunctionExclamation(eSubFunction.DrawCard);
        SetFunctionExclamation(eSubFunction.JyuHun, TempJyuHunCount);
    }

    public bool CanUseSubFunction(eSubFunction iFunctionID)
    {
        if (gameFunctions == null)
        {
            return false;
        }

        foreach (byte TempEnableFunction in gameFunctions)
        {
            if (TempEnableFunction == (byte)iFunctionID)
            {
                return true;
            }
        }
        return false;
    }

    //TUTORIAL 新手教學接這邊是否出功能場景
    private bool CheckMenuTeachingTips()
    {
        // True while any of these five ids remains in the tutorial list kept in PlayerPrefs.
        bool TempBool = false;

        if ( isSubFunctionInPlayerPrefs(eSubFunction.Mail) == true 
          || isSubFunctionInPlayerPrefs(eSubFunction.Friend) == true 
          || isSubFunctionInPlayerPrefs(eSubFunction.Setting) == true
          || isSubFunctionInPlayerPrefs(eSubFunction.Billing) == true
          || isSubFunctionInPlayerPrefs(eSubFunction.Action) == true )
        {
           TempBool = true;
        }

        return TempBool;
    }

    private bool CheckHomePageTeachingTips()
    {
        bool TempBool = false;

        if (isSubFunctionInPlayerPrefs(eSubFunction.Home) == true)
        {
            TempBool = true;
        }

        return TempBool;
    }

    private bool CheckTiamMainTeachingTips()
    {
        bool TempBool = false;

        if (isSubFunctionInPlayerPrefs(eSubFunction.TiamMain) == true)
        {
            TempBool = true;
        }

        return TempBool;
    }
    private bool CheckPartnerTeachingTips()
    {
        bool TempBool = false;

        if (isSubFunctionInPlayerPrefs(eSubFunction.PartnerDisplay) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.PartnerSkill) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.PartnerEquip) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.SellEquip) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.EquipEnch) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.BattleArray) == true )
        {
            TempBool = true;
        }

        return TempBool;
    }

    private bool CheckWuYingTeachingTips()
    {
        bool TempBool = false;

        if (isSubFunctionInPlayerPrefs(eSubFunction.WuYing) == true)
        {
            TempBool = true;
        }

        return TempBool;
    }

    private bool CheckFuMoTeachingTips()
    {
        bool TempBool = false;

        if (isSubFunctionInPlayerPrefs(eSubFunction.FuMo) == true)
        {
            TempBool = true;
        }

        return TempBool;
    }

    private bool CheckJyuHunTeachingTips() 
    {
        bool TempBool = false;

        if (isSubFunctionInPlayerPrefs(eSubFunction.DrawCard) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.CardEquip) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.CardActive) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.CardSell) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.ComboSkill) == true
         || isSubFunctionInPlayerPrefs(eSubFunction.CardCollect) == true )
        {
            TempBool = true;
        }

        return TempBool;
    }

    #region Samsung相關
    private const string SamsungKey = "PlayerPrefs_SamsungKey";
    private const byte SAMSUNG_LOAD_YET = 0;//資料尚未背景載入完成
    private const byte SAMSUNG_ALREADY_SEND = 1;//資料取得過 但已送出過
    private const byte SAMSUNG_SEND_YET = 2;//資料取得過 未送出過 可送出
    /// <summary>
    /// Starts at SAMSUNG_LOAD_YET, meaning the stored flag has not been read yet; isShowSamsung
    /// moves it to one of the other two constants.
    /// </summary>
    private byte mSamsungYet = 0;//三星獎勵通知是否已出現過

    /// <summary>
    /// Returns true only when functionStateService.isSamsungCommit is set, the flag stored under
    /// SamsungKey is still false, and an UnlockFunctionData row exists for eSubFunction.SamSung.
    /// Until SAMSUNG_ALREADY_SEND is cached, every call rereads the stored flag. A flag written by
    /// SendSamsungFinish is therefore picked up on the next call, and after that the method returns
    /// false without reading PlayerPrefs again.
    /// </summary>
    public bool isShowSamsung() 
    {
        if (this.dataModule.functionStateService.isSamsungCommit == false)
        {
            return false;
        }

        if (mSamsungYet != SAMSUNG_ALREADY_SEND)
        {
            mSamsungYet = (this.dataModule.PlayerPrefsModule.GetBool(SamsungKey, false, true) == true) ? SAMSUNG_ALREADY_SEND : SAMSUNG_SEND_YET;
        }

        if (mSamsungYet == SAMSUNG_ALREADY_SEND)
        {
            return false;
        }

        UnlockFunctionData samsungFunc = GetSubFunctionData(eSubFunction.SamSung);
        if(samsungFunc == null)
        {
            return false;
        }

        if (mSamsungYet == SAMSUNG_SEND_YET)
        {
            return true;
        }

        return false;
    }

    public void SendSamsungFinish(byte error_code) 
    {

        // Codes 0 and 1 persist the sent flag. Any other code leaves the flag false, so
        // isShowSamsung can return true again, yet SAMSUNG_FINISH is broadcast with the code in
        // every case.
        if (error_code == 0 || error_code == 1)//正常接收未開啟過 正常接收 已開啟過
        {
            this.dataModule.PlayerPrefsModule.SetBool(SamsungKey, true, true);
        }

        this.dataModule.BroadcastModuleMessage((int)eBroadcastType.SAMSUNG_FINISH, error_code);
    }

    #endregion

    #region 新手教學已完成列表
    //* 前台檢查teaching完成參數用的 */
    public bool isMianFunctionTeachingTips(eSubFunction _SubFunction)
    {
        // Maps a main tab to its group of tutorial ids. Menu covers Mail, Friend, Setting, Billing
        // and Action; Partner and JyuHun each cover six ids; Home, TiamMain, WuYing and FuMo check
        // only their own id. Any other value returns false.
        switch (_SubFunction)
        {
            case eSubFunction.Menu:
                return (CheckMenuTeachingTips());

            case eSubFunction.Home:
                return (CheckHomePageTeachingTips());

            case eSubFunction.TiamMain:
                return (CheckTiamMainTeachingTips());

            case eSubFunction.Partner:
                return (CheckPartnerTeachingTips());

            case eSubFunction.WuYing:
                return (CheckWuYingTeachingTips());

            case eSubFunction.FuMo:
                return (CheckFuMoTeachingTips());

            case eSubFunction.JyuHun:
                return (CheckJyuHunTeachingTips());

            default:
                return false;
        }
    }

    // 實際用FUUNCTION的才可以 ex eSubFunction.TiamMain
    public void initSubFunctionListInPlayerPrefs()
    {
        // Loads the persisted byte list only once; later calls reuse the in-memory list rather
        // than reading PlayerPrefs again.
        if (SubFunctionListInPlayerPrefs == null)
        {
            SubFunctionListInPlayerPrefs = new List<byte>();
            SubFunctionListInPlayerPrefs.AddRange(this.dataModule.PlayerPrefsModule.GetByteArray("eSubFunction", 0, 0, true));
        }
    }

    public byte[] GetSubFunctionListInPlayerPrefs()
    {
        initSubFunctionListInPlayerPrefs();
        return SubFunctionListInPlayerPrefs.ToArray();
    }

    /*增加新手列表內實際用FUNCTION的ID ex eSubFunction.TiamMain*/
    public void addSubFunctionListInPlayerPrefs(eSubFunction _SubFunction)
    {
        initSubFunctionListInPlayerPrefs();

        // Appends without checking for an existing entry, then rewrites the whole stored array.
        // Because List.Remove drops only the first match, an id added twice needs two removals
        // before it leaves the list.
        SubFunctionListInPlayerPrefs.Add((byte)_SubFunction);
        this.dataModule.PlayerPrefsModule.SetByteArray("eSubFunction", true, SubFunctionListInPlayerPrefs.ToArray());
    }

    /*關閉新手列表內實際用FUNCTION的ID ex eSubFunction.TiamMain*/
    public void removeSubFunctionListInPlayerPrefs(eSubFunction _SubFunction)
    {
        initSubFunctionListInPlayerPrefs();
        SubFunctionListInPlayerPrefs.Remove((byte)_SubFunction);
        // Broadcasts the id with false under TEACHINGTIP_CAST, even when the id was not in the
        // list.
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eBroadcastType.TEACHINGTIP_CAST, new object[] { (byte)_SubFunction, false });


        // When the list becomes empty, the key is deleted rather than stored as an empty array.
        if (SubFunctionListInPlayerPrefs.Count > 0) //內涵內容設值
        {
            this.dataModule.PlayerPrefsModule.SetByteArray("eSubFunction", true, SubFunctionListInPlayerPrefs.ToArray());
        }
        else
        {
            this.dataModule.PlayerPrefsModule.DeleteKey("eSubFunction", true);//內涵的keyvalue
        }
    }

    public bool isSubFunctionInPlayerPrefs(eSubFunction _SubFunction)
    {
        initSubFunctionListInPlayerPrefs();

        if (SubFunctionListInPlayerPrefs.Count > 0)
        {
            foreach (byte currentPrefsSubFunction in SubFunctionListInPlayerPrefs)
            {
                if (currentPrefsSubFunction == (byte)_SubFunction)
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Gives the highlighted asset for the six main tabs, and GetMainBtnDarkAssetID gives the
    /// matching _off name; both return an empty string for any other function.
    /// </summary>
    public string GetMainBtnAssetID(eSubFunction iFunction)
    {
        switch (iFunction)
        {
            case eSubFunction.Home:
                return "main_menu_06_on";

            case eSubFunction.TiamMain:
                return "main_menu_01_on";

            case eSubFunction.Partner:
                return "main_menu_02_on";

            case eSubFunction.WuYing:
                return "main_menu_03_on";

            case eSubFunction.FuMo:
                return "main_menu_04_on";

            case eSubFunction.JyuHun:
                return "main_menu_05_on";
        }

        return string.Empty;
    }

    public string GetMainBtnDarkAssetID(eSubFunction iFunction)
    {
        switch (iFunction)
        {
            case eSubFunction.Home:
                return "main_menu_06_off";

            case eSubFunction.TiamMain:
                return "main_menu_01_off";

            case eSubFunction.Partner:
                return "main_menu_02_off";

            case eSubFunction.WuYing:
                return "main_menu_03_off";

            case eSubFunction.FuMo:
                return "main_menu_04_off";

            case eSubFunction.JyuHun:
                return "main_menu_05_off";
        }

        return string.Empty;
    }

    #region ProductsLead

    //* 開頭導購
    public ProductsLead[] LocalProductsLeadList;
    private List<ProductsLeadStruct> mActivityProductsLeadStructs = new List<ProductsLeadStruct>();

    public IProductsLeadStruct[] ProductsLeadIconStructs
    {
        get { return mActivityProductsLeadStructs.ToArray(); }
    }

    public ProductsLead _FirstProductsLeadActivity;

    /// <summary>
    /// Length is read before any check, so a null array throws. An empty array sets
    /// ProductsLeadActIsNull in SafeManager and clears the icons. Otherwise one ProductsLeadStruct
    /// is built per lead, but only the first lead's TextureURL is recorded and downloaded.
    /// </summary>
    public void SetProductsLead(ProductsLead[] _productsLeadList)
    {
        LocalProductsLeadList = _productsLeadList;

        //設值null可不用下載  設值為null才可以開啟遊戲

        if (LocalProductsLeadList.Length == 0)//設定null
        {
            SafeManager.Instance.Set("ProductsLeadActIsNull", (object)true);
            List<ProductsLeadStruct> NULLList = new List<ProductsLeadStruct>();
            mActivityProductsLeadStructs = NULLList;
        }
        else//設定有資料下載
        {
            List<ProductsLeadStruct> tempList = new List<ProductsLeadStruct>();
            for (int i = 0; i < _productsLeadList.Length; i++)
            {
                ProductsLeadStruct temp = new ProductsLeadStruct(
                     _productsLeadList[i].ProductsLeadID,
                     _productsLeadList[i].PackageName,
                     _productsLeadList[i].LinkedURL,
                     _productsLeadList[i].TextureURL);
                tempList.Add(temp);
            }
            mWaitRequestProductsLeadTextureURLs = _productsLeadList[0].TextureURL;
            mActivityProductsLeadStructs = tempList;
            DownloadProductsLeadTexture();
          
        }
    }

    /// <summary>
    /// The icon URL last requested; a response is applied only while this field still equals the
    /// URL it was requested for.
    /// </summary>
    private string mWaitRequestProductsLeadTextureURLs;
    public void DownloadProductsLeadTexture()
    {
        if (mWaitRequestProductsLeadTextureURLs == null)
        {
            return;
        }

        var _URL = mWaitRequestProductsLeadTextureURLs;
        TeldatiaDebug.LogWarning("RequestBanner " + _URL);
        System.Action<Texture> TempAction = (_iTexture) =>
        {
            // A later SetProductsLead with a different first URL replaces the field, so an older
            // response falls through here; a null texture is also ignored, and no DOWNLOAD_FINISH
            // is sent for it.
            if (_URL.Equals(mWaitRequestProductsLeadTextureURLs))
            {
                TeldatiaDebug.Log("判定：_URL==mWaitRequestProductsLeadTextureURLs");
                if (_iTexture != null)
                {
                    TeldatiaDebug.Log("設定texture... // Texture=" + _iTexture);
                    ProductsLeadStruct tempProductsLeadStruct = mActivityProductsLeadStructs.FirstOrDefault(_iIcon => _iIcon.TextureURL == _URL);
                    if (tempProductsLeadStruct != null)
                    {
                        tempProductsLeadStruct.ExecuteGetIconHandle(_iTexture);
                    }

                    this.dataModule.BroadcastModuleMessage((int)eBroadcastType.DOWNLOAD_FINISH);

                }
            }
        };
        // Without dataModule or RequestWWWModule no request is made, and the pending URL stays as
        // it was set.
        if (dataModule != null && dataModule.RequestWWWModule != null)
        {
            dataModule.RequestWWWModule.RequestTexture(_URL, TempAction);
            TeldatiaDebug.Log("下載圖片.......");
        }
    }

    #endregion

    #region Banner
    private IActivityBannerStruct[] BannerImageArray;
    //* 編輯的banner的存檔連接
    private int mBannerVersion = -1;

    //* Banner的url
    private Queue<string> mWaitRequestBannerURLs = new Queue<string>();

    //* 實際下載下來的banner
    private List<IActivityBannerStruct> mActivityBannerStructs = new List<IActivityBannerStruct>();

    //* 固定存取banner版本
    private const string BannerVersionKey = "PlayerPrefs_BannerVersion";

    //* 固定存取banner Array
    private const string BannerImageKey = "PlayerPrefs_BannerImage";

    //* 固定存取banner Array, 點了banner會連到的url
    private const string BannerURLKey = "PlayerPrefs_BannerURL";

    //* 前台一進遊戲，會先下載本地的檔案
    public void LoadBannerData()
    {
        // Rebuilds the last saved banners, with the version defaulting to 0 when nothing is
        // stored, and queues every texture URL for download.
        mBannerVersion = this.dataModule.PlayerPrefsModule.GetInt(BannerVersionKey, 0, true);
        TeldatiaDebug.LogWarning(" Now Banner Version " + mBannerVersion);

        List<IActivityBannerStruct> TempActivityBannerStructs = new List<IActivityBannerStruct>();
        var URLs = this.dataModule.PlayerPrefsModule.GetStringArray(BannerURLKey, '\0', null, 0, true);
        var Images = this.dataModule.PlayerPrefsModule.GetStringArray(BannerImageKey, '\0', null, 0, true);
        // Images is indexed by the URL count, so both stored arrays need matching lengths, which
        // SetActivityBanners keeps by saving them together.
        for (int i = 0; i < URLs.Length; i++)
        {
            ActivityBannerStruct TempBannerStruct = new ActivityBannerStruct(URLs[i], Images[i]);
            TempActivityBannerStructs.Add(TempBannerStruct);
            mWaitRequestBannerURLs.Enqueue(Images[i]);
        }
        if (mWaitRequestBannerURLs.Count > 0)
        {
            RequestBanner();
        }
        mActivityBannerStructs = TempActivityBannerStructs;
    }

    //* 動態更新banner的kejValue
    public void SetActivityBanners(int iVersion, string[] iLinkURLs, string[] iTextureURLs)
    {
        // A non-empty queue means a RequestBanner chain is still waiting on a response. In that
        // case the running chain is left to pick up the new head instead of starting a second
        // chain.
        bool TempNextBannerDownloaded = true;

        if (mWaitRequestBannerURLs.Count() <= 0)  //* 當目前下載Queue count小於等於0時
        {
            TempNextBannerDownloaded = false;
        }

        mWaitRequestBannerURLs.Clear();  //* 清除下載隊列

        List<IActivityBannerStruct> TempActivityBannerStructs = new List<IActivityBannerStruct>();

        // iTextureURLs needs at least as many entries as iLinkURLs, or indexing throws; extra
        // texture URLs are neither queued nor shown, but they are still saved below.
        for (int i = 0; i < iLinkURLs.Length; i++)
        {
            ActivityBannerStruct TempBannerStruct = new ActivityBannerStruct(iLinkURLs[i], iTextureURLs[i]);
            mWaitRequestBannerURLs.Enqueue(iTextureURLs[i]);
            TempActivityBannerStructs.Add(TempBannerStruct);
        }

        mActivityBannerStructs = TempActivityBannerStructs;

        if (mWaitRequestBannerURLs.Count > 0)
        {
            this.dataModule.BroadcastModuleMessage((int)eBroadcastType.BANNER_DOWNLOAD);
        }


        if (TempNextBannerDownloaded == false && mWaitRequestBannerURLs.Count > 0)
        {
            RequestBanner();
        }


        // Saves the version and both arrays so that LoadBannerData can rebuild this list;
        // mBannerVersion itself is not changed here.
        this.dataModule.PlayerPrefsModule.SetInt(BannerVersionKey, iVersion, true);
        this.dataModule.PlayerPrefsModule.SetStringArray(BannerImageKey, true, iTextureURLs);
        this.dataModule.PlayerPrefsModule.SetStringArray(BannerURLKey, true, iLinkURLs);

        TeldatiaDebug.LogWarning("Version " + mBannerVersion);
    }

    /// <summary>
    /// Downloads banners one at a time from the queue head and calls itself after each response
    /// until the queue is empty.
    /// </summary>
    private void RequestBanner()//* 下載需要的banner //* 更新下載
    {
        if (mWaitRequestBannerURLs.Count <= 0)
        {
            return;
        }

        // Peeks instead of dequeuing, so the head stays queued until its response arrives; this is
        // how SetActivityBanners can tell that a chain is still running.
        var _URL = mWaitRequestBannerURLs.Peek();
        TeldatiaDebug.LogWarning("RequestBanner " + _URL);
        System.Action<Texture> TempAction = (_iTexture) =>
        {
            // If SetActivityBanners replaced the queue in the meantime, the head differs and
            // nothing is dequeued, and the call below requests the new head instead. A null
            // texture for the current head is still dequeued.
            if (mWaitRequestBannerURLs.Count > 0 && _URL.Equals(mWaitRequestBannerURLs.Peek())) //If url not been removed
            {
                if (_iTexture != null)
                {
                    IActivityBannerStruct TempBanner = mActivityBannerStructs.FirstOrDefault( 
                        _iBanner => _iBanner.TextureURL == _URL);
                    if (TempBanner != null)
                    {
                        TempBanner.ExecuteGetBannerHandle(_iTexture);
                    }
                }
                mWaitRequestBannerURLs.Dequeue();
            }
            // Runs after every response, whether it matched or not, which keeps the chain going.
            RequestBanner();
        };
        if (dataModule != null && dataModule.RequestWWWModule != null)
        {
            dataModule.RequestWWWModule.RequestTexture(_URL, TempAction);
        }
    }

    public int BannerVersion
    {
        get
        {
            return mBannerVersion;
        }
        set
        {
            if (mBannerVersion != value)
            {
                mBannerVersion = value;
            }
        }
    }

    public IActivityBannerStruct[] ActivityBannerStructs
    {
        get { return mActivityBannerStructs.ToArray(); }
    }
    #endregion

    /// <summary>
    /// Handles two codes. UPDATAFUNCTIONEXCLAMATIO recomputes every aggregate badge; child counts
    /// such as Mail or DrawCard are set elsewhere, and PartnerDisplay is set inside
    /// CheckPartnerExclamation before Partner reads it.
    /// </summary>
    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)eBroadcastType.UPDATAFUNCTIONEXCLAMATIO)
        {
            CheckMenuExclamation();
            CheckHomeExclamation();
            CheckTiamMainExclamation();
            CheckPartnerExclamation();
            CheckWuYingExclamation();
            CheckJyuHunExclamation();
        }
        else if (iMsgCode == (int)eBroadcastType.UPDATEEXCLAMATIONINFO)
        {
            // The payload must be a boxed byte followed by a boxed int, since unboxing to any
            // other type throws InvalidCastException. The byte is read as an eBroadcastType, and
            // only MailNumberOfUnread is acted on.
            byte type = (byte)iObject[0];
            int count = (int)iObject[1];

            switch ((eBroadcastType)type)
            {
                case eBroadcastType.MailNumberOfUnread:
                    SetFunctionExclamation(eSubFunction.Mail, count);
                    // Runs MailNumberOfUnreadCommand through the GUI command system, looked up by
                    // its type name.
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(MailNumberOfUnreadCommand).ToString());

                    break;
            }
        }
    }
}
