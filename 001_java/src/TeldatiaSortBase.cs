/*
 * Sizes the plane from texture pixels, outlines the mesh rect in the editor and checks names. Each
 * object keeps a committed realName, and CheckName compares an edited Sort_Name with the committed
 * names of all same-type objects before committing it. Gizmo visibility can be pushed down a
 * hierarchy of such objects.
 */
using System;
using UnityEngine;
public abstract class TeldatiaSortBase : TeldatiaBasePlane {
	[SerializeField]
	private SortBaseExtendType _Sort_Type;
	public SortBaseExtendType Sort_Type
	{
		set
		{
			_Sort_Type = value;
		}
		get
		{
			return _Sort_Type;
		}
	}

	[SerializeField]
	private string _Sort_Name = "Name";
	public string Sort_Name
	{
		set
		{
            _Sort_Name = value;
        }
		get
		{
            return _Sort_Name;
        }
	}
	
	public TeldatiaAnchor Sort_Anchor = TeldatiaAnchor.MiddleCenter;

	public LayerLayout Sort_Layout = LayerLayout.Down;

	public Color LineColor = Color.green;
    /// <summary>
    /// 目前面板大小
    /// </summary>
    public Vector2 Sort_Size
    {
		get { return nativeMeshSize; }
    }
	
	/// <summary>
	/// Setting a new pixel width rebuilds the vertices through UpdatePiexlSize, so one pixel still
	/// maps to one screen pixel; the result's x is written back to m_MeshWidth. height works the
	/// same way.
	/// </summary>
	public float width
	{
		get { return m_TextureWidth; }
		set 
		{ 
			if (m_TextureWidth == value)
				return;
			m_TextureWidth = value;
			m_MeshWidth = UpdatePiexlSize().x;
		}
	}

	public float height
	{
		get { return m_TextureHeight; }
		set 
		{ 
			if (m_TextureHeight == value)
				return;
			m_TextureHeight = value;
			m_MeshHeight = UpdatePiexlSize().y;
		}
	}
	
    #region 顯示Gizmo
    [SerializeField]
    private bool _isGizmo = true;
    public bool isGizmo
    {
        get { return _isGizmo; }
        set { _isGizmo = value; }
    }

    /// <summary>
    /// Draws the four edges of nativeMeshRect at z 0, so the outline follows position and stored
    /// size rather than the mesh vertices.
    /// </summary>
    public void OnDrawGizmos()
    {
        if (isGizmo)
        {
            Gizmos.color = LineColor;
            //Mesh,畫出Gizmos
			Gizmos.DrawLine(new Vector3(nativeMeshRect.x, nativeMeshRect.y), new Vector3(nativeMeshRect.x + nativeMeshRect.width, nativeMeshRect.y));
			Gizmos.DrawLine(new Vector3(nativeMeshRect.x, nativeMeshRect.y), new Vector3(nativeMeshRect.x, nativeMeshRect.y + nativeMeshRect.height));
			Gizmos.DrawLine(new Vector3(nativeMeshRect.x + nativeMeshRect.width, nativeMeshRect.y + nativeMeshRect.height), new Vector3(nativeMeshRect.x + nativeMeshRect.width, nativeMeshRect.y));
			Gizmos.DrawLine(new Vector3(nativeMeshRect.x + nativeMeshRect.width, nativeMeshRect.y + nativeMeshRect.height), new Vector3(nativeMeshRect.x, nativeMeshRect.y + nativeMeshRect.height));
        }
    }
    #endregion

    #region 重複名稱檢查
    /// <summary>
    /// bool可以判斷目前名稱是否可以使用
    /// </summary>
    public bool nameCheck = false;
    public string tagName = string.Empty;
    public string xmlName = string.Empty;
    [SerializeField]
    private string realName = string.Empty;

    public override bool isBuildingTexture
    {
        get { return false; }
    }

