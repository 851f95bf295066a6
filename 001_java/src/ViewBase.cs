/*
 * Data record for one parsed view; viewArray and layerArray start empty and are filled with child
 * views and layers when SortViewHash links parents.
 */
using System.Collections.Generic;
using UnityEngine;

public class ViewBase
{
    public string tagName = string.Empty;
    public string xmlName = string.Empty;
    public string viewName = string.Empty;
    public string fatherView = string.Empty;
    public List<ViewBase> viewArray = new List<ViewBase>();
    public List<LayerBase> layerArray = new List<LayerBase>();
    public Vector2 viewSize = Vector2.zero; 
    public Vector3 viewPosition = Vector3.zero;
    public string viewPath = string.Empty;
    
}
