/*
 * Chapter button display that maps its named children (new tag, finish mark, lock, dark overlay,
 * chapter name and shadow) to ObjectNameType indices. Its lifecycle methods do nothing.
 */
using UnityEngine;

/// <summary>
/// #38.2.1 主線章節按鈕
/// </summary>
public class Evnenia_Story_ChapterButton:Evnenia_Base_Display ,IDataCenterAdhesives
{
	public enum ObjectNameType:int
	{
		None = -1,
		newWord,
		finish,		
		lockIcon,
		dark,
		chapterName,
		chapterNameShadow,	//陰影圖示
		MAX
	}
	
	protected GameObject[]			ObjectList;
	
	/// <summary>
	/// Returns 0 to 5 for the six known names, matching the enum order, and -1 for any other name.
	/// </summary>
	protected override int GetEnumFromString( string inStr )
	{
		switch( inStr )
		{
			case "newWord":
				return 0;
			case "finish":
				return 1;
			case "lockIcon":
				return 2;
			case "dark":
				return 3;
			case "chapterName":
				return 4;
			case "chapterNameShadow":
				return 5;
		}
		
		return -1;
	}

	public void DoStart( GameObject targetObject, object datacenter, string attentionData )
	{
	}
	
	public void DoGetMethod( GameObject targetObject, object datacenter, string attentionData )
	{
	}

	public void DoDestroy()
	{
	}
}
