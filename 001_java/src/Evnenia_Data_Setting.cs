// ----------------------------
// For Teldatia Adhesive Define
// 宣告 Setting按鈕 名稱定義
// ----------------------------
public static class Evnenia_Data_Setting
{
	// ----------- 全部HUD -----------
	public const string UI_Global_Back_Command			   = "UI_Global_Back_Command";
	/// <summary>
	/// Each string here is a lookup key, and the cat trader code passes these constants to
	/// SafeManager.Instance Set, Get, Remove and ContainsKey, so writer and reader must use the
	/// same constant to reach the same entry.
	/// </summary>
	public const string UI_Role_Gift					   = "UI_Role_Gift";
	public const string UI_Role_EquipMent				   = "UI_Role_EquipMent";
	public const string UI_Soul_DrawCard                   = "UI_Soul_DrawCard";
	public const string UI_Role_Equip					   = "UI_Role_Equip";
	public const string UI_Activity_Bonus 				   = "UI_Activity_Bonus";
    // -----------------------------------

    // 人物裝備
    public const string Global_PlayerReview                 = "Global_PlayerReview";
    public const string Global_RoleReview                   = "Global_RoleReview";
    public const string Global_SkillReview                  = "Global_SkillReview";
    public const string Global_ComboSkillReview             = "Global_ComboSkillReview";
    public const string Global_EquipReview                  = "Global_EquipReview";
    public const string Global_SoulCardReview               = "Global_SoulCardReview";
    public const string Global_SoulCardFullSize             = "Global_SoulCardFullSize";
    public const string Global_ItemReview                   = "Global_ItemReview";
    public const string Global_Order_Type                   = "Global_Order_Type";
    public const string Global_Order_Index                  = "Global_Order_Index";
    public const string Global_Order_UpDown                 = "Global_Order_UpDown";
    /// <summary>
    /// The value is lower case while the name is mixed case, so code has to use the constant rather
    /// than retype the name.
    /// </summary>
    public const string Global_Goods_Prefab                 = "global_goods_prefab";
    public const string Global_SixFrameBoxRevies            = "Global_SixFrameBoxRevies";
    
    // Role Gift
    public const string Anim_LevelUpInto 					= "leveup_into_anime";
	public const string Anim_LevelUpOut  					= "leveup_out_anime";
	
	/// <summary>
	/// A format pattern with one placeholder: string.Format(NPC_Face, 3) gives "face_3".
	/// </summary>
	public const string NPC_Face							= "face_{0}";
	// 人物共用屬性
	// --- NPC
	public static eGameText[] Soul_List_Name =
	{
		eGameText.GOT_TIME,
		eGameText.SORT_WITH_CARD_ID,
		eGameText.HP,
		eGameText.ATK,
		eGameText.DEF,
		eGameText.MAX_HP,
		eGameText.MAX_ATK,
		eGameText.MAX_DEF,
	};

    public const string isShowLoading = "isShowLoading";
    public const string soulcard_icon_default = "soulcard_icon_default";
    public const string Command_Use_Str = "Command_Use_Str";
    public const string Role_Page_Type = "Role_Page_Type";
    public const string Role_List_PackID = "Role_List_PackID";
    public const string Role_Select_Equip_Type = "Role_Select_Equip_Type";
    public const string Role_RoleList_Next = "Role_RoleList_Next";
    public const string Role_RoleList_Back = "Role_RoleList_Back";
    public const string Role_Order_List_Name = "Role_Order_List_Name";
    public const string Role_Strengthen_Evnenia_Detail = "Role_Strengthen_Evnenia_Detail";
    public const string Role_Equip_OrderRank = "Role_Equip_OrderRank";
    public const string Role_Equip_OrderType = "Role_Equip_OrderType";
    
    /// <summary>
    /// Unlike its neighbours, this value begins with an underscore, so it reads as a suffix rather
    /// than a whole key.
    /// </summary>
    public const string Order_String = "_Order";
    public const string Order_Changed = "Order_Changed";
    
    public const string Role_Equip_EquipList = "Role_Equip_EquipList";
    public const string BE_Strengthens_Type = "BE_Strengthens_Type";
    public const string BE_EvoMake_Type = "BE_EvoMake_Type";
    public const string BE_SellEquip_Type = "BE_SellEquip_Type";
    public const string BE_ChangeEquip_Type = "BE_ChangeEquip_Type";
    public const string BE_Strengthens_List = "BE_Strengthens_List";
    public const string Role_Equip_ItemSelected_PackID = "Role_Equip_ItemSelected_PackID";
    public const string Role_Selected_Equip = "Role_Selected_Equip";
    public const string Role_Train_Type = "Role_Train_Type";
    public const string Role_EquipList_Update = "Role_EquipList_Update";
    public const string Role_SellItem_Count = "Role_SellItem_Count";
    public const string Role_Gift_Index = "Role_Gift_Index";

