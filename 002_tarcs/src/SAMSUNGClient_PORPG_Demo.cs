using UnityEngine;
using Prime31;

#if UNITY_ANDROID
public class SAMSUNGClient_PORPG_Demo : MonoBehaviourGUI
{
    string Str = string.Empty;
    string Str2 = string.Empty;
    string Str3 = string.Empty;
    void Start()
    {
        Str = PlayerPrefs.GetString("MyCartstr1_1", "MyAcc");
        Str2 = PlayerPrefs.GetString("MyCartstr1_2", "203.0.113.1");
        Str3 = PlayerPrefs.GetString("MyCartstr1_3", "1688");
    }

    void OnGUI()
    {
        beginColumn();
        GUILayout.Label("player_id");
        Str = GUILayout.TextField(Str);
        GUILayout.Label("server_ip");
        Str2 = GUILayout.TextField(Str2);
        GUILayout.Label("server_port");
        Str3 = GUILayout.TextField(Str3);

        if (GUILayout.Button("Show SAMSUNGClient_PORPG"))
        {
            PlayerPrefs.SetString("MyCartstr1_1", Str);
            PlayerPrefs.SetString("MyCartstr1_2", Str2);
            PlayerPrefs.SetString("MyCartstr1_3", Str3);
            SAMSUNGClient_PORPG.instance.OpenThirdTransactionWebView("http://pay.shop.example/SAMSUNG/index.jsp?player_id={0}&server_ip={1}&server_port={2}&os_version={3}", () =>
            {
                Debug.LogWarning("End");
            }, Str, Str2, Str3, SystemInfo.operatingSystem);
        }

        endColumn(true);
        endColumn();
    }
}
#endif
