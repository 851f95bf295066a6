/*
 * Draws an on-screen test panel of buttons that call analytics, social, app-rating, payment web
 * view, mail and native dialog singletons. Each OnGUI pass uses kind to pick one of two page
 * methods. The Next button on each page advances kind modulo m_allPages, so the pages cycle 0, 1,
 * 0. The asynchronous calls only write their results to the Unity log. Switcher is state kept
 * across passes, and it chooses between two fixed argument sets for the login and level-change
 * events.
 */
using UnityEngine;
using Prime31;

public class PromoteSdkTest : MonoBehaviourGUI
{
	/// <summary>
	/// This is the current page index. Only 0 and 1 have a case, so any other value draws nothing.
	/// </summary>
	int kind = 0;

	string Proidct_id = "3wrq21";
	string ItemName = "藥水";
	string Price = "2";

	/// <summary>
	/// This is the number of pages the Next buttons cycle through, and it must match the cases in
	/// OnGUI; with 2, kind goes 0 → 1 → 0.
	/// </summary>
	int m_allPages = 2;

    /// <summary>
    /// The first button on page 0 toggles this value. False sends the first argument set to the
    /// login and level events, and true sends the second.
    /// </summary>
    bool Switcher = false;

	void Start()
	{
	}

	void OnGUI()
	{
		// OnGUI can run several times per frame, once per GUI event, so the chosen page is rebuilt
		// on every pass.
		switch (kind)
		{
		case 0:
			tracking_fb();
			break;
		case 1:
			iap_iab_Etc();
			break;
		}
	}





	#region  tracking_fb
	void tracking_fb()
	{
		// Input.GetKey stays true while the key is held, so holding Escape (the Android back
		// button) quits the app from this page.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
		beginColumn();

        // The label shows the current Switcher value, so the tester can see which argument set the
        // next login or level event will use.
        if (GUILayout.Button(Switcher.ToString()))
        {
            Switcher = !Switcher;
        }

		if (GUILayout.Button("BISDK StartUpApk_Event"))
		{
			BISDK.instance.StartUpApk_SendEvent("000255");
		}

		if (GUILayout.Button("BISDK Login"))
		{
            if (!Switcher)
            {
                BISDK.instance.Login_SendEvent("000255_246222", 2, 9);
            }
            else
            {
                BISDK.instance.Login_SendEvent("000023_33413445", 7, 10);
            }
		}

		if (GUILayout.Button("BISDK PlayerLvChange"))
		{
            if (!Switcher)
            {
                BISDK.instance.PlayerLvChange_SendEvent(5);
            }
            else
            {
                BISDK.instance.PlayerLvChange_SendEvent(15);
            }
		}

		if (GUILayout.Button("BISDK LogOut"))
		{
			BISDK.instance.LogOut_SendEvent(null);
		}

		if (GUILayout.Button("BISDK OnECoinBuyGameItem"))
		{
			BISDK.instance.OnECoinBuyGameItem_SendEvent("千年蟬絲被", 1, 499.4f);
		}

		if (GUILayout.Button("BISDK OnUseGameItem"))
		{
			BISDK.instance.OnUseGameItem_SendEvent("ＣＢ小禮物", 2);
		};

		GUILayout.Label("--------- end ----------");

		if (GUILayout.Button("iOS AdWords StartUpRegister"))
		{
            
		}

		if (GUILayout.Button("iOS AdMob ShowBanner"))
		{
		}

		endColumn(true);

		GUILayout.Label("--------- FB ----------");

		// The label is rebuilt from is_Login on every pass, so it shows the live login state;
		// clicking the button does nothing.
		if (GUILayout.Button("is fb log in = " + TeldatiaFacebook_PORPG.instance.is_Login.ToString()))
		{

		}

		GUILayout.Label("---------Group A----------");

		if (GUILayout.Button("SetFB_Default_Pic"))
		{
			// Width and height are both one fifth of the screen width, so the pictures stay
			// square; on a 1080-pixel-wide screen both are 216.
			TeldatiaFacebook_PORPG.instance.SetFbDefaultPic_Shader_And_PicSizeFromNetWork(null,Shader.Find("Diffuse"),Screen.width/5,Screen.width/5,new Color(0.5f, 0.5f, 0.5f, 1),400);
		}

		if (GUILayout.Button("GetFbPicDic"))
		{
			// Friend ids are passed as a single comma-separated string, not as an array.
			TeldatiaFacebook_PORPG.instance.GetFbPicMaterialDic("100000000000001,100000002");
		}

		GUILayout.Label("---------Group B----------");

		if (GUILayout.Button("GetFB id"))
		{
			TeldatiaFacebook_PORPG.instance.GetFbid((bool iResult, string fbid , string Name) =>
			{
				if (iResult)
				{
					Debug.Log("id : " + fbid+ "  Name:"+Name);
				}
				else
				{
					Debug.Log("  No");
				}
			});
		}

		if (GUILayout.Button("Feed"))
		{
			TeldatiaFacebook_PORPG.instance.Feed("https://play.google.com/store/apps/details?id=com.example.sample&hl=zh-TW"
                ,"Sample-Online","happy i got 100nt" ,"i Already play Sample-Online happy i got 100nt","https://lh6.ggpht.com/KOLBedQaJqfg5nU4q0nI6qStfXf_UNKC01DyzbCY6G8UdyEHP8YHgd5jDjMrXMWloy8=w300",
                (bool iResult) =>
			{
				if (iResult)
				{
					Debug.Log("Feed  Result Yes ");
				}
				else
				{
					Debug.Log("  No");
				}
			});
		}

		if (GUILayout.Button("AppRequest"))
		{
			// Recipients are also one comma-separated id string, and on success the callback also
			// receives the request id.
			TeldatiaFacebook_PORPG.instance.AppRequestTo("say some thing to invite friends","100000000000001,100000002",
                (bool iResult, string Request_id) =>
			{
				if (iResult)
				{
					Debug.Log("FB AppRequestTo : success , id = "+ Request_id);
				}
				else
				{
					Debug.Log("  No");
				}
			});
		}

		if (GUILayout.Button("GetFriends"))
		{
            // Only the friend count is logged, taken from the array length; on failure the array
            // is not read.
            TeldatiaFacebook_PORPG.instance.GetFriendList(
                (bool iResult, TeldatiaFacebook_PORPG.FBFrindeInfo[] iFBFrindeInfo) =>
                {
                    if (iResult)
                    {
                        Debug.Log("FBFrindeCount : " + iFBFrindeInfo.Length);
                    }
                    else
                    {
                        Debug.Log("  No");
                    }
                }
                );
		}

		if (GUILayout.Button("TakePicture"))
		{
			TeldatiaFacebook_PORPG.instance.TakeScreenShotAndPost("No Message "
				, null, (bool iResult) =>
				{
					if (iResult)
					{
						Debug.Log(" TakePicture Yes");
					}
					else
					{
						Debug.Log("  No");
					}
				});
		}

		if (GUILayout.Button("Next"))
		{
			// This wraps back to page 0 after the last page: with two pages, (1 + 1) % 2 = 0.
			kind = (kind + 1) % m_allPages;
		}
		endColumn();
	}
	#endregion



