/*
 * Keeps a fill fraction, barThumb, clamped to 0..1 and draws the aboveBar object at that fraction
 * in one of two ways: by scaling and shifting its transform, or by rebuilding the vertices and UV
 * of its TeldatiaPlane. Start calls BarFirstSet in play mode, which caches the plane and its
 * starting uv and then calls CheckBar. Each later change to barThumb goes through CheckBar, which
 * falls back to BarFirstSet while the plane is not cached yet. isVerticesScale chooses between the
 * two drawing paths, and direct chooses the axis and the side toward which the bar is shifted.
 * Nothing is redrawn outside play mode.
 */
using UnityEngine;

public class TeldatiaLayerDefaultBar : TeldatiaLayerExtenBase {
	#region variable
	/// <summary>
	/// Position of belowBar, refreshed on each ScaleBarSet call; it stays at its last value (zero
	/// at first) when belowBar is null.
	/// </summary>
	private Vector3 defPos = Vector3.zero;
	public GameObject belowBar;
	public GameObject aboveBar;
	public bool isVerticesScale;
	public LayerLayout direct = LayerLayout.Right;
    /// <summary>
    /// UV rect of the plane captured once in BarFirstSet; VerticesBarSet crops it, so it must hold
    /// the full, uncropped rect.
    /// </summary>
    private Rect defaultUV = new Rect();
    private float _barThumb;
	public float barThumb
	{
		get
		{
			return _barThumb;
		}
		// Clamps the value first, so 1.4 is stored as 1 and -0.2 as 0. It redraws only when the
		// clamped value differs from the stored one, so assigning 0 while the bar is still at its
		// initial 0 draws nothing.
		set
		{
			float tempValue = -1;
			if(value > 1)
			{
				tempValue = 1;
			}
			else if(value < 0)
			{
				tempValue = 0;
			}
			else
			{
				tempValue = value;
			}
			if(tempValue != _barThumb)
			{
				_barThumb = tempValue;
				CheckBar();
			}
		}
	}
	private TeldatiaPlane aboveBarPlane;
	#endregion
	
	private void Start()
	{
		if(Application.isPlaying == true)
		{
			BarFirstSet();
		}
	
	}

	/// <summary>
	/// Uses the cached aboveBarPlane as a sign that setup is done; until then it routes to
	/// BarFirstSet, which caches the plane and calls back here to draw.
	/// </summary>
	public void CheckBar()
	{
		if(Application.isPlaying == true)
		{
			if(aboveBarPlane != null)
			{
                if (isVerticesScale == true)
                {
                    VerticesBarSet();
                }
                else
                {
                    ScaleBarSet();
                }
			}
			else
			{
				BarFirstSet();
			}
		}
	}
	
	public void BarFirstSet()
	{
		if(aboveBar != null)
		{
			aboveBarPlane = aboveBar.GetComponent<TeldatiaPlane>();
            defaultUV = aboveBarPlane.uv;
			CheckBar();
		}
		else
		{
			// Without aboveBar the component turns itself off, so Start-driven setup is not
			// retried.
			enabled = false;
			TeldatiaDebug.LogError("TeldatiaLayerDefaultBar = null");	
		}
	}

    /// <summary>
    /// Transform path: scales aboveBar on one axis by barThumb and moves it off belowBar's position
    /// by half of the lost mesh size. With meshWidth 100, barThumb 0.5 and direct Right, the x
    /// scale becomes 0.5 and x becomes defPos.x - 25; Left uses defPos.x + 25 instead.
    /// </summary>
    public void ScaleBarSet()
    {
        if (belowBar != null)
        {
            defPos = belowBar.transform.position;
        }
        //設定静態
        if (direct == LayerLayout.Right || direct == LayerLayout.Left)
        {
            aboveBar.transform.localScale = new Vector3(barThumb, aboveBar.transform.localScale.y, aboveBar.transform.localScale.z);
            if (direct == LayerLayout.Right)
            {
                aboveBar.transform.position = new Vector3(defPos.x - aboveBarPlane.meshWidth * (1f - barThumb) / 2, aboveBar.transform.position.y, aboveBar.transform.position.z);
            }
            else
            {
                aboveBar.transform.position = new Vector3(defPos.x + aboveBarPlane.meshWidth * (1f - barThumb) / 2, aboveBar.transform.position.y, aboveBar.transform.position.z);
            }
            
        }
        else
        {
            // Up and Down keep x and z unchanged and apply the same scale-and-shift on y using
            // meshHeight.
            aboveBar.transform.localScale = new Vector3(aboveBar.transform.localScale.x, barThumb, aboveBar.transform.localScale.z);
            if (direct == LayerLayout.Up)
            {
                aboveBar.transform.position = new Vector3(aboveBar.transform.position.x, defPos.y - aboveBarPlane.meshHeight * (1f - barThumb) / 2, aboveBar.transform.position.z);
            }
            else
            {
                aboveBar.transform.position = new Vector3(aboveBar.transform.position.x, defPos.y + aboveBarPlane.meshHeight * (1f - barThumb) / 2, aboveBar.transform.position.z);
            }
             
        }
    }

