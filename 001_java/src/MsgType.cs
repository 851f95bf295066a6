/// <summary>
/// Message kinds; Null is -1, and Max at 3 follows the three real kinds.
/// </summary>
public enum MsgType
{

    Null = -1,

    DiaLog,

    Loading,

    Anima,

    Max

}
