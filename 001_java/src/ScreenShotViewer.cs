/*
 * Shows a debug viewer on screen. It loads a PNG, chosen by name, from the persistent data folder
 * and draws it in the lower-right quarter of the screen. It also has a button that loads the
 * SelectServer scene.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShotViewer : MonoBehaviour {
	
	private string mFileName = string.Empty;
	Texture2D mTexture;
	string mMsg = string.Empty;
	
	void OnGUI()
	{
		GUILayout.Label(mMsg, GUILayout.Width(Screen.width), GUILayout.Height(100));
		mFileName = GUILayout.TextField(mFileName, GUILayout.Width(200), GUILayout.Height(100));
		if (GUILayout.Button("OPEN", GUILayout.Width(200),GUILayout.Height(100)))
		{
			// Builds a file URL so that WWW reads from local storage, and appends .png to the
			// typed name. For example, "shot1" becomes ".../shot1.png".
			string fullpath = "file:///" + Application.persistentDataPath + "/" + mFileName + ".png";
			StartCoroutine (OpenFile (fullpath));
		}
				if (GUI.Button (new Rect (0, Screen.height - 200, 200, 200), "Select Server")) {
						Application.LoadLevel ("SelectServer");
				}
		if (mTexture != null)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f,Screen.height*0.5f,Screen.width*0.5f,Screen.height*0.5f), mTexture);
		}
	}
	
	IEnumerator OpenFile(string iPath)
	{
		if (!isLoading) {
			mMsg = "Loading \n" + iPath;
			WWW _www = new WWW (iPath);
			yield return _www;
			// If the request fails or returns no texture, the shown texture is cleared and the
			// message gives the path followed by the WWW error.
			if (string.IsNullOrEmpty (_www.error) && _www.textureNonReadable != null) {
				mTexture = _www.textureNonReadable;
				mMsg = "Done";
			} else {
				mTexture = null;
				mMsg = string.Format ("File not found {0}", iPath) + "\n";
				mMsg += _www.error;
			}
						
		}
	}

	
	bool isLoading = false;
}
