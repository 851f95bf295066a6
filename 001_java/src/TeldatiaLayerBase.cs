using UnityEngine;

/// <summary>
/// Component on every layer root of a view (the L_* prefabs); sorted by its view through
/// TeldatiaViewBase.LayerSorting.
/// </summary>
public class TeldatiaLayerBase : TeldatiaSortBase
{
}