	/// <summary>
	/// Mesh path: passes half-extents to GetVertices, with the moving axis scaled by barThumb. It
	/// then crops the UV rect to the same fraction, measured from defaultUV's origin. It does
	/// nothing while the plane has no mesh.
	/// </summary>
	public void VerticesBarSet()
	{
		//設定動態
        if (direct == LayerLayout.Right || direct == LayerLayout.Left)
        {
            if (aboveBarPlane.m_Mesh != null)
            {
                aboveBarPlane.vertices = GetVertices(aboveBarPlane.width, aboveBarPlane.height, aboveBarPlane.width / 2 * barThumb, aboveBarPlane.height / 2);
                aboveBarPlane.SetUV(new Rect(defaultUV.x, defaultUV.y, defaultUV.width * barThumb, defaultUV.height), 1, 1);
            }
        }
        else
        {
            if (aboveBarPlane.m_Mesh != null)
            {
                aboveBarPlane.vertices = GetVertices(aboveBarPlane.width, aboveBarPlane.height, aboveBarPlane.width / 2, aboveBarPlane.height / 2 * barThumb);
                aboveBarPlane.SetUV(new Rect(defaultUV.x, defaultUV.y, defaultUV.width, defaultUV.height * barThumb), 1, 1);
            }
        }
	}
	
	/// <summary>
	/// Builds the four corners in the order (+x,+y), (-x,+y), (+x,-y), (-x,-y). The gap terms move
	/// one edge to the plane's border, and the Add factors double the free edge so the quad grows
	/// away from it. For example, with direct Right, defWidth 100 and width 15 (barThumb 0.3), x
	/// runs from -50 to -20. Left holds the +x edge, Up holds the -y edge and Down holds the +y
	/// edge. Any other direct value gives a quad centred on 0.
	/// </summary>
	public Vector3[] GetVertices(float defWidth, float defHeight, float width ,float height)
	{
		float gapLeft = 0;
		float gapDown = 0;
		float leftAdd = 1;
		float rightAdd = 1;
		float upAdd = 1;
		float downAdd = 1;
		if(direct == LayerLayout.Up)
		{
			//上
			gapDown = -1;
			upAdd = 2;
			downAdd = 0;
		}
		else if(direct == LayerLayout.Right)
		{
			//右
			gapLeft = -1;
			rightAdd = 2;
			leftAdd = 0;
        }
        else if (direct == LayerLayout.Left)
        {
            //左
            gapLeft = 1;
            leftAdd = 2;
            rightAdd = 0;
		}
		else if(direct == LayerLayout.Down)
		{
			//下
			gapDown = 1;
			upAdd = 0;
			downAdd = 2;
		}
		Vector3 v3_1 = new Vector3(width* rightAdd + defWidth/2 * gapLeft , height * upAdd + (defHeight / 2) * gapDown, 0);
		Vector3 v3_2 = new Vector3(-width * leftAdd + (defWidth / 2) * gapLeft, height * upAdd + (defHeight / 2) * gapDown, 0);
		Vector3 v3_3 = new Vector3(width * rightAdd + (defWidth / 2) * gapLeft, -height * downAdd + (defHeight / 2) * gapDown, 0);
		Vector3 v3_4 = new Vector3(-width * leftAdd + (defWidth / 2) * gapLeft, -height * downAdd + (defHeight / 2) * gapDown, 0);
		Vector3[] tempReturn = new Vector3[]{v3_1,v3_2,v3_3,v3_4};
		return tempReturn;
	}
	



}
