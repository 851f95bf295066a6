/*
 * Provides a lazily created singleton that asks an Android Java plugin whether the app with a
 * given package name is installed, passing it the current Unity activity. Off Android, or when the
 * Java call throws, it returns false.
 */
using UnityEngine;
using System;


public class UntilTool : MonoBehaviour
{
    static UntilTool m_inst;
    public static UntilTool instance
    {
        get
        {
            if (m_inst == null)
            {
                // The first access creates a GameObject carrying this component; later accesses
                // reuse it.
                m_inst = new GameObject(typeof(UntilTool).ToString()).AddComponent<UntilTool>();
            }
            return m_inst;
        }
    }

    public bool isApkExist(string iPackageName) 
    {
        if (Application.platform != RuntimePlatform.Android) return false;
        try
        {
            using (AndroidJavaObject javaObj = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return new AndroidJavaClass("com.teldatia.lgplugin.lite").CallStatic<bool>("isAppInstalled", javaObj, iPackageName);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("isApkExist Error = "+ e.ToString());
        }
        return false; 
    }
}
