/// <summary>
/// Result codes of a nickname request (SetUserNameResPacket.errorCode), as the name screens read
/// them: 1 a first name set (the guide goes on), 2 a rename done; errors negative.
/// </summary>
public enum eUserSetting
{
    SET_NAME_FAIL_NAME_DUPLICATE = -3,
    SET_NAME_FAIL_ECOIN_NOT_ENOUGH = -2,
    SET_NAME_FAIL_NAME_ILLEAGAL = -1,
    SET_NAME_ROOKIE_OK = 1,
    SET_NAME_OK = 2,
}
