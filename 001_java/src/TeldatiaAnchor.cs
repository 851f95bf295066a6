/// <summary>
/// Row is value / 4 and column is value % 4; for example, MiddleRight 6 gives row 1, column 2.
/// </summary>
public enum TeldatiaAnchor
{
    UpperLeft = 0,
    UpperCenter = 1,
    UpperRight = 2,
    MiddleLeft = 4,
    MiddleCenter = 5,
    MiddleRight = 6,
    LowerLeft = 8,
    LowerCenter = 9,
    LowerRight = 10,
}
