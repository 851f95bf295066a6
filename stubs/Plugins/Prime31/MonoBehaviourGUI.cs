// Stand-in for Prime31's MonoBehaviourGUI: the base of the plugins' demo screens, laying buttons out in one or two columns.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
		protected float _width;

		/// <summary>Opens the left column: an area half the screen wide, buttons stacked vertically.</summary>
		protected void beginColumn()
		{
			_width = Screen.width / 2 - 15;
			GUILayout.BeginArea( new Rect( 10, 10, _width, Screen.height ) );
			GUILayout.BeginVertical();
		}

		protected void endColumn()
		{
			endColumn( false );
		}

		/// <summary>Closes the open column; with hasSecondColumn the right column is opened next.</summary>
		protected void endColumn( bool hasSecondColumn )
		{
			GUILayout.EndVertical();
			GUILayout.EndArea();

			if( hasSecondColumn )
			{
				GUILayout.BeginArea( new Rect( Screen.width - _width - 10, 10, _width, Screen.height ) );
				GUILayout.BeginVertical();
			}
		}
	}
}
