/*
 * Draws one button that opens the rating prompt with fixed texts and logs the result as a warning.
 */
using UnityEngine;
using Prime31;
public class  AppRating_PORPG_Demo : MonoBehaviourGUI
{
	void OnGUI()
	{
		beginColumn();
		
		if( GUILayout.Button( "Show AppRating" ) ) 
		{
			AppRating_PORPG.instance.OpenAppRatingUI("留神石", "僅此一次機會！立即前往！", "感謝您的支持", "全體開發團隊感謝您", delegate(bool iResult)
			{
				Debug.LogWarning("End Result = " +iResult);
			});
		}
		endColumn( true );
		endColumn();
	}
}
