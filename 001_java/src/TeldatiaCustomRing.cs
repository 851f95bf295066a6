using UnityEngine;

/// <summary>
/// Ring-shaped progress bar (the experience rings): progress 0..1 is drawn through the alpha
/// cutoff of the ring's material, whose texture fades around the ring.
/// </summary>
public class TeldatiaCustomRing : MonoBehaviour
{
    private float _progress;
    public float progress
    {
        get
        {
            return _progress;
        }
        set
        {
            _progress = Mathf.Clamp01(value);
            Renderer ring = GetComponent<Renderer>();
            if (ring != null && ring.material != null)
            {
                ring.material.SetFloat("_Cutoff", 1f - _progress);
            }
        }
    }
}