    public const string Role_Change_shell_Strengthens = "Role_Change_shell_Strengthens";
    public const string Role_Change_shell_Strengthens_back = "Role_Change_shell_Strengthens_back";
    public const string Role_Continue_Strengthens = "Role_Continue_Strengthens";
    public const string GodMake_Information = "GodMake_Information";

    public const string Soul_Page_Type = "Soul_Page_Type";
    public const string Soul_Quality_Selected = "Soul_Quality_Selected";
    public const string Soul_Change_Index = "Soul_Change_Index";
    public const string Soul_SelectCard_PackID = "Soul_SelectCard_PackID";
    /// <summary>
    /// The name says List but the value ends in Count; only the constant ties both sides together.
    /// </summary>
    public const string Soul_SellCard_List = "Soul_SellCard_Count";
    public const string Soul_SoulCardList_Update = "Soul_SoulCardList_Update";

    // 法師塔 資料
    public const string TianMing_LastStoryID = "TianMing_LastStoryID";
    public const string TianMing_LastChapter = "TianMing_LastChapter";
    public const string TianMing_LastChapterID = "TianMing_LastChapterID";
    public const string TianMing_LastSection = "TianMing_LastSection";
    public const string TianMing_LastSectionID = "TianMing_LastSectionID";
    public const string TianMing_Page = "TianMing_Page";
    public const string TianMing_IsSlide = "TianMing_IsSlide";
    public const string TianMing_LastSectionPosition = "TianMing_LastSectionPosition";
    public const string TianMing_Record = "TianMing_Record";
    public const string TianMing_LastView = "TianMing_LastView";
    public const string TianMing_IsNew = "TianMing_IsNew";

    // 每日副本 資料
    public const string TianMing_DailyChapterHaveRead = "TianMing_DailyChapterHaveRead";

    // 法師塔 資料
    public const string TianMing_ChapterList = "TianMing_ChapterList";
    public const string TianMing_SectionList = "TianMing_SectionList";
    public const string TianMing_ChapterDontReload = "TianMing_ChapterDontReload";


    // 陣型
    public const string Lineup_SelectLineupPartTab = "Lineup_SelectLineupPartTab";
    public const string Lineup_BattleArray = "Lineup_BattleArray";
    public const string Soul_3D_BackGround_Evnenia = "Soul_3D_BackGround_Evnenia";

    // 好友
    public const string BE_Friend_List = "BE_Friend_List";
    public const string BE_Friend_ListType = "BE_Friend_ListType";
    public const string BE_Friend_SearchName = "BE_Friend_SearchName";
    public const string BE_TargetFriend = "BE_TargetFriend";
    public const string BE_FriendsInviteID = "BE_FriendsInviteID";
    public const string BE_FriendPage = "BE_FriendPage";
    public const string BE_FriendListChange = "BE_FriendListChange";
    public const string BE_FriendListPlatform = "BE_FriendListPlatform";
    public const string BE_FriendFBInviteIDs = "BE_FriendFBInviteIDs";

    // LINE 邀請獎勵
    public const string BE_LineInviteGiftID = "BE_LineInviteGiftID";
    public const string BE_LineInviteGiftType = "BE_LineInviteGiftType";

    //道具
    public const string BE_ItemPage = "BE_ItemPage";
    public const string BE_Items = "BE_Items";
    public const string BE_Selected_Item_List = "BE_Selected_Item_List";
    public const string Bag_ItemList_Update = "Bag_ItemList_Update";
    public const string Bag_ItemList_Type = "Bag_ItemList_Type";
    public const string BE_Items_ShowBox_Item = "BE_Items_ShowBox_Item";
    public const string BE_Items_ShowBox_Equip = "BE_Items_ShowBox_Equip";
    public const string BE_Items_ShowBox_SoulCard = "BE_Items_ShowBox_SoulCard";
    public const string BE_Items_ShowBox_OK = "BE_Items_ShowBox_OK";
    public const string BE_Item_ShowBox_ShowOff = "BE_Item_ShowBox_ShowOff";

