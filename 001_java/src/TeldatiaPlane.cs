using UnityEngine;

/// <summary>
/// The plain textured quad: a sortable panel whose width and height are set in pixels.
/// </summary>
public class TeldatiaPlane : TeldatiaSortBase
{
}
