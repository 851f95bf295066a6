/*
 * Scrolls two brush textures sideways and moves the two brushes apart or together vertically.
 */
using UnityEngine;

public class Landscape : MonoBehaviour {

	public GameObject upperBrush;
	public GameObject underBrush;
	
	private void Start()
	{
	}
	
	public void Move(float dist)
	{
		// Example: a distance of 150 shifts both texture x offsets by 2, while y stays unchanged.
		float ly = dist/75;
		upperBrush.renderer.material.mainTextureOffset = 
			new Vector2(upperBrush.renderer.material.mainTextureOffset.x+ly, 
			            upperBrush.renderer.material.mainTextureOffset.y);
		
		underBrush.renderer.material.mainTextureOffset = 
			new Vector2(underBrush.renderer.material.mainTextureOffset.x+ly, 
			            underBrush.renderer.material.mainTextureOffset.y);
	}
	
	public void Scale(float dist)
	{
		Vector3 upperBrushPosition = upperBrush.transform.position;
		Vector3 underBrushPosition = underBrush.transform.position;
		
		// The upper brush rises and the under brush drops by the same amount; a negative distance
		// brings them closer.
		float h = dist/1;
		
		upperBrushPosition.y += h;
		underBrushPosition.y -= h;
		
		upperBrush.transform.position = upperBrushPosition;
		underBrush.transform.position = underBrushPosition;
	}
}
