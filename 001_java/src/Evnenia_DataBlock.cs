/// <summary>
/// Declares independent enums whose members have no explicit values, so each member equals its
/// zero-based position in its own list. Nothing ties one enum to another. Any code that stores,
/// sends or compares these values as integers depends on the member order staying as written,
/// because inserting a member shifts the value of every member after it. Member counts vary from
/// one to nineteen.
/// </summary>
public enum Evnenia_AccountFunctionType { //AccountGUI
	Evnenia_Account_PVE,
	Evnenia_Account_LevelUp,
	Evnenia_Account_PVP,
	Evnenia_Account_FuMo,
	Evnenia_Account_PVE_TBox
};

/// <summary>
/// Two members, valued 0 and 1.
/// </summary>
public enum Evnenia_AchievementType {
	Evnenia_Achievement_List,
	Evnenia_Achievement_ListContent
};

public enum Evnenia_BagFunctionType {
	Evnenia_Item_List,
	Evnenia_Item_Info,
	Evnenia_Item_Title,
	Evnenia_Item_ShowBox
};

public enum Evnenia_CatTraderFunctionType {
	Evnenia_CatTrader_Display,
	Evnenia_CatTrader_3DController,
	Evnenia_CatTrader_WebPage
};

public enum Evnenia_ChatRoomFunctionType{
	Evnenia_ChatRoom_Title, 
	Evnenia_ChatRoom_List,
	Evnenia_ChatRoom_Content
};

/// <summary>
/// Seven members, so Evnenia_Colosseum_ReportList is 6.
/// </summary>
public enum Evnenia_ColosseumFunctiontype {
	Evnenia_Colosseum_Homepage,
	Evnenia_Colosseum_EnemyList,
	Evnenia_Colosseum_Enemy,
	Evnenia_Colosseum_RankingList,
	Evnenia_Colosseum_Ranking,
	Evnenia_Colosseum_PostList,
	Evnenia_Colosseum_ReportList
};

/// <summary>
/// Evnenia_Dialog_Partner3D is 3.
/// </summary>
public enum Evnenia_DialogFunctionType{
	Evnenia_Dialog_Loading,
	Evnenia_Dialog_Msg,
	Evnenia_Dialog_Anima,
	Evnenia_Dialog_Partner3D
};

public enum Evnenia_FightingFunctionType{
	Evnenia_Fighting_StageControl,
	Evnenia_Fighting_Chat
};

/// <summary>
/// Evnenia_Formation_Tutorial is 4.
/// </summary>
public enum Evnenia_FormationFunctionType{
	Evnenia_Formation_Room,
	Evnenia_Formation_ReviewList,
	Evnenia_Formation_Web,
	Evnenia_Formation_3DController,
	Evnenia_Formation_Tutorial
};

/// <summary>
/// Sixteen members; Evnenia_Friend_Tutorial is 15, and adding a member before it changes that
/// value.
/// </summary>
public enum Evnenia_FriendFunctionType {
	Evnenia_Friend_List,
	Evnenia_Friend_Info,
	Evnenia_Friend_ShareCodeReward,
	Evnenia_Friend_FriendLoginReward,
	Evnenia_Friend_InviteCode,
	Evnenia_Friend_SearchFrom,
	Evnenia_Friend_Main,
	Evnenia_Friend_New_ShareFrame,
	Evnenia_Friend_New_Share,
	Evnenia_Friend_New_Invite,
	Evnenia_Friend_New_InviteFriendIcon,
	Evnenia_Friend_Info_Line,
	Evnenia_Friend_Invite_Line,
	Evnenia_Friend_Invite_Info_Line,
	Evnenia_Friend_LineItemReview,
	Evnenia_Friend_Tutorial
};

/// <summary>
/// Evnenia_FuMo_RankingList is 7.
/// </summary>
public enum Evnenia_FuMoFunctionType{
	Evnenia_FuMo_Homepage,
	Evnenia_FuMo_KillList,
	Evnenia_FuMo_BossInfo,
	Evnenia_FuMo_HurtList,
	Evnenia_FuMo_BonusList,
	Evnenia_FuMo_WebPage,
	Evnenia_FuMo_Ranking,
	Evnenia_FuMo_RankingList
};

/// <summary>
/// The spaces before some commas have no effect on values; Evnenia_FuYing_WagePage is 5.
/// </summary>
public enum Evnenia_FuYingFunctionType{
	Evnenia_FuYing_Title,
	Evnenia_FuYing_Web,
	Evnenia_FuYing_List,
	Evnenia_FuYing_ListContent ,
	Evnenia_FuYing_WagerList ,
	Evnenia_FuYing_WagePage
};

public enum Evnenia_GlobalActivityFunctionType{
	Evnenia_GlobalActivity_Web,
	Evnenia_GlobalActivity_ShowOffMessage
};