    /// <summary>
    /// The value ends in "_Ok" while the name ends in "_OK", so the two spellings are not
    /// interchangeable.
    /// </summary>
    public const string Soul_Card_Changed_OK = "Soul_Card_Changed_Ok";
    public const string Soul_Card_Change_Skill = "Soul_Card_Change_Skill";
    public const string Soul_Card_Continue_Draw = "Soul_Card_Continue_Draw";
    public const string Soul_Card_Continue_Strengthen = "Soul_Card_Continue_Strengthen";

    // 帳戶
    public const string ChangeIconPage = "ChangeIconPage";
    public const string ChangeIconPageNow = "ChangeIconPageNow";
    public const string NowChooseIconNum = "NowChooseIconNum";
    public const string NowChooseIconConfirm = "NowChooseIconConfirm";
    public const string NowIcons = "NowIcons";

    //DialogMemeber
    public const string DialogMember = "DialogMember";

    //LoadingMemeber
    public const string LoadingMember = "LoadingMember";

    //AnimaMem
    public const string AnimaMember = "AnimaMember";

    //法塔競技
    public const string ColosseumSelectTarget = "ColosseumSelectTarget";
    /// <summary>
    /// The value drops the "Index" part of the name, and the next two constants likewise carry
    /// values that differ from their names.
    /// </summary>
    public const string ColosseumSelectTabIndex = "ColosseumSelectTab";
    public const string ColosseumClickFightBtn = "ColosseumClickBtn";
    public const string ColosseumChallengeIndex = "ColosseumChallengeCommand";
    public const string ColosseumRevengePlayerID = "ColosseumRevengeCommand";  //這其實是Rank 命名沒改
    public const string ColosseumPayType = "ColosseumPayType";
    public const string ColosseumShowDetail = "ColosseumShowDetail";
    public const string ColosseumPayTypeMessage = "ColosseumPayTypeMessage";
    public const string ColosseumRankUpgrade = "ColosseumRankUpgrade";
    public const string ColosseumChangeTeam = "ColosseumChangeTeam";
    public const string ColosseumRecord = "ColosseumRecord";  //檢視戰報

    //Mail
    public const string Mail_Switch_Tab = "Mail_Switch_Tab";
    public const string Mail_FriendID = "Mail_FriendID";
    public const string Mail_OpenMailID = "Mail_OpenMailID";
    public const string Mail_MailContent = "Mail_MailContent";
    public const string Mail_Page = "Mail_Page";
    public const string Mail_IsSlide = "Mail_IsSlide";
    public const string Mail_LastMailList = "Mail_LastMailList";
    public const string Mail_isGetSamsungECoin = "Mail_isGetSamsungECoin";
    public const string Mail_LastECoin_FaceForeHead = "Mail_LastECoin_FaceForeHead";
    public const string Mail_GetListType = "Mail_GetListType";
    
    public const string Mail_Equip_ShowOffList = "Mail_Equip_ShowOffList";
    public const string Mail_SoulCard_ShowOffList = "Mail_SoulCard_ShowOffList";
    public const string Mail_ShowOffList_Flag = "Mail_ShowOffList_Flag";

    // 副木
    public const string FuMo_Page = "FuMo_Page";
    public const string FuMo_IsSlide = "FuMo_IsSlide";
    public const string FuMo_IsAT = "FuMo_IsAT";
    public const string FuMo_SelectBoss = "FuMo_SelectBoss";
    public const string FuMo_BossSerialID = "FuMo_BossSerialID";
    public const string FuMo_Record = "FuMo_Record";
    public const string FuMo_WaitFriendList = "FuMo_WaitFriendList";
    public const string FuMo_WaitGlobalList = "FuMo_WaitGlobalList";
    public const string FuMo_Public2Friend = "FuMo_Public2Friend";
    public const string FuMo_ShowOffFlag = "FuMo_ShowOffFlag";
    public const string FuMo_BossType = "FuMo_BossType";


    //每日登入
    public const string LoginBonus_Click = "LoginBonus_Click";
    public const string LoginBonus_ClickBoxNum = "LoginBonus_ClickBoxNum";

    //Store
    public const string Store_Page_Type = "Store_Page_Type";
    public const string Store_Web_URL = "Store_Web_URL";
    public const string Store_Normal_Buy = "Store_Normal_Buy";
    public const string Store_Other_Buy = "Store_Other_Buy";
	public const string Store_Hami_Number = "Store_Hami_Number";
	public const string Store_Hami_Uid = "Store_Hami_Uid";
	public const string Store_Hami_Account = "Store_Hami_Account";
    public const string Store_I_AM_In_Store = "Store_I_AM_In_Store";
    public const string Store_I_AM_From_Menu = "Store_I_AM_From_Menu";

    //Achievement
    public const string Achievement_Page_Type = "Achievement_Page_Type";


