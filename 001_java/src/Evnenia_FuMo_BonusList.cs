/*
 * Shows a paged list of rewards unlocked by prestige. DoStart binds the children, subscribes to
 * DataCenter messages, adds the page buttons and, when the FuMo service is active, loads the
 * reward rows with their status bytes and draws page 1. A page change arrives as a new value under
 * "FuMo_Page" in SafeManager: DoGetMethod compares it with nowPage, clamps it to 1..allPage,
 * slides the list out and redraws. When the service is inactive, DoGetMethod shows a dialog once
 * instead. DoDestroy removes the message handler.
 */
using UnityEngine;
using System.Collections.Generic;
public class Evnenia_FuMo_BonusList : Evnenia_Base_Display, IDataCenterAdhesives
{
    private static Dictionary<string, int> mEnumStringMap;

    /// <summary>
    /// Number of reward rows shown on each page.
    /// </summary>
    private const int PAGE_PER_SHOW = 4;
    /// <summary>
    /// Item ID whose source-data name labels the prestige amounts.
    /// </summary>
    private const int PRESTIGE_ID = 500008;

    /// <summary>
    /// Lets the inactive-service dialog open only once for each instance.
    /// </summary>
    bool isMessageOpen = true;
    /// <summary>
    /// Read in IsCompleteExtern and setPage; DoGetMethod sets it to true before each redraw.
    /// </summary>
    bool isPlayAnimation = true;

    /// <summary> object name type </summary>
    public enum ObjectNameType
    {
        None = -1,
        backBtnText,
        title,
        titleShadow,
        NameNumText,
        bonusList,
        prePageBtn,
        nextPageBtn,
        progressPage,
        pageLayer,
        MAX,
    }

    public GameObject[] ObjectList;

    private int nowPage;
    private int allPage;
    private FuMoRepRewardData[] fuMoRepRewardDatas;
    private byte[] statusArray;

    private bool isFuMoOpen;

    TeldatiaLayerSlideAndExtern slide;

    /// <summary>
    /// Completion callback of the list's sequence slide-in; it turns touch input back on.
    /// </summary>
    public void IsCompleteIn()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    public void IsCompleteOut()
    {
    }

