/*
 * Adds MeshFilter and MeshRenderer during initialisation, only where missing, and reads or moves
 * the transform's position.
 */
using UnityEngine;

public abstract class TeldatiaGUIBase : TeldatiaGUIData
{

    public abstract bool isBuildingTexture { get; }

    /// <summary>
    /// Checks first, so calling it again adds nothing.
    /// </summary>
    protected void CreateComponent<T>() where T:Component
    {
        if (GetComponent<T>() == null)
            gameObject.AddComponent<T>();
    }

    /// <summary>
    /// 設立 MeshFilter 和 MeshRenderer
    /// </summary>
    protected override void InitTeldatiaGUI()
    {
        base.InitTeldatiaGUI();
        CreateComponent<MeshFilter>();
        CreateComponent<MeshRenderer>();
    }

    public void SetPosition(Vector3 iPosition)
    {
        transform.position = iPosition;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }
}
