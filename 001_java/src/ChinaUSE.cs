/*
 * Holds static switches for SDK use and home-page features, readable without an instance, plus one
 * instance distance value.
 */
using UnityEngine;

public class ChinaUSE : MonoBehaviour {

	public static bool isSendBISDK = false;
	public static bool isAnySDK = false;
	
	float dis = 15;

    public static bool isHomePageAcitvityView = true;

    public static bool isUseWebView = true;

    public static bool isHomePartner = true;
    public static bool isHome3D_BG=true;

}
