/*
 * Plain data record for one parsed layer and its parent view.
 */
using UnityEngine;
public class LayerBase
{
    public string layerName = string.Empty;
    public string fatherView = string.Empty;

    public Vector3 layerPosition = Vector3.zero;
    public string layerPath = string.Empty;
}
