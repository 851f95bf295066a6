using UnityEngine;

/// <summary>
/// Component on every view root (the V_* prefabs). TeldatiaViewTool fills tagName, xmlName, name
/// and the pixel size from the layout XML; TeldatiaGUIManager finds views by "@" + tagName and
/// xmlName + "#" + name. LayerSorting places the layers at their anchors inside the view.
/// </summary>
public class TeldatiaViewBase : TeldatiaSortBase
{
	/// <summary>
	/// Layer objects placed by LayerSorting, each with a TeldatiaSortBase.
	/// </summary>
	public GameObject[] layers = new GameObject[0];

	/// <summary>
	/// Resizes layers, keeping the entries that fit.
	/// </summary>
	public int layerCount
	{
		get { return layers == null ? 0 : layers.Length; }
		set { System.Array.Resize(ref layers, value); }
	}

	/// <summary>
	/// Places every layer at its anchor and layout inside this view's mesh size, in array order.
	/// False when a layer is missing or has no TeldatiaSortBase; the layers before it are placed.
	/// </summary>
	public bool LayerSorting()
	{
		if (layers == null)
			return false;
		TeldatiaViewTool.Instance.ReSetLayers();
		for (int i = 0; i < layers.Length; i++)
		{
			if (layers[i] == null)
				return false;
			TeldatiaSortBase sortLayer = layers[i].GetComponent<TeldatiaSortBase>();
			if (sortLayer == null)
				return false;
			Vector2 layerPos = TeldatiaViewTool.Instance.SetLayerPos(transform.position, Sort_Size, sortLayer);
			layers[i].transform.position = new Vector3(layerPos.x, layerPos.y, layers[i].transform.position.z);
		}
		return true;
	}
}
