/*
 * Bridges animation events to game code. RunFinishedEvent fires the one-shot EventHandler and
 * clears it. The cat sound methods play a sound effect through the GUI manager's audio module,
 * picked by enum slot from SoundList2 or by asset id, and skip empty and "-1" entries.
 */
using UnityEngine;

public class AnimationFinishedEvent : MonoBehaviour
{
	public delegate void delEventHandler();
	
	public delEventHandler EventHandler;

	
    public enum eCatSound
    {
        Cat_Move_In = 0,
        Cat_Move_Out = 1,

        Cat_Buy = 2,
        Cat_Buy_2 = 3,

        // The cat trader screen's names for the same slots (its 3D controller writes slots 1 and 3).
        Cat_appear = Cat_Move_In,
        Cat_leave = Cat_Move_Out,
        Cat_purchased = Cat_Buy,
        Cat_wants = Cat_Buy_2,

        MAX = 10,
    };

	//At assetId
	public string[] SoundList2 = new string[(int)eCatSound.MAX];

	public void RunFinishedEvent()
	{
		TeldatiaDebug.Log( "Run Animation Event " + (EventHandler == null?" null":" Ok") );
		if( EventHandler != null )
		{
			// The handler is cleared before it is called, so it fires once per assignment, and a
			// new handler assigned during the call is kept.
			delEventHandler _tempDel = EventHandler;
			EventHandler = null;
			_tempDel();
		}
	}

	
	public void CatPlaySE( eCatSound SoundName )
	{
		if( SoundList2[ (int)SoundName ] == string.Empty )
		{
			return;
		}
		if( SoundList2[ (int)SoundName ] == "-1" )
		{
			return;
		}
		var _play = TeldatiaGUIManager.Instance.GetAudioModule();
		_play.PlaySE( SoundList2[ (int)SoundName ] );

	}

	public void CatPlaySEWithName( string iAssetID )
	{
		string _a = "-1";
		if( iAssetID != _a && iAssetID != string.Empty )
		{
			var _play = TeldatiaGUIManager.Instance.GetAudioModule();
			_play.PlaySE( iAssetID );
		}
	}

	
}
