/*
 * Holds the serialized texture size, mesh size, mesh, UV rects and texture list shared by the
 * plane classes, and derives sizes and rects from them. Writing vertices pushes them into the
 * mesh, recomputes the stored width and height from those vertices and raises OnVerticesUpdate.
 * Subclasses extend InitTeldatiaGUI, calling base first.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class TeldatiaGUIData : MonoBehaviour
{
    #region Data
    /// <summary>
    /// 貼圖Size
    /// </summary>
    [SerializeField]
    protected float m_TextureWidth;
    /// <summary>
    /// 貼圖Size
    /// </summary>
    [SerializeField]
    protected float m_TextureHeight;
    /// <summary>
    /// MeshSize
    /// </summary>
    [SerializeField]
    protected float m_MeshWidth;
    /// <summary>
    /// MeshSize
    /// </summary>
    [SerializeField]
    protected float m_MeshHeight;
    /// <summary>
    /// A view over m_MeshWidth and m_MeshHeight rather than a separate field.
    /// </summary>
    protected Vector2 m_MeshSize
    {
        get
        {
            return new Vector2(m_MeshWidth, m_MeshHeight);
        }
        set
        {
            m_MeshWidth = value.x;
            m_MeshHeight = value.y;
        }
    }
    /// <summary>
    /// MeshFilter Mesh
    /// </summary>
    [SerializeField]
    public Mesh m_Mesh;
    /// <summary>
    /// 多子物件的情况，每隔子物件的UV
    /// </summary>
    [SerializeField]
    protected Rect[] m_UVs;
    /// <summary>
    /// 子物件的UV
    /// </summary>
    [SerializeField]
    protected Rect m_UV;
    /// <summary>
    ///貼圖source
    /// </summary>
    [SerializeField]
    public List<Texture2D> textureSource;
    /// <summary>
    /// Unity世界的位置
    /// </summary>
    [SerializeField]
    protected Vector3 m_Position = Vector3.zero;

    /// <summary>
    /// 貼圖群組名稱
    /// </summary>
    [SerializeField]
    protected string m_textureGroup = "Default";
    #endregion

	/// <summary>
	/// 排版用Sapce
	/// </summary>
	public int paddingSpace = 1;
	/// <summary>
	/// 設定並計算Mesh尺寸
	/// </summary>
	/// <value>The vertices.</value>
    public Vector3[] vertices
    {
        get
        {
            return m_Mesh.vertices;
        }
        set
        {
            // Does nothing without a mesh. More than four vertices means a grid of thirds, so the
            // first cell's size, from vertex 1 to vertex 2, is multiplied by three; e.g. a cell 1
            // wide gives m_MeshWidth 3. Both branches raise OnVerticesUpdate.
            if (m_Mesh != null)
            {
                m_Mesh.vertices = value;

                if (m_Mesh.vertices.Length > 4)
                {
                    m_MeshWidth = (Mathf.Abs(m_Mesh.vertices[2].x - m_Mesh.vertices[1].x) * 3);
                    m_MeshHeight = (Mathf.Abs(m_Mesh.vertices[2].y - m_Mesh.vertices[1].y) * 3);
                    CallEvent(Callback.OnVerticesUpdate);
                }
                else
                {
                    m_MeshWidth = (Mathf.Abs(m_Mesh.vertices[2].x - m_Mesh.vertices[1].x));
                    m_MeshHeight = (Mathf.Abs(m_Mesh.vertices[2].y - m_Mesh.vertices[1].y));
                    CallEvent(Callback.OnVerticesUpdate);
                }
            }
        }
    }
	/// <summary>
	/// 取得原本物件的Mesh尺寸
	/// </summary>
	/// <value>The size of the native mesh.</value>
    public Vector2 nativeMeshSize
    {
        get
        {
            return new Vector2(m_MeshWidth, m_MeshHeight);
        }
    }

	/// <summary>
	/// 原本Mesh的頂點資料
	/// </summary>
	/// <value>The native vertices.</value>
    public Vector3[] nativeVertices
    {
        // A single quad of the stored full size centred on the origin, whatever the grid counts.
        get
        {
            return TeldatiaBasePlane.CreateVertices(m_MeshWidth, m_MeshHeight, Vector2.zero);
        }
    }
	/// <summary>
	/// 原本依照當前position的Mesh範圍
	/// </summary>
	/// <value>The meshRect.</value>
    public Rect nativeMeshRect
    {
        // Centred on transform.position with the stored size; e.g. position (2,1) and size 4×2
        // give xMin 0, yMin 0, xMax 4, yMax 2.
        get
        {
            Vector2 newMeshSizeHalf = nativeMeshSize * 0.5f;
            return Rect.MinMaxRect(transform.position.x - newMeshSizeHalf.x,
                                    transform.position.y - newMeshSizeHalf.y,
                                    transform.position.x + newMeshSizeHalf.x,
                                    transform.position.y + newMeshSizeHalf.y);
        }
    }
	/// <summary>
	/// 實際世界的位置
	/// </summary>
	/// <value>The position.</value>
	public Vector3 position
	{
		get
		{
			return m_Position;
		}
	}
	/// <summary>
	/// 圖片群組
	/// </summary>
	/// <value>The texture group.</value>
	public string TextureGroup
	{
		get
		{
			return m_textureGroup;
		}
		set
		{
			m_textureGroup = value;
		}
	}
    /// <summary>
    /// 物件中ＵＶ資料的讀寫
    /// </summary>
    /// <value>The edit UV.</value>
	public List<Rect> EditUV
    {
        // Returns a copy, so editing the list does not reach m_UVs until it is assigned back.
        get
        {
			return new List<Rect>(m_UVs);
        }
        // The first rect becomes m_UV, so an empty list makes that read throw. SetUV is not
        // called, so the mesh keeps its UVs until rebuilt.
        set
        {
            m_UVs = value.ToArray();
			m_UV = m_UVs[0];
        }
    }

    public delegate void EventHandle();
    public event EventHandle OnVerticesUpdate;
	public event EventHandle OnMovingUpdate;
    protected enum Callback { OnVerticesUpdate, OnMovingUpdate}

    /// <summary>
    /// 摧毀所有事件
    /// </summary>
    public void DestroyAllDelegate()
    {
        OnVerticesUpdate = null;
		OnMovingUpdate = null;
    }

    /// <summary>
    /// Maps the enum to its event; EventInvoke skips events with no subscribers.
    /// </summary>
    protected void CallEvent(Callback iEventHandle)
    {
        switch (iEventHandle)
        {
			case Callback.OnMovingUpdate:
				EventInvoke(OnMovingUpdate);
				break;
			case Callback.OnVerticesUpdate:
                EventInvoke(OnVerticesUpdate);
                break;
        }
    }

    private void EventInvoke(EventHandle iEventHandle)
    {
        if (iEventHandle != null)
            iEventHandle();
    }

	/// <summary>
	/// Empty root of the init chain.
	/// </summary>
	protected virtual void InitTeldatiaGUI()
    {

    }
}
