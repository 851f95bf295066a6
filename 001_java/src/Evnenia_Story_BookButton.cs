/*
 * Sets up one story book button. DoStart finds its icon, name and new-mark objects and sets a
 * one-time flag. The first DoGetMethod call with non-null data then loads the story's images and
 * sets visibility from the button's story state.
 */
using System;
using UnityEngine;

public class Evnenia_Story_BookButton : Evnenia_Base_Display , IDataCenterAdhesives
{
	#region 類別用
	public enum ObjectNameType
	{
		None = -1,
		icon,
		name,
		newWord,
		MAX,		
	};
	#endregion

	private bool bChangeIcon;
	private StoryData SD;
	protected GameObject[] ObjectList;

	ChapterData[] chapters;

	public void DoStart( GameObject targetObject, object datacenter, string attentionData )
	{
		ObjectList = new GameObject[( int )ObjectNameType.MAX];
		SetUpData( datacenter , attentionData , targetObject );
		FindGameObject( ref ObjectList, targetObject );	
		bChangeIcon = true;
	}

	public void DoGetMethod( GameObject targetObject, object datacenter, string attentionData )
	{
		// Once the flag is cleared, later calls do nothing.
		if ( bChangeIcon == true && attentionData != null )
		{
			// Int32.Parse throws if the data is not a whole number.
			int iStoryIndex = Int32.Parse( attentionData );
			SD = DC.GetStoryData( iStoryIndex );	          
			// The name slot gets the story's asset and the icon slot gets the mission type's book
			// asset.
			TeldatiaThread.Start( ChangeIconList( new string[2]{ SD.assetName, SD.misstionType.assetBook }, new GameObject[2]{ ObjectList[( int )ObjectNameType.name], ObjectList[( int )ObjectNameType.icon] } , false ) );
			bChangeIcon = false;

			bool isNewStory = false;
			// State -1 hides the button; state 1 marks a new story, which shows the new mark and
			// enables the moving effect.
			sbyte state = targetObject.GetComponent<TianMingPartnerBtnLogic>().storyState;
			targetObject.SetActive( state != -1 );
			// Checked first so the button does not get a second tutorial component.
			if( targetObject.GetComponent<Evnenia_Global_Tutorial_Btn>() == null ){
				targetObject.AddComponent<Evnenia_Global_Tutorial_Btn>();
			}

			if( state == 1 ){
				isNewStory = true;
			}
						
			ObjectList[( int )ObjectNameType.newWord].SetActive( isNewStory );
		    targetObject.GetComponent<EffectMoving>().enabled = isNewStory;
		}
	}

	public void DoDestroy()
	{

	}	

    protected override int GetEnumFromString( string inStr )
    {
        switch ( inStr )
        {
            case "icon":
                return ( int )ObjectNameType.icon;
            case "name":
                return ( int )ObjectNameType.name;
            // The child named new fills the newWord slot.
            case "new":
                return ( int )ObjectNameType.newWord;
            default:
                return -1;
        }
    }
}
