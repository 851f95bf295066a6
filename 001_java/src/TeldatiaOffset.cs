/*
 * Resizes a TeldatiaPlane's mesh and UV rectangle by the Offset factors, relative to the sizes
 * read in Start, and positions the result by an anchor. Update calls OffserPlane every frame, and
 * it reapplies ScaleMesh only when Offset differs from the last value applied. GetPosition returns
 * a world point at an anchor of the plane's current vertices.
 */
using UnityEngine;

public class TeldatiaOffset : MonoBehaviour {
	private TeldatiaPlane m_Plane;
	
	private Rect m_DefaultUV;
	
	private Vector2 m_DefaultMeshSize;
	
	private Vector2 m_DefaultSize = Vector2.zero;	
	
	private Vector2 m_PerOffset = Vector2.zero;	
	
	public Vector2 Offset = Vector2.one;

	public TeldatiaAnchor Anchor = TeldatiaAnchor.MiddleCenter;		
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {	
		m_Plane = GetComponent<TeldatiaPlane>();			
		
		m_DefaultUV = m_Plane.uv;	
            Debug.Log("Debug.Log(m_Plane);:" + m_Plane);
		// ScaleMesh scales from these default sizes, so Start must run before any call to it.
		m_DefaultMeshSize = m_Plane.meshSize;
	}
		
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update () {	
			OffserPlane();			
	}
	
	public void OffserPlane()
	{
		// m_PerOffset starts at zero, so with the default Offset of one the first Update applies
		// ScaleMesh once at (1,1).
		if(Offset != m_PerOffset)
		{	
			m_PerOffset = Offset;		
			ScaleMesh(Offset,Anchor);
		}		
	}
	
	/// <summary>
	/// Scales the mesh.
	/// </summary>
	/// <param name='iScaleSize'>
	/// The scale size.
	/// </param>
	/// <param name='iUpdateUV'>
	/// If set to <c>true</c> the UV is updated too.
	/// </param>		
	public void ScaleMesh(Vector2 iScaleSize,TeldatiaAnchor iTeldatiaAnchor,bool iUpdateUV = true)
	{		
		float tScaleMeshWidth = m_DefaultMeshSize.x * iScaleSize.x;
		float tScaleMeshHeight = m_DefaultMeshSize.y * iScaleSize.y;	
		TeldatiaAlignment[] tTeldatiaAlignment = TeldatiaPlaneUtility.GetAlignment(iTeldatiaAnchor);
		Vector2 tDiffPosition = Vector2.zero;
		
				
		// Shifts the mesh by half the size it lost, multiplied by the alignment value minus one.
		// For example, a default width of 100 scaled by 0.5 loses 50, so alignment values 0, 1 and
		// 2 give shifts of -25, 0 and +25.
		tDiffPosition.x += (m_DefaultMeshSize.x - tScaleMeshWidth) * 0.5f * ((int)tTeldatiaAlignment[0]-1);
		tDiffPosition.y += (m_DefaultMeshSize.y - tScaleMeshHeight) * 0.5f * ((int)tTeldatiaAlignment[1]-1);
	
		m_Plane.SetMeshVertices(tScaleMeshWidth,tScaleMeshHeight,tDiffPosition);		
		if(iUpdateUV)
		{
			Rect tDefaultUV = m_DefaultUV;			
			
			tDefaultUV.width = m_DefaultUV.width * iScaleSize.x;			
			// The UV shift uses the alignment value itself, not the value minus one. For example,
			// a UV width of 1 scaled by 0.5 moves x by 0.25 for each alignment step.
			tDefaultUV.x += (m_DefaultUV.width - tDefaultUV.width) * 0.5f * (int)tTeldatiaAlignment[0];

			tDefaultUV.height = m_DefaultUV.height * iScaleSize.y;
			tDefaultUV.y += (m_DefaultUV.height - tDefaultUV.height) * 0.5f * (int)tTeldatiaAlignment[1];
									
			m_Plane.SetUV(tDefaultUV);
		}
	}
	
	
	public Vector3 GetPosition(TeldatiaAnchor iTeldatiaAnchor)
	{		
		Vector3[] tVertices = m_Plane.vertices;
	
		TeldatiaAlignment[] tTeldatiaAlignment = TeldatiaPlaneUtility.GetAlignment(iTeldatiaAnchor);
		
		// Applies the local scale to vertices 1 and 2. The returned point starts at vertex 1 and
		// moves toward vertex 2 by half the span for each alignment step.
		Matrix4x4 scaler = Matrix4x4.Scale( transform.localScale);	
		tVertices[1] = scaler * tVertices[1];
		tVertices[2] = scaler * tVertices[2];
	
		Vector3 tPosition = tVertices[1];
		tPosition.x += (((int)tTeldatiaAlignment[0])) * ((tVertices[2].x - tVertices[1].x) * 0.5f); 
		tPosition.y -= (((int)tTeldatiaAlignment[1])) * ((tVertices[1].y - tVertices[2].y) * 0.5f);		
		// If the computed point is NaN, the method falls back to the object's own position.
		if(float.IsNaN(tPosition.y) || float.IsNaN(tPosition.x))
		{
			return transform.position;   			
		}
		
		return tPosition + transform.position;  
	}	
}
