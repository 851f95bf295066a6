/*
 * Draws a test menu with Unity's immediate-mode GUI, where each button calls one method on the
 * TeldatiaFacebook_PORPG singleton instance. Calls that report back get an inline delegate that
 * logs on success and does nothing on failure.
 */
using UnityEngine;
using System;

using Prime31;

public class FB_ExampleScript : MonoBehaviour {

	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event, and GUILayout.Button
	/// returns true only on the event of the click.
	/// </summary>
	private void OnGUI()
	{
        // GetKey stays true while Escape is held, so the app quits on any OnGUI pass during that
        // time.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        // The label shows the current is_Login value and is rebuilt on each pass; clicking it does
        // nothing.
        if (GUILayout.Button("is fb log in = " + TeldatiaFacebook_PORPG.instance.is_Login.ToString()))
        {
        }
		GUILayout.Label ("---------Group A----------");

		if( GUILayout.Button("SetFB_Default_Pic"))
		{
			// Width and height are a fifth of the screen width, so a 1080-pixel-wide screen gives
			// 216 by 216.
			TeldatiaFacebook_PORPG.instance.SetFbDefaultPic_Shader_And_PicSizeFromNetWork(null, Shader.Find("Diffuse"),Screen.width/5, Screen.width/5, new Color(0.5f,0.5f,0.5f,1f),400);
		}
		if( GUILayout.Button("GetFbPicDic"))
		{
			// Several ids go in as one comma-separated string.
			TeldatiaFacebook_PORPG.instance.GetFbPicMaterialDic("100000000000001,100000000000002");
		}
		 
		
		GUILayout.Label ("---------Group B----------");
		if( GUILayout.Button("GetFB id"))
		{
			// The callback gets a success flag, an id and a name, but only the id is logged.
			Action<bool,string,string> d = delegate(bool iResult, string fbid, string Name)
			{
				
				if(iResult)
				{
					Debug.Log("id : "+fbid);
				
				}else
				{
				}
			
			};
			
			TeldatiaFacebook_PORPG.instance.GetFbid(d);
		}
		
		if( GUILayout.Button("Feed"))
		{ 
			 
			Action<bool> d= delegate(bool iResult)
			{
				 
				if(iResult)
				{
					Debug.Log("Result Yes ");
				}else
				{
				}
			 
			};
			TeldatiaFacebook_PORPG.instance.Feed("https://play.google.com/store/apps/details?id=com.elmeza.yaoji&hl=zh-TW", "Ralvilor-Online","happy i got 100nt","i Already play Ralvilor-Online happy i got 100nt", "https://lh6.ggpht.com/KOLBedQaJqfg5nU4q0nI6qStfXf_UNKC01DyzbCY6G8UdyEHP8YHgd5jDjMrXMWloy8=w300",d);
		}

		if( GUILayout.Button("AppRequest"))
		{ 
			
			Action<bool,string> d= delegate(bool iResult,string Request_id)
			{
				
				if(iResult)
				{
					Debug.Log("FB AppRequestTo : success , id = "+Request_id);
				}else
				{
				}
				
			};
			
		 
			TeldatiaFacebook_PORPG.instance.AppRequestTo("say some thing to invite friends",  "100000000000003,100000000000004", d);
		}
		 
		if( GUILayout.Button("GetFriends"))
		{ 
			Action<bool,TeldatiaFacebook_PORPG.FBFrindeInfo[]> d= delegate(bool iResult,TeldatiaFacebook_PORPG.FBFrindeInfo[] iFBFrindeInfo)
			{
				
				if(iResult)
				{
					Debug.Log("FBFrindeCount : "+iFBFrindeInfo.Length);
				}else
				{
				}
			
			};
			TeldatiaFacebook_PORPG.instance.GetFriendList(d);
		}
		
		if( GUILayout.Button("TakePicture"))
		{ 
			
			Action<bool> d= delegate(bool iResult)
			{
				
				if(iResult)
				{
					Debug.Log(" Yes");
				}else
				{
				}
				
			};
			TeldatiaFacebook_PORPG.instance.TakeScreenShotAndPost("No Message ",null, d);
		}
		
	}

}
