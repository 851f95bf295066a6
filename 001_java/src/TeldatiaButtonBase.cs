/*
 * Adds a two-texture toggle to a TeldatiaPlane: textureSource[0] is the normal image and
 * textureSource[1] the changing one. Each release with at least two textures flips btnSw and
 * rebuilds the mesh with the size of the selected texture and the matching EditUV entry.
 */
using UnityEngine;

public class TeldatiaButtonBase : TeldatiaPlane
{
	const int USE_TEXTURE_COUNT = 2;
	public bool btnSw = false;
	public float changingW;
	public float changingH;
	
	public Texture2D ChangingTexture
	{
		get { return textureSource.Count > 1 ? textureSource[1] : null;}
		// A null value is ignored. A list holding one texture is grown to two, and changingW and
		// changingH record the new texture's pixel size.
		set
		{
			if(value == null)
			{
				return;
			}
			if(textureSource.Count == USE_TEXTURE_COUNT - 1)
			{
				textureSource.Add(null);
			}
			if(textureSource[1] != value)
			{
				textureSource[1] = value;
				changingW = textureSource[1].width;
				changingH = textureSource[1].height;
			}
		}
	}
	public override void ButtonUp ()
	{
		base.ButtonUp ();
		if(textureSource != null && textureSource.Count > 1)
		{
			ChangeTexture();
		}
	}
	public void ChangeTexture()
	{
		// btnSw true means the changing texture is showing, so this branch switches back to
		// texture 0 and its UV entry.
		if(btnSw)
		{
			width = textureSource[0].width;
			height = textureSource[0].height;
			CreateMesh(m_MeshWidth,m_MeshHeight,1,1);
			SetMeshSize(new Vector2(m_MeshWidth,m_MeshHeight),1,1); 
			SetUV(EditUV[0],1,1);
			GetComponent<MeshFilter>().sharedMesh = m_Mesh;
		}
		else
		{
			width = textureSource[1].width;
			height = textureSource[1].height;
			CreateMesh(m_MeshWidth,m_MeshHeight,1,1);
			SetMeshSize(new Vector2(m_MeshWidth,m_MeshHeight),1,1); 
			SetUV(EditUV[1],1,1);
			GetComponent<MeshFilter>().sharedMesh = m_Mesh;
		}
		// Flipped after the rebuild, so btnSw records which texture is now shown.
		btnSw = !btnSw;
	}
	void AddCollider()
	{
		if(gameObject.GetComponent<Collider>()==null)
		{
			BoxCollider box = gameObject.AddComponent<BoxCollider>();
			// Sized from the plane mesh with depth 1, and only when the object has no collider of
			// any kind.
			box.size = new Vector3(meshWidth,meshHeight,1);
			box.isTrigger = true;
		}
	}
}
