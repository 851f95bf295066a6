/*
 * Fills one row of the arena ranking list. DoStart reads the row's entry from
 * allWuYingRankingStruct by the item number on the target object and shows rank, crown, rank icon,
 * player icon and name. DoGetMethod keeps calling UpdatePowerData, which blinks a loading text
 * until the player's details are cached, then sums partner power once and points the row's review
 * button at that player.
 */
using UnityEngine;
using P31RestKit;
using System.Linq;
using P31SMLocalNotification;

public class Evnenia_Colosseum_Ranking : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region ObjectNameType
    public enum ObjectNameType
    {
        None = -1,
        rankBase,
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
    #endregion

    /// <summary>
    /// -1 means the power is not yet computed; the sum starts from it and is offset by one
    /// afterwards.
    /// </summary>
    private int mPower = -1;
    /// <summary>
    /// Together with timer, drives the blinking loading text while details are missing.
    /// </summary>
    private bool isLoading = true;

    #region Definition Instance Variables
    public GameObject[] ObjectList;
    TeldatiaExtenGameItemBase extItem;
    RankingStruct RankData;
    GameObject parentsObj;
    int timer;
    #endregion

    #region Buiid In Methods
    #endregion

    #region Implement of Interface
    /// <summary>
    /// IDataCenterAdhesives相關-一開始需執行
    /// </summary>
    /// <param name="targetObject">附加目標物件</param>
    /// <param name="datacenter">DataCenter</param>
    public void DoStart( GameObject targetObject, object datacenter, string attentionData )
    {
        //預設
        ObjectList = new GameObject[ ( int )ObjectNameType.MAX ];

        SetUpData( datacenter, attentionData, targetObject );
        FindGameObject( ref ObjectList, targetObject );
        UpdateData();
        // Stored after UpdateData; UpdatePowerData uses it to reach the review button.
        parentsObj = targetObject;
    }

    /// <summary>
    /// IDataCenterAdhesives相關
    /// </summary>
    /// <param name="targetObject">附加目標物件</param>
    /// <param name="datacenter">DataCenter</param>
    public void DoGetMethod( GameObject targetObject, object datacenter, string attentionData )
    {
        UpdatePowerData ();
    }

    /// <summary>
    /// IDataCenterAdhesives相關
    /// </summary>
    public void DoDestroy()
    {
    }

    #endregion

    #region AdhesiveFunctions

    private bool UpdatePowerData()
    {
        // Each call checks the cache for the row's player.
        var playerData = DC.GetOtherPlayerDeital(RankData.playerID);

        if (playerData == null) {
            string text = string.Empty;
            // timer counts calls and flips isLoading each time it passes 30, so the label
            // alternates between the loading text and empty every 31 calls.
            timer++;
            if(timer > 30){
                timer = 0;
                isLoading = !isLoading;
            }
            if (isLoading){
                text = DC.GetGameText(eGameText.LOADING);
            }
            ChangeText( text, ref ObjectList[( int )ObjectNameType.playerPower] );
        }
        // The rest runs once: after the sum, mPower is at least 0.
        if (playerData == null || mPower >= 0) {
            return false;
        }

        var partnerData = playerData.wuYingPartnerData;
        // Only partners with a positive ID count. Starting at -1 and adding one afterwards gives
        // the plain sum: partners of 100 and 50 give -1 + 150 + 1 = 150.
        foreach (var partnerDeital in partnerData.Where( x => x.partnerID > 0 ))
        {
        mPower += partnerDeital.GetPower();
        }
        mPower ++;
        ChangeText( DC.GetGameText( eGameText.TOTAL_POWER, mPower ), ref ObjectList[( int )ObjectNameType.playerPower] );

        var btn = parentsObj.GetComponent<OpenReviewBtnLogic>();
        btn.Target = OpenReviewBtnLogic.eTarget.GoToPlayerReview;
        btn.SetObjects( new object[]{playerData.playerID, (int) eSubFunction.WuYing} );
        return true;
    }

    void OnMessageHandler( int iMsgCode, string iSender, params object[] iObject )
    {
    }
    //更新資料
    private bool UpdateData()
    {
        // extItem is fetched once, and its num selects this row's ranking entry.
        if ( extItem == null )
        { 
            extItem = TargetObject.GetComponent<TeldatiaExtenGameItemBase>();
        }

        RankData = DC.allWuYingRankingStruct[extItem.num];// none or null
        // The power label shows the loading text until UpdatePowerData replaces it.
        ChangeText( DC.GetGameText( eGameText.LOADING ), ref ObjectList[( int )ObjectNameType.playerPower] );
        if ( RankData == null )
        {
            return false;
        }
        ChangeText( RankData.playerRanking.ToString(), ref ObjectList[( int )ObjectNameType.range] );

        // Crowns are only switched on for ranks 1 to 3; nothing here turns them off.
        if ( RankData.playerRanking == 1 )
        {
            ObjectList[( int )ObjectNameType.crown1].SetActive( true );
        }
        else if ( RankData.playerRanking == 2 )
        {
            ObjectList[( int )ObjectNameType.crown2].SetActive( true );
        }
        else if ( RankData.playerRanking == 3 )
        {
            ObjectList[( int )ObjectNameType.crown3].SetActive( true );
        }

        ChangeText( DC.GetGameText( eGameText.RANKING ), ref ObjectList[( int )ObjectNameType.rankText] );

        var iconID = RankData.playerIconID;
        string iconAssetName = "soulcard_icon_default";
        // A player icon ID of -1 keeps the default card icon; any other ID uses that goods' small
        // icon asset.
        if(iconID != -1){
            iconAssetName = EquipItemProxy.GetGoods(iconID).GetDetailProxy().assetLittleIcon;
        }
        TeldatiaThread.Start( ChangeIconList( new string[] {
                RankData.WuYingRankingData.assetRankIcon ,
                iconAssetName
            },
                                          new GameObject[] { ObjectList[( int )ObjectNameType.rankBase],
                    ObjectList[( int )ObjectNameType.playerIcon] }, false ) );

        ChangeText( RankData.name.ToString(), ref ObjectList[( int )ObjectNameType.plalyerName] );
        return true;
    }
    #endregion

    #region Functions
    protected override int GetEnumFromString( string inStr )
    {
        switch ( inStr )
        {
            case "rankBase":
                return ( int )ObjectNameType.rankBase;

            case "rankText":
                return ( int )ObjectNameType.rankText;

            case "range":
                return ( int )ObjectNameType.range;

            case "playerIcon":
                return ( int )ObjectNameType.playerIcon;

            case "plalyerName":
                return ( int )ObjectNameType.plalyerName;

            case "playerPower":
                return ( int )ObjectNameType.playerPower;

            case "crown1":
                return ( int )ObjectNameType.crown1;

            case "crown2":
                return ( int )ObjectNameType.crown2;

            case "crown3":
                return ( int )ObjectNameType.crown3;

        }

        return ( int )ObjectNameType.None;
    }
    #endregion
}
