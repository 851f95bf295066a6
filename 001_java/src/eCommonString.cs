/// <summary>
/// SafeManager keys shared by screens and commands; a member's name (ToString) is the key, the same
/// text as the matching constant in Evnenia_Data_Setting.
/// </summary>
public enum eCommonString
{
    Lineup_BattleArray,
    Mail_Page,
    Mail_IsSlide,
    Mail_Switch_Tab,
    Mail_GetListType,
    Mail_OpenMailID,
    Mail_MailContent,
    Mail_FriendID,
    Role_Page_Type,
    Role_Equip_ItemSelected_PackID,
    Role_SellItem_Count,
    ColosseumSelectTab,
    ColosseumChallengeCommand,
    ColosseumRevengeCommand,
    ColosseumPayType,
}