/// <summary>
/// Ends without the trailing semicolon the other enums carry, which C# permits;
/// Evnenia_Global_TutorialAnima is 18.
/// </summary>
public enum Evnenia_GlobalFunctionType {
	Evnenia_Global_PlayerInfo,
	Evnenia_Global_ChangeIcon,
	Evnenia_Global_ChangeIconChild,
	Evnenia_Global_ChangeIconDisPlay,
	Evnenia_Global_ChangeName,
	Evnenia_Global_OrderDialog,
	Evnenia_Global_PlayerReview,
	Evnenia_Global_RoleReview,
	Evnenia_Global_SkillReview,
	Evnenia_Global_ComboSkillReview,
	Evnenia_Global_EquipReview,
	Evnenia_Global_SoulCardReview,
	Evnenia_Global_ItemReview,
	Evnenia_Global_Menu,
	Evnenia_Global_SoulCardFullSize,
	Evnenia_Global_Marquees,
	Evnenia_Global_VipItemReview,
	Evnenia_Global_SixFrameReview,
	Evnenia_Global_TutorialAnima
}

public enum Evnenia_GuideFunctionType{
	Evnenia_Guide_TAll,
	Evnenia_Guide_Chat,
	Evnenia_Guide_Name,
	Evnenia_Guide_Fighting_T3D,
	Evnenia_Guide_Rule
};

public enum Evnenia_HomeFunctionType{
	Evnenia_Home_HomePage,
	Evnenia_Home_Web
};

public enum Evnenia_LineupFunctionType{
	Evnenia_Lineup_RoleList,
	Evnenia_Lineup_RoleListContent,
	Evnenia_Lineup_3D
};

/// <summary>
/// Single-member enums like this one have only 0 as a named value.
/// </summary>
public enum  Evnenia_LoginBonusType{ 
	Evnenia_LoginBonus_All
};

/// <summary>
/// One member, value 0.
/// </summary>
public enum Evnenia_LoginType{
	Evnenia_Login_All
};

public enum Evnenia_MailFunctionType{ 
	Evnenia_Mail_Homepage,
	Evnenia_Mail_TopTab,
	Evnenia_Mail_MailList,
	Evnenia_Mail_FriendMailList,
	Evnenia_Mail_MailContent_TInfo1
};

public enum Evnenia_RoleEquipFunctionType{
	Evnenia_RoleEquip_Tittle,
	Evnenia_RoleEquip_EquipList,
	Evnenia_RoleEquip_Order,
	Evnenia_RoleEquip_Item,
	Evnenia_RoleEquip_Buttons
};

/// <summary>
/// One member, value 0.
/// </summary>
public enum Evnenia_RoleEquipGodMakeFunctionType{
	Evnenia_RoleEquipGodMake_GodMake
};

public enum Evnenia_RoleEquipStrengthenFunctionType{
	Evnenia_RoleEquipStrengthen_Tittle,
	Evnenia_RoleEquipStrengthen_Strengthen,
	Evnenia_RoleEquipStrengthen_Detail
};

public enum Evnenia_RoleFunctionType{
	Evnenia_Role_Home,
	Evnenia_Role_Tutorial
};

public enum Evnenia_RoleListFunctionType{
	Evnenia_RoleList_RoleList,
	Evnenia_RoleList_ListContent
};

public enum Evnenia_RoleSkillFunctionType{
	Evnenia_RoleSkill_Training
};

/// <summary>
/// Evnenia_Setting_Player is 2.
/// </summary>
public enum Evnenia_SettingType{
	Evnenia_Setting_All,
	Evnenia_Setting_OpenToturials,
	Evnenia_Setting_Player
};

/// <summary>
/// Thirteen members, ending at Evnenia_Soul_TenDrawReview = 12.
/// </summary>
public enum Evnenia_SoulFunctionType{
	Evnenia_Soul_Home,
	Evnenia_Soul_DrawCard,
	Evnenia_Soul_PartnerList,
	Evnenia_Soul_EquipState,
	Evnenia_Soul_SoulCardList,
	Evnenia_Soul_Strengthen,
	Evnenia_Soul_ComboList,
	Evnenia_Soul_3DBackground,
	Evnenia_Soul_Collect,
	Evnenia_Soul_Tutorial,
	Evnenia_Soul_EquipSoulCardSkill,
	Evnenia_Soul_DrawGoodsReview,
	Evnenia_Soul_TenDrawReview
};

public enum Evnenia_SpecialActivityFunctionType{
	Evnenia_ChickenBouns_MainDisplay,
	Evnenia_ChickenBouns_3DController
};

/// <summary>
/// Evnenia_Store_BuyMonthCardPoP is 8.
/// </summary>
public enum Evnenia_StoreFunctionType{
	Evnenia_Store_Title,
	Evnenia_Store_GoodsList,
	Evnenia_Store_GoodsContent,
	Evnenia_Store_VIP,
	Evnenia_Store_Number,
	Evnenia_Store_Web,
	Evnenia_Store_ECoinPage,
	Evnenia_Store_BuyEconPoP,
	Evnenia_Store_BuyMonthCardPoP
};

/// <summary>
/// Evnenia_Story_ItemIcon is 6.
/// </summary>
public enum Evnenia_StoryFunctionType{ //TAll_StoryGUI
	Evnenia_Story_BookList,
	Evnenia_Story_BookButton,
	Evnenia_Story_ChapterList,
	Evnenia_Story_ChapterButton,
	Evnenia_Story_SectionList,
	Evnenia_Story_SectionButton,
	Evnenia_Story_ItemIcon
};

/// <summary>
/// Evnenia_TrainingTrip_3DController is 2.
/// </summary>
public enum Evnenia_TrainingTripFunctionType{
	Evnenia_TrainingTrip_MainDisplay,
	Evnenia_TrainingTrip_PopViewDisplay,
	Evnenia_TrainingTrip_3DController
};