    /// <summary>
    /// Registered on slide in DoStart. When the extern slide finishes, it plays the sequence
    /// slide-in on the list, whose end calls IsCompleteIn.
    /// </summary>
    public void IsCompleteExtern(bool s)
    { 
        if(isPlayAnimation&&slide!=null)
            ObjectList[(int)ObjectNameType.bonusList].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(IsCompleteIn);
        
    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        // ObjectList is recreated here, so each DoStart begins with empty slots before
        // FindGameObject fills them.
        ObjectList = new GameObject[(int)ObjectNameType.MAX];
        SetUpData(datacenter, attentionData, targetObject);
        // Undone in DoDestroy; OnMessageHandler keeps isFuMoOpen current.
        DC.OnMessageHandle += OnMessageHandler;
        
        FindGameObject(ref this.ObjectList, targetObject);

        nowPage = 1;
        allPage = 1;
        // Seeds the shared page value with nowPage, so DoGetMethod sees no page change until
        // another value is stored.
        SafeManager.Instance.Set("FuMo_Page", nowPage);

        ObjectList[(int)ObjectNameType.nextPageBtn].AddComponent<FuMoNextBtnLogic>();
        ObjectList[(int)ObjectNameType.prePageBtn].AddComponent<FuMoProgressBtnLogic>();

        ChangeText(DC.GetGameText(eGameText.BACK), ref this.ObjectList[(int)ObjectNameType.backBtnText]);

        string title = DC.GetGameText(eGameText.FUMO_REWARD_LIST);
        ChangeText(title, ref this.ObjectList[(int)ObjectNameType.title]);
        ChangeText(title, ref this.ObjectList[(int)ObjectNameType.titleShadow]);

        // Fills the TIME_FORMAT_MINUTE text with the prestige item's name and the player's
        // prestige.
        ChangeText(DC.GetGameText(eGameText.TIME_FORMAT_MINUTE, new object[] { DC.GetItemFormSoureData(PRESTIGE_ID).name, DC.prestige.ToString() }), ref this.ObjectList[(int)ObjectNameType.NameNumText]);

        slide = this.ObjectList[(int)ObjectNameType.bonusList].transform.GetComponent<TeldatiaLayerSlideAndExtern>();
        slide.MovingToStart();
        slide.AddCompleteListener(this.IsCompleteExtern);

        // When the service is inactive, no reward rows are loaded and no page is drawn;
        // DoGetMethod then takes the dialog path instead.
        isFuMoOpen = DC.fuMoService.fuMoActive;
        if (isFuMoOpen)
        {
            fuMoRepRewardDatas = DC.GetFuMoRepRewardData();
            statusArray = DC.fuMoRepRewardStatusResPacket.status;

            this.InitPage();
            setPage(nowPage, allPage);
        }

    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        if (!isFuMoOpen)
        {
            if (isMessageOpen)
            {
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.FUMO_REDEPLOYING_SEAL), DC.GetGameText(eGameText.CONFIRM), typeof(UI_FuMo_GoToHomePage).ToString());
                isMessageOpen = false;
            }
           
        }
        else if (SafeManager.Instance.ContainsKey("FuMo_Page") && (int)SafeManager.Instance.Get("FuMo_Page", null) != nowPage)
        {
            
            // Reached only when the stored page differs from nowPage. The list is reset and slid
            // out before the new page is drawn.
            slide.MovingToStart();
            ObjectList[(int)ObjectNameType.bonusList].GetComponent<TeldatiaLayerSequence>().SequenceMovingOut(this.IsCompleteOut);
            // Clamps the stored page and writes it back so the key matches nowPage, for example
            // allPage 3 turns a stored 5 into 3 and a stored 0 into 1.
            if ((int)SafeManager.Instance.Get("FuMo_Page", null) > allPage)
            {
                SafeManager.Instance.Set("FuMo_Page", allPage); 
            }
            if ((int)SafeManager.Instance.Get("FuMo_Page", null) < 1)
            {
                SafeManager.Instance.Set("FuMo_Page", 1);
            }

            nowPage = (int)SafeManager.Instance.Get("FuMo_Page", null);

            isPlayAnimation = true;
            setPage(nowPage, allPage);
        }
    }

    public void DoDestroy()
    {
        if (DC != null)
            DC.OnMessageHandle -= OnMessageHandler;
        
    }

    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        // Only FUMO_FUMO_ACTIVE matters here; it refreshes the flag that DoGetMethod checks.
        if (iMsgCode == (int)eDataCenterMsgCode.FUMO_FUMO_ACTIVE)
        {
            isFuMoOpen = DC.fuMoService.fuMoActive;
        }
    }

    public void InitPage()
    {
        // Rounds the page count up: 9 rows give 8 / 4 + 1 = 3, 8 rows give 7 / 4 + 1 = 2, and 0
        // rows give 0 + 1 = 1 because integer division truncates -1 / 4 to 0.
        allPage =(fuMoRepRewardDatas.Length - 1)/PAGE_PER_SHOW + 1;   
    }

    /// <summary>
    /// The parameters hide the fields of the same names. Callers pass nowPage and allPage.
    /// </summary>
    private void setPage(int nowPage, int allPage)
    {
        string progressPage = DC.GetGameText(eGameText.DIVIDE, new object[] { nowPage.ToString(), allPage.ToString() });
        ChangeText(progressPage, ref ObjectList[(int)ObjectNameType.progressPage]);
        // Both arrows are hidden on a single page, the previous arrow on the first page, and the
        // next arrow on the last page.
        if (allPage <= 1)
        {
            ObjectList[(int)ObjectNameType.prePageBtn].SetActive(false);
            ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(false);
        }
        else if (nowPage <= 1)
        {
            ObjectList[(int)ObjectNameType.prePageBtn].SetActive(false);
            ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(true);
        }
        else if (nowPage >= allPage)
        {
            ObjectList[(int)ObjectNameType.prePageBtn].SetActive(true);
            ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(false);
        }
        else
        {
            ObjectList[(int)ObjectNameType.prePageBtn].SetActive(true);
            ObjectList[(int)ObjectNameType.nextPageBtn].SetActive(true);
        }

        // The count is set to zero and positioned first (only when animating) before the real row
        // count is applied.
        slide.exampleExternObjectCount = 0;
        if(isPlayAnimation)
            slide.SetExternObjectPosition();
        // A full page is shown if enough rows remain, otherwise the remainder. With 9 rows, page 2
        // gives 9 >= 8, so 4 rows, and page 3 gives 9 % 4 = 1. With 8 rows, page 2 takes the first
        // branch and shows 4.
        int showCount = (fuMoRepRewardDatas.Length >= nowPage * PAGE_PER_SHOW) ? PAGE_PER_SHOW : (fuMoRepRewardDatas.Length % PAGE_PER_SHOW);
        slide.exampleExternObjectCount = showCount;
        slide.SetExternObjectPosition();

        GameObject temGObj;
        for (int i = 0; i < showCount; i++)
        {
            GameObject bg = slide.externObjects[i].transform.FindChild("L_FuMo_BonusListContent2").gameObject;
            // Row index is (nowPage - 1) * 4 + i, for example page 3 and i 0 give 8. statusArray
            // is indexed the same way, so it must be at least as long as the reward rows.
            FuMoRepRewardData rewardData = fuMoRepRewardDatas[(nowPage - 1) * PAGE_PER_SHOW + i];
            byte status = statusArray[(nowPage - 1) * PAGE_PER_SHOW + i];

            //需求
            temGObj = bg.transform.FindChild("Global_Frame19").FindChild("prestige").gameObject;
            ChangeText(rewardData.repRequire.ToString(), ref temGObj);
            temGObj = bg.transform.FindChild("Global_Frame19").FindChild("prestigeText").gameObject;
            ChangeText(DC.GetItemFormSoureData(PRESTIGE_ID).name, ref temGObj);
            

            //道具圖片
            string bonusIcon = string.Empty;
            //道具名稱
            string bonusName = string.Empty;
            //道具id
            int goodsId = 0;
            OpenReviewBtnLogic openReviewBtnLogic = bg.transform.FindChild("goodsField").GetComponent<OpenReviewBtnLogic>();
            // itemID takes precedence over equipID. With neither, the icon and name stay empty and
            // goodsId stays 0. Only equipment loads a quality frame.
            if (rewardData.itemID != null)
            {
                bonusIcon = EquipItemProxy.GetGoods(rewardData.itemID.itemID).GetDetailProxy().assetLittleIcon;
                bonusName = rewardData.itemID.name;
                goodsId = rewardData.itemID.itemID;
            }
            else if (rewardData.equipID != null)
            {
                bonusIcon = EquipItemProxy.GetGoods(rewardData.equipID.equipID).GetDetailProxy().assetLittleIcon;
                bonusName = rewardData.equipID.name;
                goodsId = rewardData.equipID.equipID;

                //邊框顏色
                temGObj = bg.transform.FindChild("goodsField").FindChild("qualityFrame").gameObject;
                TeldatiaThread.Start(this.ChangeIconList(new string[] { rewardData.equipID.quality.assetQualityBack }, new GameObject[] { temGObj }));
            }
            openReviewBtnLogic.Target = OpenReviewBtnLogic.eTarget.GoToGoodsReview;
            openReviewBtnLogic.SetObjects(goodsId);

            //道具名稱
            temGObj = bg.transform.FindChild("bonusContent").gameObject;
            ChangeText(bonusName, ref temGObj);
            //道具個數
            string bonusNum = rewardData.amount.ToString() + rewardData.currencyName;
            temGObj = bg.transform.FindChild("amount").gameObject;
            ChangeText(bonusNum, ref temGObj);
            //道具圖片
            temGObj = bg.transform.FindChild("goodsField").FindChild("goods").gameObject;
            TeldatiaThread.Start(this.ChangeIconList(new string[] { bonusIcon }, new GameObject[] { temGObj }));
            //已領取狀態
            string tips = DC.GetGameText(eGameText.ALREADY_RECEIVING);
            temGObj = bg.transform.FindChild("goodsField").FindChild("isReceive").gameObject;
            ChangeText(tips, ref temGObj);
            temGObj = bg.transform.FindChild("goodsField").FindChild("isReceive").FindChild("isReceiveShadow").gameObject;
            ChangeText(tips, ref temGObj);
            // The received badge shows only when the status byte is 2.
            bg.transform.FindChild("goodsField").FindChild("isReceive").gameObject.SetActive(status == 2);
        }
    }

	/// <summary>
	/// The V_FuMo_BonusList child binds to the bonusList slot; other names match their slots, and
	/// unknown names give None.
	/// </summary>
	protected override int GetEnumFromString(string inStr)
	{
        switch (inStr)
		{
            case "backBtnText":
                return (int)ObjectNameType.backBtnText;
            case "title":
                return (int)ObjectNameType.title;
            case "titleShadow":
                return (int)ObjectNameType.titleShadow;
            case "NameNumText":
                return (int)ObjectNameType.NameNumText;
            case "V_FuMo_BonusList":
                return (int)ObjectNameType.bonusList;
            case "prePageBtn":
                return (int)ObjectNameType.prePageBtn;
            case "nextPageBtn":
                return (int)ObjectNameType.nextPageBtn;
            case "progressPage":
                return (int)ObjectNameType.progressPage;
            case "pageLayer":
                return (int)ObjectNameType.pageLayer;
		}
        return (int)ObjectNameType.None;
	}
}
