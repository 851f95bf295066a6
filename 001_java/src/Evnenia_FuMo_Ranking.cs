/*
 * Fills one row of the top-10 ranking from DC.fuMoService.FuMoRepTop10RankingList, using this
 * object's TeldatiaExtenGameItemBase.num as a zero-based rank index. DoStart finds the child
 * objects and writes the rank, crown, item count, icon and name once. DoGetMethod then keeps
 * asking DC for that player's details, and once they exist it points the parent's
 * OpenReviewBtnLogic at the player's equipment review page.
 */
using UnityEngine;

public class Evnenia_FuMo_Ranking : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum ObjectNameType
    {
        None = -1,
        rankBase = 0,
        rankText,
        range,
        playerIcon,
        plalyerName,
        playerPower,
        crown1,
        crown2,
        crown3,
        MAX
    }

    public GameObject[] ObjectList;
    private TeldatiaExtenGameItemBase extItem;
    private FuMoRepTop10RankingStruct RankData;
    private GameObject parentsObj;

    // ---------------------------------------------------------------------------
    // Define for Fundamental implementation
    // ---------------------------------------------------------------------------
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        ObjectList = new GameObject[(int)ObjectNameType.MAX];
        SetUpData(datacenter, attentionData, targetObject);

        FindGameObject(ref ObjectList, targetObject, null);

        UpdateData();

        // Must be set before DoGetMethod runs, because UpdatePowerData reads it.
        parentsObj = targetObject;
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        UpdatePowerData();
    }

    public void DoDestroy()
    {
    }

    private bool UpdatePowerData()
    {
        // No details yet returns false, and the next DoGetMethod call tries again.
        WuYingPlayerDeitalResPacket otherPlayer = DC.GetOtherPlayerDeital(RankData.playerID);
        if (otherPlayer == null)
        {
            return false;
        }

        OpenReviewBtnLogic openReviewBtnLogic = parentsObj.GetComponent<OpenReviewBtnLogic>();
        openReviewBtnLogic.Target = OpenReviewBtnLogic.eTarget.GoToPlayerReview;
        openReviewBtnLogic.SetObjects(otherPlayer.playerID, (int)UI_OtherPlayerReview.EDefaultPage.Equipment);

        return true;
    }

    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        
    }

    private bool UpdateData()
    {
        if (extItem == null)
        {
            extItem = TargetObject.GetComponent<TeldatiaExtenGameItemBase>();
        }
        RankData = DC.fuMoService.FuMoRepTop10RankingList[extItem.num];

        // Shows the name of source item 500008 followed by the player's repCount in orange.
        string str = DC.GetItemFormSoureData(500008).name + DC.GetGameText(eGameText.COLOR_ORANGE, RankData.repCount.ToString());
        ChangeText(str, ref ObjectList[(int)ObjectNameType.playerPower], false);

        // The rank number is one-based: num 0 shows "1".
        ChangeText((extItem.num + 1).ToString(), ref ObjectList[(int)ObjectNameType.range], false);

        // Only the first three ranks turn a crown on; other rows leave the crowns as they are.
        if (extItem.num == 0)
        {
            ObjectList[(int)ObjectNameType.crown1].SetActive(true);
        }
        else if (extItem.num == 1)
        {
            ObjectList[(int)ObjectNameType.crown2].SetActive(true);
        }
        else if (extItem.num == 2)
        {
            ObjectList[(int)ObjectNameType.crown3].SetActive(true);
        }

        ChangeText(DC.GetGameText(eGameText.RANKING), ref ObjectList[(int)ObjectNameType.rankText], false);

        // The icon string must parse as an integer, or int.Parse throws; -1 keeps the default card
        // icon.
        int iconId = int.Parse(RankData.icon);
        string iconString = "soulcard_icon_default";
        if (iconId != -1)
        {
            iconString = EquipItemProxy.GetGoods(iconId).GetDetailProxy().assetLittleIcon;
        }

        // One coroutine loads both icons, pairing names and targets by index.
        TeldatiaThread.Start(ChangeIconList(new string[] { "arena_rank_01", iconString }, new GameObject[] { ObjectList[(int)ObjectNameType.rankBase], ObjectList[(int)ObjectNameType.playerIcon] }, false));

        ChangeText(RankData.name.ToString(), ref ObjectList[(int)ObjectNameType.plalyerName], false);

        return true;
    }

    /// <summary>
    /// Gets the enum from string.
    /// </summary>
    /// <returns>The enum from string.</returns>
    /// <param name="inStr">In string.</param>
    protected override int GetEnumFromString(string inStr)
    {
        // Unknown child names give None.
        switch (inStr)
        {
      	    case "rankBase":
      		    {
      			    return (int)ObjectNameType.rankBase;
      		    }
	            case "rankText":
      		    {
      			    return (int)ObjectNameType.rankText;
      		    }
	            case "range":
      		    {
      			    return (int)ObjectNameType.range;
      		    }
            case "playerIcon":
      		    {
      			    return (int)ObjectNameType.playerIcon;
      		    }
            case "plalyerName":
      		    {
      			    return (int)ObjectNameType.plalyerName;
      		    }
            case "playerPower":
      		    {
      			    return (int)ObjectNameType.playerPower;
      		    }
            case "crown1":
      		    {
      			    return (int)ObjectNameType.crown1;
      		    }
            case "crown2":
      		    {
      			    return (int)ObjectNameType.crown2;
      		    }
            case "crown3":
      		    {
      			    return (int)ObjectNameType.crown3;
      		    }
        }
        return (int)ObjectNameType.None;
    }
}
