using UnityEngine;
using System.Collections;

/// <summary>
/// Records the offsets of named children from this object so other objects can be placed at the
/// same offsets.
/// </summary>
public class DetailDescriptionPositionSetting : MonoBehaviour {

	public string[] objectName;
	Vector3[] objectsPosition;
	
	
	public void Start()
	{
		CheckChildPosition();
	}
	
	public void CheckChildPosition()
	{
		objectsPosition = new Vector3[objectName.Length];
		for(int i = 0; i < transform.childCount; i++)
		{
			for(int j = 0; j < objectName.Length; j++)
			{
				if(transform.GetChild(i).transform.name == objectName[j])
				{
					// Stored at the name's index in objectName.
					objectsPosition[j] =  transform.position - transform.GetChild(i).transform.position;
					break;
				}
			}
		}

	}
	
	/// <summary>
	/// Objects take offsets in objectName order; a name with no matching child gives a zero offset.
	/// </summary>
	public void SetChildPosition(ArrayList tempObject)
	{
		int TempNumber = 0;
		foreach(GameObject temp in tempObject)
		{
			temp.transform.position = transform.position - objectsPosition[TempNumber];
			TempNumber++;
		}
	}
}
