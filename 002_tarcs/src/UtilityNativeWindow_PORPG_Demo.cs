/*
 * Draws one IMGUI button that opens a single-button native alert and logs the bool result once the
 * alert is answered.
 */
using UnityEngine;
using Prime31;

public class UtilityNativeWindow_PORPG_Demo : MonoBehaviourGUI
{
    void OnGUI()
    {
        beginColumn();
        if (GUILayout.Button("Show OpenNativeWindowsView"))
        {
            UtilityNativeWindow_PORPG.instance.OpenNativeWindowsView("留神石", "僅此一次機會！立即前往！", "確認", (bool iResult) =>
            {
                Debug.LogWarning("End Result = " + iResult);
            });
        }

        endColumn(true);
        endColumn();
    }
}
