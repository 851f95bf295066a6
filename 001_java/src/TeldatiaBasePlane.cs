/*
 * Builds a flat quad mesh, or a grid of quads that samples a texture rect cut into three-by-three
 * slices, and drives the effect components on the same object. Awake runs InitTeldatiaGUI up the
 * base chain, which adds MeshFilter and MeshRenderer where missing. CreateMesh then sets vertices,
 * triangles, normals and UVs before handing the mesh to the filter. Mesh size can be matched to
 * the texture's pixel size through the main camera. In play mode, effects register in effectList;
 * Start plays Approach effects or sets Continued, Update repeats Continued effects, and button
 * events reach matching effects or, when grouped, the returnStatus callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public abstract class TeldatiaBasePlane : TeldatiaGUIBase, IEffect
{
    //設定母體面板行列數
    const int baseDefaultRow = 3;
    const int baseDefaultCol = 3;     
    
    public delegate void ReturnBasePlaneStatus(int hashCode, EffectStatus status);//回傳status狀態    
    //Status
    const int USE_TEXTURE_COUNT = 1;
    /// <summary>
    /// Filled by each effect's own Awake; each event applies the entries whose effectStatus matches
    /// it.
    /// </summary>
    protected List<TeldatiaEffectBase> effectList = new List<TeldatiaEffectBase>();
    public EffectStatus nowEffectStatus;
    /// <summary>
    /// Together with haveContinued, this gates Update: it is set after the first Continued pass
    /// over a non-empty list, while haveContinued records whether that pass applied any effect.
    /// CheckStatus clears both.
    /// </summary>
    private bool isContinuedCheck = false;
    private bool haveContinued = false;
    //幕張列數
    public int baseExternRow = 1;
    /// <summary>
    /// baseExternRow and baseExternCol count quads in the grid; CreateMesh overwrites them and
    /// SetUV tests edge cells against them. A 1 in either gives a single quad.
    /// </summary>
    public int baseExternCol = 1;

    //群組變數
    private bool isGroup = false;
    private bool effecGroupStatus = false;
    public ReturnBasePlaneStatus returnStatus;



    #region 屬性
    public Vector2 meshSize
    {
		get { return m_MeshSize; }
        set
        {
            if (m_MeshSize == value)
                return;
            m_MeshSize = value;
        }
    }
    public float meshWidth
    {
		get { return m_MeshWidth; }
        set {
            if (m_MeshWidth == value)
                return;
            m_MeshWidth = value;
        }
    }
    public float meshHeight
    {
		get { return m_MeshHeight; }
        set {
            if (m_MeshHeight == value)
                return;
            m_MeshHeight = value;
        }
    }
    /// <summary>
    /// World rect from vertex 1, the first quad's left-top, to vertex 2, its right-bottom. Only
    /// transform.position is added, and a grid yields just its first cell. Example: a 2×1 quad at
    /// (5,0) gives x 4, y -0.5, width 2, height 1.
    /// </summary>
    public Rect meshRect
    {
        get
        {
            //Mesh leftTop
            var newLeftBottom = vertices[1] + transform.position;
            //Mesh rightBottom
            var newRightTop = vertices[2] + transform.position;
            return Rect.MinMaxRect(newLeftBottom.x, newRightTop.y,newRightTop.x, newLeftBottom.y);
        }
    }
    public Rect nativeUV
    {
        get
        {
            return m_UVs[0];
        }
    }
    public Rect uv
    {
        get
        {
            return m_UV;
        }
    }


    #endregion

	protected void Awake()
	{
		var meshRenderer = gameObject.GetComponent<MeshRenderer>();
		if (meshRenderer != null)
		{
			meshRenderer.castShadows    = false;
			meshRenderer.receiveShadows = false;
		}
		
		InitTeldatiaGUI();
	}

    /// <summary>
    /// 建造Mesh
    /// </summary>
    protected override void InitTeldatiaGUI()
    {
        base.InitTeldatiaGUI();
        CreateMesh();
    }

    /// <summary>
    /// Order matters: the inner CreateMesh makes the new mesh and sets vertices before triangles so
    /// the indices stay in range. SetUV needs that mesh with a matching vertex count, and the
    /// filter is assigned last. SetMeshSize rewrites the same vertices.
    /// </summary>
    public void CreateMesh()
    {
        CreateMesh(m_MeshWidth, m_MeshHeight, baseExternCol, baseExternRow);
        SetMeshSize(new Vector2(m_MeshWidth, m_MeshHeight), baseExternCol, baseExternRow);
        SetUV(uv, baseExternCol, baseExternRow);
        GetComponent<MeshFilter>().sharedMesh = m_Mesh;
    }

	/// <summary>
	/// Regenerates vertices only, so col and row must match the counts the triangles and UVs were
	/// built with.
	/// </summary>
	public void SetMeshSize(Vector2 iSize, int iCol = 1, int iRow = 1)
    {
        meshSize = iSize;
        SetMeshVertices(iSize.x, iSize.y, iCol, iRow);
    }

	public void SetUV(Rect iUV, int iCol = 1, int iRow = 1)
	{
		Vector2[] newUVs = new Vector2[(iCol != 1 && iRow != 1) ? iCol * iRow * 4 : 4];
		m_UV = iUV;
		// Each cell gets one of nine slice types and samples that third of iUV. In a 3×3 grid the
		// type equals inCol*3+inRow, e.g. inCol 1, inRow 2 gives 5; in larger grids inner cells
		// reuse 4 and edge cells repeat their edge slice. Edges are tested against
		// baseExternCol/Row, which CreateMesh sets.
		if (iCol != 1 && iRow != 1)//多頂點UV
		{
			var type = 0;
			for (int inCol = 0; inCol < iCol; inCol++)
			{
				for (int inRow = 0; inRow < iRow; inRow++)
				{
					if (inCol == 0 && inRow == 0)//LeftBotton
						type = 0;
					else if (inCol == 0 && inRow != 0 && inRow != baseExternRow - 1)//Left
						type = 1;
					else if (inCol == 0 && inRow == baseExternRow - 1)//LeftTop
						type = 2;
					else if (inCol != 0 && inCol != baseExternCol - 1 && inRow == 0)//Bottom
						type = 3;
					else if (inCol != 0 && inCol != baseExternCol - 1 && inRow == baseExternRow - 1)//Top
						type = 5;
					else if (inCol == baseExternCol - 1 && inRow == 0)//RightTop
						type = 6;
					else if (inCol == baseExternCol - 1 && inRow != 0 && inRow != baseExternRow - 1)//Right
						type = 7;
					else if (inCol == baseExternCol - 1 && inRow == baseExternRow - 1)//RightBottom
						type = 8;
					else//Center
						type = 4;

					newUVs[inCol * iRow * 4 + inRow * 4 + 0] = MeshUV_Setting(iUV, type, 0);
					newUVs[inCol * iRow * 4 + inRow * 4 + 1] = MeshUV_Setting(iUV, type, 1);
					newUVs[inCol * iRow * 4 + inRow * 4 + 2] = MeshUV_Setting(iUV, type, 2);
					newUVs[inCol * iRow * 4 + inRow * 4 + 3] = MeshUV_Setting(iUV, type, 3);
				}
			}
		}
		else//單顆子頂點UV
		{
			newUVs[0] = new Vector2(iUV.x + iUV.width, iUV.y + iUV.height);
			newUVs[1] = new Vector2(iUV.x, iUV.y + iUV.height);
			newUVs[2] = new Vector2(iUV.x + iUV.width, iUV.y);
			newUVs[3] = new Vector2(iUV.x, iUV.y);
		}
		// Add to mesh
		m_Mesh.uv = newUVs;
	}

	/// <summary>
	/// sX = num % 3 picks the slice column and sY = num / 3 the row; meshNum picks the corner in
	/// vertex order. Example: iUV (0,0,1,1) with num 5 gives sX 2 and sY 1, so corner 0 is (1,
	/// 0.667) and corner 3 is (0.667, 0.333).
	/// </summary>
	private Vector2 MeshUV_Setting(Rect iUV, int num, int meshNum)
	{
		int sY = num / 3;
		int sX = num % 3;
		Vector2 output;
		if (meshNum == 0) output = new Vector2(iUV.x + ((iUV.width / 3) * (sX + 1)), iUV.y + ((iUV.height / 3) * (sY + 1)));
		else if (meshNum == 1) output = new Vector2(iUV.x + ((iUV.width / 3) * sX), iUV.y + ((iUV.height / 3) * (sY + 1)));
		else if (meshNum == 2) output = new Vector2(iUV.x + ((iUV.width / 3) * (sX + 1)), iUV.y + ((iUV.height / 3) * sY));
		else output = new Vector2(iUV.x + ((iUV.width / 3) * sX), iUV.y + ((iUV.height / 3) * sY));
		return output;
	}

    public void SetMeshVertices(float iWidth, float iHeight, Vector2 iPositionOffset, int iCol = 1, int iRow = 1)
    {
        vertices = CreateVertices(iWidth, iHeight, iPositionOffset, iCol, iRow);
    }

	public void SetMeshVertices(float iWidth, float iHeight, int iCol = 1, int iRow = 1)
    {
			SetMeshVertices(iWidth, iHeight, Vector2.zero, iCol, iRow);
    }

    public static Vector3[] CreateVertices(float iWidth, float iHeight, Vector2 iPositionOffset, int iCol = 1, int iRow = 1)
    {
        Vector3[] newVertices = new Vector3[iCol * iRow * 4];
        // A grid is built only when both counts differ from 1; otherwise one full-size quad of
        // four vertices is returned.
        if (iCol != 1 && iRow != 1)
        {
            iWidth = iWidth / 3;
            iHeight = iHeight / 3;
            float halfWidth = iWidth * 0.5f;
            float halfHeight = iHeight * 0.5f;
			// Moves the first cell's centre so the grid is centred on the offset; x steps with
			// inRow, y with inCol. Example: 3 cells 1 wide shift by 1, giving centres -1, 0, 1; 2
			// cells shift by 0.5, giving centres -0.5, 0.5.
			iPositionOffset.x -= Mathf.FloorToInt(iRow / 2) * iWidth - ((iRow + 1) % 2) * iWidth / 2;
			iPositionOffset.y -= Mathf.FloorToInt(iCol / 2) * iHeight - ((iCol + 1) % 2) * iHeight / 2;
            for (int inCol = 0; inCol < iCol; inCol++)
            {
                for (int inRow = 0; inRow < iRow; inRow++)
                {
                    //Right-Top 
                    newVertices[inCol * iRow * 4 + inRow * 4] = new Vector3(iPositionOffset.x + halfWidth + inRow * iWidth, iPositionOffset.y + halfHeight + inCol * iHeight, 0f);
                    //Left-Top 
                    newVertices[inCol * iRow * 4 + inRow * 4 + 1] = new Vector3(iPositionOffset.x - halfWidth + inRow * iWidth, iPositionOffset.y + halfHeight + inCol * iHeight, 0f);
                    //Right-Bottom 
                    newVertices[inCol * iRow * 4 + inRow * 4 + 2] = new Vector3(iPositionOffset.x + halfWidth + inRow * iWidth, iPositionOffset.y - halfHeight + inCol * iHeight, 0f);
                    //Left-Bottom
                    newVertices[inCol * iRow * 4 + inRow * 4 + 3] = new Vector3(iPositionOffset.x - halfWidth + inRow * iWidth, iPositionOffset.y - halfHeight + inCol * iHeight, 0f);
                }
            }
            return newVertices;
        }
        else
        {
            float halfWidth2 = iWidth * 0.5f;
            float halfHeight2 = iHeight * 0.5f;
            return new Vector3[]{new Vector3(iPositionOffset.x + halfWidth2, iPositionOffset.y + halfHeight2, 0f), 
                new Vector3(iPositionOffset.x - halfWidth2, iPositionOffset.y + halfHeight2, 0f),
                new Vector3(iPositionOffset.x + halfWidth2, iPositionOffset.y - halfHeight2, 0f), 
                new Vector3(iPositionOffset.x - halfWidth2, iPositionOffset.y - halfHeight2, 0f)};
        }
        
    }

	/// <summary>
	/// Stores the grid counts before collapsing them, since SetUV reads them. If either count is 1,
	/// the loops collapse to one quad so that triangles and normals match the four vertices; e.g.
	/// 1×3 gives 6 indices and 4 normals.
	/// </summary>
	public void CreateMesh(float iWidth, float iHeight,  int iCol = 1, int iRow = 1)
    {
		baseExternCol = iCol;
		baseExternRow = iRow;

        m_Mesh = new Mesh();
		SetMeshVertices(iWidth, iHeight, iCol, iRow);
        if (iCol == 1 || iRow == 1)
        {
            iCol = 1;
            iRow = 1;
        }
        int[] newTriangles = new int[iCol * iRow * 6];
        //Normal Size
        Vector3[] newNormals = new Vector3[iCol * iRow * 4];
        //Combind Mesh
        for (int inCol = 0; inCol < iCol; inCol++)
        {
            // Triangles (0,2,3) and (0,3,1), over the order right-top, left-top, right-bottom,
            // left-bottom, both wind clockwise as seen from -z, which is Unity's front face and
            // matches the -z normals.
            for (int inRow = 0; inRow < iRow; inRow++)
            {
                //Right-Top triangle
                newTriangles[inCol * iRow * 6 + inRow * 6 + 0] = inCol * iRow * 4 + inRow * 4 + 0;
                newTriangles[inCol * iRow * 6 + inRow * 6 + 1] = inCol * iRow * 4 + inRow * 4 + 2;
                newTriangles[inCol * iRow * 6 + inRow * 6 + 2] = inCol * iRow * 4 + inRow * 4 + 3;
                //Left-Bottom triangle
                newTriangles[inCol * iRow * 6 + inRow * 6 + 3] = inCol * iRow * 4 + inRow * 4 + 0;
                newTriangles[inCol * iRow * 6 + inRow * 6 + 4] = inCol * iRow * 4 + inRow * 4 + 3;
                newTriangles[inCol * iRow * 6 + inRow * 6 + 5] = inCol * iRow * 4 + inRow * 4 + 1;

                for (int inID = 0; inID < USE_TEXTURE_COUNT * 4; inID++)
                {
                    //Normal Direction
                    newNormals[inCol * iRow * 4 + inRow * 4 + inID] = -Vector3.forward;
                }
            }
        }
		m_Mesh.triangles = newTriangles;
		m_Mesh.normals = newNormals;
    }


    /// <summary>
    /// Sizes the mesh so one texture pixel covers one screen pixel at this object's depth along the
    /// main camera's forward. Example: if a pixel spans 0.01 units there, a 200×100 texture gives a
    /// 2×1 mesh, which is also copied to a BoxCollider if present. Needs Camera.main.
    /// </summary>
    protected Vector2 UpdatePiexlSize()
    {
        Plane newPlane = new Plane(Camera.main.transform.forward, Camera.main.transform.position);
        float newPlaneDistance = newPlane.GetDistanceToPoint(transform.position);
        Vector3 newMeshSize = Camera.main.ScreenToWorldPoint(new Vector3(m_TextureWidth, m_TextureHeight, newPlaneDistance)) - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, newPlaneDistance));
		SetMeshSize(newMeshSize, baseExternCol, baseExternRow);
        BoxCollider bCollider = GetComponent<BoxCollider>();
        if (bCollider != null)
            bCollider.size = newMeshSize;

        return newMeshSize;
    }

	protected Vector2 GetPiexlToScale()
	{
		Plane newPlane = new Plane(Camera.main.transform.forward, Camera.main.transform.position);
		float newPlaneDistance = newPlane.GetDistanceToPoint(transform.position);
		Vector3 newPixelToScale = Camera.main.ScreenToWorldPoint(new Vector3(1, 1, newPlaneDistance)) - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, newPlaneDistance));
		return newPixelToScale;
	}

	public void ReTextureSize()
	{
		m_TextureWidth = textureSource[0].width;
		m_TextureHeight = textureSource[0].height;
        
		UpdatePiexlSize();
	}
	public virtual void StartOnPlane()
    {

    }

    public virtual void UpdateOnPlane()
    {
        
    }


    /// <summary>
    /// Play mode only; the object's effects have registered in their Awake by now. Playing Approach
    /// leaves nowEffectStatus as it is; an Approach effect's EndEffect later sets Continued.
    /// </summary>
    protected void Start()
    {
        if (Application.isPlaying == true)
        {
            StartOnPlane();
            bool isExist = false;
            foreach (TeldatiaEffectBase item in effectList)
            {
                if (item.effectStatus == EffectStatus.Approach)
                {
                    isExist = true;
                    break;
                }
            }
            if (isExist)
                Approach();
            else
                nowEffectStatus = EffectStatus.Continued;
        }
    }

    /// <summary>
    /// Continued effects replay each frame while status is Continued, unless the first pass applied
    /// none. Example: with no Continued effects registered, haveContinued stays false, so later
    /// frames skip until CheckStatus runs. With an empty effectList, isContinuedCheck is never set
    /// and the check repeats.
    /// </summary>
    protected void Update()
    {
        if (Application.isPlaying == true)
        {
            UpdateOnPlane();
            if (nowEffectStatus == EffectStatus.Continued && ((haveContinued == true) || (isContinuedCheck == false)))
                Continued();
        }
    }
    //刷新狀態
    public void CheckStatus()
    {
        isContinuedCheck = false;
        haveContinued = false;
    }

    #region 效果
    public void AddEffectList(TeldatiaEffectBase tempEffectBase)
    {
        effectList.Add(tempEffectBase);
    }

    public void RemoveEffectList(TeldatiaEffectBase tempEffectBase)
    {
        if (effectList.Contains(tempEffectBase) == true)
            effectList.Remove(tempEffectBase);
    }

    public void Approach()
    {
        DoEffectApplication(EffectStatus.Approach);
    }

    public void Continued()
    {
        DoEffectApplication(EffectStatus.Continued);
    }

    public void Exit()
    {
        DoEffectApplication(EffectStatus.Exit);
    }

    public virtual void ButtonDown()
    {
        DoEffectApplication(EffectStatus.ButtonDown);
    }

    public virtual void ButtonOver()
    {
        DoEffectApplication(EffectStatus.ButtonOver);
    }    
    
    public virtual void ButtonExit()
    {
        DoEffectApplication(EffectStatus.ButtonExit);
    }

    public virtual void ButtonUp()
    {
        if(effectList.Count > 0)
            DoEffectApplication(EffectStatus.ButtonUp);
    }

    /// <summary>
    /// Approach, Continued and Exit always reach the effects; button events divert only while
    /// grouping is on.
    /// </summary>
    public void DoEffectApplication(EffectStatus tempStatus)
    {
        if (isGroup == false || tempStatus == EffectStatus.Approach || tempStatus == EffectStatus.Continued || tempStatus == EffectStatus.Exit)
            NoGroupEffectPlay(tempStatus);
        else
            HasGroupEffectPlay(tempStatus);
    }

    /// <summary>
    /// Matching effects fire in registration order. haveContinued changes only during the first
    /// Continued pass, which then sets isContinuedCheck.
    /// </summary>
    public void NoGroupEffectPlay(EffectStatus tempStatus)
    {

        if (effectList.Count > 0)
        {
            for (int i = 0; i < effectList.Count; i++)
            {
                TeldatiaEffectBase compEffect = effectList[i];
                if (compEffect.effectStatus == tempStatus)
                {
                    compEffect.EffectApplication();
                    if (isContinuedCheck == false && tempStatus == EffectStatus.Continued)
                        haveContinued = true;
                }
            }
            if (tempStatus == EffectStatus.Continued && isContinuedCheck == false)
                isContinuedCheck = true;
        }
    }

    /// <summary>
    /// Group mode handles only ButtonUp; the other button events do nothing here. The transform's
    /// hash code identifies this plane to the receiver, and a missing handler is logged.
    /// </summary>
    public void HasGroupEffectPlay(EffectStatus tempStatus)
    {
        if (tempStatus == EffectStatus.ButtonUp)
        {
            if (returnStatus != null)
            {
                returnStatus(gameObject.transform.GetHashCode(), tempStatus);
            }
            else
            {
                TeldatiaDebug.LogError("returnStatus = null~~");
            }

        }
    }

    public void AddRuningEffect(TeldatiaEffectBase tempEffect)
    {
        TeldatiaGUIManager.Instance.AddRuningEffect(tempEffect);
    }

    public void RemoveRunningEffect(TeldatiaEffectBase tempEffect)
    {
        TeldatiaGUIManager.Instance.RemoveRunningEffect(tempEffect);
    }

    public void SetGroupEnable(bool isEnable)
    {
        isGroup = isEnable;        
    }
    
    public void SetGoupStatus(bool status)
    {
        effecGroupStatus = status;        
    }

    public bool GetGroupStatus()
    {
        return effecGroupStatus;
    }
    #endregion

}
