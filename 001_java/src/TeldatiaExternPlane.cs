using UnityEngine;

/// <summary>
/// A plane stretched as a grid of cells (baseExternCol x baseExternRow, 3x3 splits the texture into
/// nine parts) so its border keeps its pixel size; sized like TeldatiaPlane.
/// </summary>
public class TeldatiaExternPlane : TeldatiaPlane
{
}
