/// <summary>
/// EvoEquipResPacket.result: 0 success, a positive value failure, a negative one an error code.
/// </summary>
public enum eEvolveResut
{
    SUCCESS = 0,
    FAIL = 1,
}