    /// <summary>
    /// 強制在Inspector介面，比照RealName更換名稱
    /// </summary>
    public void SetRealName()
    {
        // Commits the edited Sort_Name as the registered name and renames the GameObject to it.
        realName = Sort_Name;
        nameCheck = true;
        gameObject.transform.name = realName;

    }
    /// <summary>
    /// 當出現名稱重複時，可將名稱設為NULL,或者String.Empty
    /// </summary>
    /// <param name="tempName">Temp name.</param>
    public void SetRealName(string tempName)
    {
        realName = tempName;
    }
    public string GetRealName()
    {
        return realName;
    }

    #region 新增自訂名稱重複檢查
    public void CheckName(TeldatiaSortBase target)
    {
        // Compares target.Sort_Name with the realName of every active TeldatiaSortBase of the same
        // Sort_Type, the target included. Example: a target named "Btn" with realName "Old", while
        // another object has realName "Btn", counts one hit in the else branch, restores that
        // object's Sort_Name and ends rejected with its realName cleared. A target whose Sort_Name
        // already equals its realName and matches only itself counts one and is accepted.
        int repeatTime = 0;
        //需先找出所有可使用空間
        TeldatiaSortBase[] allSort = (TeldatiaSortBase[])FindObjectsOfType(typeof(TeldatiaSortBase));
        bool isSelf = true;
        foreach (TeldatiaSortBase checkPlane in allSort)
        {//加入名稱重複比對                                                                                               //一定保留自己的位置，若有相同類型時
            if (checkPlane.Sort_Type == target.Sort_Type && checkPlane.GetRealName() == target.Sort_Name)
            {
                if (target.Sort_Name == target.GetRealName())//在同類型中先比對出自己
                {
                    isSelf = false;
                    repeatTime++;
                }
                else
                {
                    // Reached only for another object, since the target itself takes the branch
                    // above; that object's Sort_Name is set back to its committed name.
                    checkPlane.Sort_Name = checkPlane.GetRealName();   //復原狀態，以免沒有選取任何type時會使遊戲顯示物件消失
					isSelf = false;
                    repeatTime++;
                }
            }
        }
        //最後再依照不同狀況來比對
        if (isSelf)
        {
            // No same-type object holds this name, so it is committed.
            target.nameCheck = true;
            target.SetRealName();
			TeldatiaGUIManager.Instance.ShowEditorDialog("This name can be using", "This name set to Object", "press");
        }
        else if (target.Sort_Name == target.GetRealName() && repeatTime <= 1)
        {
            target.nameCheck = true;
            target.SetRealName();
			TeldatiaGUIManager.Instance.ShowEditorDialog("This name can be using", "This name set to Object", "press");
        }
        else
        {
            // Rejected: the registered name is cleared, so the name must be checked again.
            target.SetRealName(string.Empty);
			target.nameCheck = false;//之前沒有阻擋，而導致名稱為Empty或nothing情況
			TeldatiaGUIManager.Instance.ShowEditorDialog("This is repeat!!!!!!", "re name !!!!!!", "press");
        }      
    }
    #endregion
  #endregion

    /// <summary>
    /// Recurses through children only while each object has a TeldatiaSortBase; a branch without one
    /// stops there.
    /// </summary>
    public void SetObjectGizmoSetting(GameObject targetObject, bool gizmoStatus)
    {
        if (targetObject.GetComponent<TeldatiaSortBase>())
		{
			targetObject.GetComponent<TeldatiaSortBase>().isGizmo = gizmoStatus;
			if (targetObject.transform.childCount == 0)//代表已經跑到最底層
			{
				TeldatiaDebug.Log(targetObject.transform.name);
				return;
			}
			for (int i = 0; i < targetObject.transform.childCount; i++)
			{
				SetObjectGizmoSetting(targetObject.transform.GetChild(i).gameObject,gizmoStatus);
			}
			
		}
		else
		{
			return;
		}
    }


	
}
