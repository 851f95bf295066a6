using UnityEngine;
using Prime31;

#if UNITY_ANDROID
public class MailApp_PORPG_Demo : MonoBehaviourGUI
{
    string StrKey = "MailTestKey";

    string Str = string.Empty;
    string Str2 = string.Empty;
    string Str3 = string.Empty;

    void Start()
    {
        Str = PlayerPrefs.GetString(StrKey+"1", "tester@mail.example");
        Str2 = PlayerPrefs.GetString(StrKey + "2", "我是ＫＺ，我的名字是ＫＺ我要回報bug");
        Str3 = PlayerPrefs.GetString(StrKey + "3", "我發現我的寵物越吃越餓，肚子有洞？");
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


        if (GUILayout.Button("Show MailApp_PORPG"))
        {
            PlayerPrefs.SetString(StrKey + "1", Str);
            PlayerPrefs.SetString(StrKey + "2", Str2);
            PlayerPrefs.SetString(StrKey + "3", Str3);
            MailApp_PORPG.instance.OpenMailApp(Str, Str2, Str3);
        }

        endColumn(true);
        endColumn();
    }
}
#endif
