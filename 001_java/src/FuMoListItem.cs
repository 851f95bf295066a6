using UnityEngine;

/// <summary>
/// One row of the FuMo boss lists: the boss as the server sent it, its table rows, its flee time
/// and the row's countdown text.
/// </summary>
public class FuMoListItem
{
    public FuMoBossStruct fuMoBossStruct;
    public FuMoBossData fuMoBossData;
    public FuMoBaseValueData fuMoBaseValueData;

    /// <summary>
    /// Flee time in DateTime ticks, compared with DC.Now.Ticks.
    /// </summary>
    public long endTicks;

    /// <summary>
    /// The row's "fleeTime" text object.
    /// </summary>
    public Transform FuMo_Times;
}
