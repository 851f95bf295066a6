/*
 * Base for camera image effects. Start turns the component off when the platform has no
 * image-effect support or when the shader is missing or unsupported. Subclasses draw through a
 * material built from that shader on first use, and the material is destroyed whenever the
 * component is disabled.
 */
using UnityEngine;


[RequireComponent (typeof(Camera))]
[AddComponentMenu ("")]
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;

    virtual protected void Start ()
    {
		TeldatiaDebug.Log("!SystemInfo.supportsImageEffects:" + !SystemInfo.supportsImageEffects);
        if (!SystemInfo.supportsImageEffects)
        {
            base.enabled = false;
            return;
        }

		TeldatiaDebug.Log( "!shader || !shader.isSupported" + !shader + (!shader || !shader.isSupported));
        if (!shader || !shader.isSupported)
            base.enabled = false;
    }


    protected Material material {
        get {
            // A destroyed material compares equal to null in Unity, so the first access after
            // OnDisable builds a fresh one.
            if (m_Material == null) {
                m_Material = new Material (shader);
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }

    protected virtual void OnDisable ()
    {
        if (m_Material) {
            DestroyImmediate (m_Material);
        }
    }

    private Material m_Material;
}