    //Home
    public const string Home_Web_URL = "Home_Web_URL";

    //Old Class

    public const string SelectPartner = "SelectPartner";
    public const string ChangeEquipPage = "ChangeEquipPage";
    /// <summary>
    /// These values are short abbreviations that do not spell out the constant names, so search for
    /// the constant, not the text.
    /// </summary>
    public const string SelectPartnerPackID = "SPPID";
    public const string PartnerGiftAddValue = "PGAV";
    public const string PartnerGiftMessage = "PGMsg";
    public const string StrengthenPage = "StrengthPage";
    public const string Role_SelectLineupPartTab = "Role_SelectLineupPart";

    //Fight
    public const string FightSkillAssetID = "playerSkillPrefab";
    public const string FightSkillTopAssetID = "enemySkillPrefab";
    public const string FightPlayerIconSuccess = "FPIS";
    public const string FightEnemyIconSuccess = "FEIS";
    /// <summary>
    /// These values are generic words; any other key with the same text in the same store would
    /// address the same entry.
    /// </summary>
    public const string FightChapterID = "ChapterID";
    public const string FightSectionID = "SectionID";
    public const string FightChapterTitle = "FCT";
    public const string FightChapterPartTitle = "FCPT";
    /// <summary>
    /// The value reads "FightingChestCount", not the constant's name.
    /// </summary>
    public const string FightChestCount = "FightingChestCount";
    public const string FightIsPVP = "FightIsPVP";
    public const string FightIsPVE = "FightIsPVE";
    public const string FightIsBoss = "FightIsBoss";

    //Message
    public const string BE_Strengthens_Result = "BE_Strengthens_Result";
    public const string BE_Strengthens_isWaitingStrengthens = "BE_Strengthens_isWaitingStrengthens";
    public const string BE_Strengthens_isWaitingChangeChance = "BE_Strengthens_isWaitingChangeChance";
    public const string BE_Strengthens_isLevelChange = "BE_Strengthens_isLevelChange";
    public const string BE_Strengthens_failReturn = "BE_Strengthens_failReturn";

    public const string BE_Strengthens_beforeEquip = "BE_Strengthens_beforeEquip";
    public const string BE_Strengthens_afterEquip = "BE_Strengthens_afterEquip";

    public const string BE_Message_Type = "BE_Message_Type";
    public const string BE_Message_Title = "BE_Message_Title";
    public const string BE_Message_Content = "BE_Message_Content";
    public const string BE_Message_ConsumeItem = "BE_Message_ConsumeItem";
    public const string BE_Message_ConsumeItemCount = "BE_Message_ConsumeItemCount";
    public const string BE_Message_TipIconAssid = "BE_Message_TipIconAssid";
    public const string BE_Message_TipText = "BE_Message_TipText";
    public const string BE_Message_BtnCommand = "BE_Message_BtnCommand";
    public const string BE_Message_BackBtnCommand = "BE_Message_BackBtnCommand";
    public const string BE_Message_BtnWithCommandText = "BE_Message_BtnWithCommandText";
    public const string BE_Message_BtnWithBackText = "BE_Message_BtnWithBackText";
    public const string BE_Message_LoadingText = "BE_Message_LoadingText";

    public const string SoulCard = "SoulCard";
    public const string Soul_SelectPartnerTab = "Soul_SelectPartnerTab";
    public const string Soul_SelectSoulTab = "Soul_SelectSoulTab";
    public const string Soul_SelectSoulSlide = "Soul_SelectSoulSlide";
    
    public const string TipMassageAssetID = "TipMsgAll";

    public const string Soul_ReviewSoulCardPackId = "Soul_ReviewSoulCardPackId";
    public const string Soul_IsLockATK = "Soul_IsLockATK";
    public const string Soul_IsLockDEF = "Soul_IsLockDEF";
    public const string Soul_IsLockHP = "Soul_IsLockHP";

    public const string Bag_Use_Item_PackID = "Bag_Use_Item_PackID";
    public const string Bag_Buy_Equip_Bag = "Bag_Buy_Equip_Bag";
    public const string Bag_Sell_Flag = "Bag_Sell_Flag";
    public const string Bag_Sell_Equip = "Bag_Sell_Equip";
    public const string Bag_Switch_Equip = "Bag_Switch_Equip";
    public const string Bag_Auto_Sell_Equip = "Bag_Auto_Sell_Equip";
    public const string Bag_Open_Treasure_Equip_List = "Bag_Open_Treasure_Equip_List";
    public const string Bag_Open_Treasure_Item_List = "Bag_Open_Treasure_Item_List";
    public const string Bag_Sell_Equip_ID_List = "Bag_Sell_Equip_ID_List";
    public const string Bag_Sell_Equip_Type_List = "Bag_Sell_Equip_Type_List";
    public const string Bag_Sell_Equip_Count_List = "Bag_Sell_Equip_Count_List";


