/// <summary>
/// DataModule messages the bag screens (item list, item info) read, each under the code its sender
/// uses.
/// </summary>
public enum eMsgMun
{
    BagChangeItemDone = eMsgCode.BagUseItemRes,         //BagResponseModule: (itemID, error code, equips, items, soul cards, 0)
    GetComboSkill = eMsgCode.Event_CollectNewComboSkill, //SoulCardService: (ComboSkillData[], soul card id)
    TakePictureCard = eMsgCode.Event_CollectNewCard,    //SoulCardService: (SoulCard)
    HidePopup = eMsgCode.SixFrameIsOK,                  //the reward frame has shown its goods
    BindingLine = eMsgCode.ShowOffOver,                 //a share view closed: share the next reward
    NotBindingLine = eMsgCode.BanShowOff,               //sharing is not possible (no bound account)
}
