using UnityEngine;

/// <summary>
/// Base of the layer extensions (slide, sequence, bar, key-in text); sits beside the layer's panel.
/// </summary>
public abstract class TeldatiaLayerExtenBase : MonoBehaviour
{
	/// <summary>
	/// World size of the panel on this object (its mesh size), zero without one.
	/// </summary>
	protected Vector2 baseSize
	{
		get
		{
			TeldatiaBasePlane plane = GetComponent<TeldatiaBasePlane>();
			return plane != null ? plane.meshSize : Vector2.zero;
		}
	}
}
