// Stand-in for Unity Standard Assets' MeshCombineUtility: merges several meshes (each placed by its
// matrix) into one; only positions and triangles are carried over.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	/// <summary>One mesh holding every instance's sub-mesh, its vertices moved by the instance's matrix.
	/// generateStrips is ignored (triangle lists only).</summary>
	public static Mesh Combine( MeshInstance[] combines, bool generateStrips )
	{
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		foreach( MeshInstance combine in combines )
		{
			if( combine.mesh == null )
				continue;
			int offset = vertices.Count;
			foreach( Vector3 vertex in combine.mesh.vertices )
				vertices.Add( combine.transform.MultiplyPoint( vertex ) );
			foreach( int index in combine.mesh.GetTriangles( combine.subMeshIndex ) )
				triangles.Add( index + offset );
		}
		Mesh mesh = new Mesh();
		mesh.name = "Combined Mesh";
		mesh.vertices = vertices.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
