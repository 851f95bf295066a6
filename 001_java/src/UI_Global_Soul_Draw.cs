/*
 * Opens V_Soul_Card_TView only after any running tutorial has ended, using a coroutine started
 * through TeldatiaThread.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Global的Soul武將分頁事件
/// </summary>
public class UI_Global_Soul_Draw : ICommand
{
    /// <summary>
    /// Stays true while the coroutine is waiting, so repeated taps during the tutorial start no
    /// extra coroutines. It is reset once the view opens.
    /// </summary>
    private bool DrawCardClick;

    /// <summary>
    /// 切換
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        if (!DrawCardClick)
        {
            TeldatiaThread.Start(TutorialChangeViewDelay());
        }
    }

    private IEnumerator TutorialChangeViewDelay()
    {
        DrawCardClick = true;
        // Yields once per step until GetIsTutorials returns false; the view change and background
        // command then run.
        while (TeldatiaGUIManager.Instance.GetIsTutorials())
        {
            TeldatiaDebug.Log("第一段教學尚未結束");
            yield return null;
        }

        TeldatiaGUIManager.Instance.ChangeView("TView", string.Empty, string.Empty, "Soul", "V_Soul_Card_TView");
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_ShowGlobalBackground).ToString(), false);
        DrawCardClick = false;
    }
}
