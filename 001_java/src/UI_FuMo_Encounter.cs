/*
 * Switches the TInfo2 layer to the FuMo boss info view, logs the step, and plays bgm_02 through
 * the audio module with the false flag.
 */
using UnityEngine;

public class UI_FuMo_Encounter : ICommand
{

    public UI_FuMo_Encounter() { }

    public void Execute(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "FuMo", "V_FuMo_BossInfo_TInfo2");
        TeldatiaDebug.Log("------FumoWakeUP----8/8-----(ChangeView)");
        IAudioModule _audioModule = TeldatiaGUIManager.Instance.GetAudioModule();
        _audioModule.PlayBGM(AudioBGMType.bgm_02.ToString(), false);
    }
}