	#region  iap_iab_Etc
	void iap_iab_Etc()
	{
		// This repeats the Escape check from page 0, so the back key quits from either page.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
		beginColumn();

		GUILayout.Label("--------- iap iab ----------");


		if (GUILayout.Button("IAPIAB init "))
		{
               
		}


		if (GUILayout.Button("IAPIAB PurchaseProduct "))
		{
		}

		GUILayout.Label("--------- Etcetera ----------");

		if (GUILayout.Button("Show AppRating"))
		{
			// The callback only logs the boolean outcome, as a warning.
			AppRating_PORPG.instance.OpenAppRatingUI("留神石", "僅此一次機會！立即前往！", "感謝您的支持",
                "請至飛鴿信收！",
                (bool iResult) => 
                {
                    Debug.LogWarning("End Result = " + iResult);
                }, true);
		}

		if (GUILayout.Button("Show SAMSUNG"))
		{
			// The URL has four format placeholders, {0} to {3}, and four string arguments follow
			// the callback.
			SAMSUNGClient_PORPG.instance.OpenThirdTransactionWebView("http://pay.example/SAMSUNG/index.jsp?player_id={0}&server_ip={1}&server_port={2}&os_version={3}",
                () =>
                {
                    Debug.LogWarning("End");
                }
	            , "ww","CC","Eww","ww");
		}

		if (GUILayout.Button("Show Mail"))
		{
            MailApp_PORPG.instance.OpenMailApp("support@mail.example","我是ＭＴ，我的名字是ＭＴ我要回報bug"
                , "我發現我的寵物越吃越餓，肚子有洞？");
		}

		if (GUILayout.Button("Show NativeWindow"))
		{
			UtilityNativeWindow_PORPG.instance.OpenNativeWindowsView("留神石", "前僅此一次機會！立即前往！","確認",
				(bool iResult) =>
				{
					Debug.LogWarning("End Result = " + iResult);
				});
		}

		endColumn(true);


		if (GUILayout.Button("Next"))
		{
			// This is the same wrap-around as on page 0, returning kind to 0 from page 1.
			kind = (kind + 1) % m_allPages;
		}
		endColumn();
	}
	#endregion



	#region define
	private bool isINit;
	private bool isLogin;
	#endregion
}
