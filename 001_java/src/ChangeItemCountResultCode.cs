/// <summary>
/// Result of a bag item use (UseItemResPacket.error_code). BagResponseModule applies the rewards for
/// 0 and 7; 1 to 4 are the errors GUIConsumedItemModule tells apart, 5 and 6 the two after them.
/// </summary>
public enum ChangeItemCountResultCode : byte
{
    ChangeCount = 0,            //used
    CountIsInvalid = 1,         //wrong amount
    Invalid = 2,                //the value it restores is full already
    EquipmentIsFull = 3,        //no room for the equips it gives
    TypeError = 4,              //the item cannot be used or changed
    SoulCardPackIsFull = 5,     //no room for the soul cards it gives
    LevelRequirementError = 6,  //character level too low
    ChangeMaxCount = 7,         //used, up to the most that could be used
}