    /// <summary>
    /// These are static fields, not const, so any code can reassign them at run time and every
    /// later reader sees the new value.
    /// </summary>
    public static int noSpecialProperty = 0;
    public static int hightQualityPropertyLine = 4;

    //---------------Service-------------
    public const string LoginAccount = "LoginAccount";
    public const string LoginPassword = "LoginPassword";

    //---------------Family--------------
    public const string ConsumedUseItemID = "ConsumedUseItemID";
    public const string ConsumedUseCount = "ConsumedUseCount";
    
    //---------------教學前導-----------
	public const string BE_TutorialAnimaID

        = "BE_TutorialAnimaID";
	public const string BE_TutorialPlayAnima = "BE_TutorialPlayAnima";
   
	//---------- ------NetManager --------
	
	public const string isSendPing = "isSendPing";
	
	//----------------三星訊息----------------
	
    public const string SAMSUNG_Title = "SAMSUNG_Title";
	public const string SAMSUNG_Url = "SAMSUNG_Url";
	public const string SAMSUNG_CallBack = "SAMSUNG_CallBack";
	
	/// <summary>
	/// All three members are negative, so none of them equals 0 or any positive value kept in the
	/// same int.
	/// </summary>
	public enum TabStatus : int
	{	
		Unload = -1,
		Lock = -2,
		Unused = -3,
	}
	
	public const string ProductsLeadActIsNull = "ProductsLeadActIsNull";

	//貓商人
    public const string CatTrade_Evnenia = "CatTrade_Evnenia";
    /// <summary>
    /// The value adds "_Key" to the name, as does the next constant.
    /// </summary>
    public const string isNewCatTrade = "isNewCatTrade_Key";
    public const string isVipCatCalled = "isVipCatCalled_Key";
    /// <summary>
    /// CatIn reads this key as a bool. When it is true, CatIn plays the show-products clip once and
    /// then removes the key.
    /// </summary>
    public const string isVIPCatFirstMoveIn = "isVIPCatFirstMoveIn";

    // 前往試煉任務
    public const string DoTrainingTrip_CommandParams = "DoTrainingTrip_CommandParamseKey";
    //
    public const string Formation_3D_Evnenia = "Formation_3D_Evnenia";

    //富瑩
    public const string FUYING_DEFAULT_ICON = "FuYing_player_default";  //先與DC中判斷為讀取地端Setting的 AvatarAssetID 
    public const string FUYING_WAGER_SERIAL_ID = "FuYing_Wager_Serial_Id";
    public const string FUYING_PAGE_TYPE = "FuYing_Page_Type";
    /// <summary>
    /// The value ends in "Ecoin_Amount" while the name ends in "ECOIN".
    /// </summary>
    public const string FUYING_WAGER_ECOIN = "FuYing_Wager_Ecoin_Amount";
    public const string FUYING_WAGER_FYRGID = "FuYing_Wager_FyRgID";
    public const string FUYING_IN_WEB_APPLY = "FuYing_In_Web_Apply";

    //
    public const string GoStoreCallBackCmd = "GoStoreCallBackCmd";


    //PVP從通知觸發
    public const string ClickPVPPageGoReplay = "ClickPVPPageGoReplay";

    public const string NewAddPartnerID = "NewAddPartnerID";

    //通知行為類型
    public const string LineTypeOfShowOffMessage = "LineTypeOfShowOffMessage";

    //19可以新增的
    public const string Global = "Global";
    // V_Global_{0}_TMessage
    public const string V_Global__TMessage = "V_Global__TMessage";
    public const string TMessage = "TMessage";

    public const string OpenDialogByShowOff = "OpenDialogByShowOff";

    //EquipName
    public static string EquipIconAssId = "EquipDisplayIcon";
    public static string[] EquipPropertiesTypeAssId = new string[] { "ppi0", "ppi1", "ppi2" };
    /// <summary>
    /// CenterMessageAssId and LittleMessageAssId start with the same value, so both point at the
    /// same asset until one of them is reassigned.
    /// </summary>
    public static string CenterMessageAssId = "PromptBox1";
    public static string LittleMessageAssId = "PromptBox1";
    public static string PayBadgeMessageAssId = "ColosseumMessageBadge";
    public static string PayECoinMessageAssId = "ColosseumMessageECoin";
}
