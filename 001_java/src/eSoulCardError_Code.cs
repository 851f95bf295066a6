/// <summary>
/// The error code of a soul card sale reply (SellItemResPacket.error_code).
/// </summary>
public enum eSoulCardError_Code : byte
{
    NO_ERROR = 0,
}
