/*
 * Wakes a FuMo boss and reloads the FuMo list. When FuMo_BossSerialID is stored, it stops the
 * music, plays se_ui_YMarise and starts the camera's wake-up effect. The effect's completion
 * callback then sends FuMoEncounterCommand for that boss and calls FadIn with 1f. In every case,
 * it reloads the global or friend list according to FuMo_IsAT, shows a loading tip and disables
 * touch.
 */
using UnityEngine;

public class UI_FuMo_WakeUp : ICommand
{
    private IDataForGUI dc;

    public UI_FuMo_WakeUp() { }

    public void Execute(params object[] iArgs)
    {
        dc = DataModule.GetDataCenterForGUI();
        ICameraEffectModule _CameraModule = TeldatiaModuleManager.Instance.FindModule<CameraEffectModule>() as ICameraEffectModule;

        if (SafeManager.Instance.ContainsKey("FuMo_BossSerialID"))
        {
            int bossSerialID = (int)SafeManager.Instance.Get("FuMo_BossSerialID");
            // bossSerialID is captured here, so the callback uses this value even if the
            // SafeManager entry changes before the effect ends.
            System.Action _onComplete = () =>
            {
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoEncounterCommand).ToString(), bossSerialID);
                TeldatiaDebug.Log("------FumoWakeUP----3/8-----bossSerialID------(" + bossSerialID);
                if (_CameraModule == null)
                {
                    TeldatiaDebug.Log("------FumoWakeUP----3.5/8-----(_CameraModule == null)");
                }
                _CameraModule.FadIn(1f, null);
            };

            IAudioModule _audioModule = TeldatiaGUIManager.Instance.GetAudioModule();
            _audioModule.StopBGM();
            _audioModule.PlaySE("se_ui_YMarise");
            _CameraModule.WakeUpFuMo(_onComplete);
            TeldatiaDebug.Log("------FumoWakeUP----4/8-----(FuMoEncounterCommandEnd)");
        }

        // This reload starts right after the wake-up effect begins, without waiting for its
        // callback. FuMo_IsAT must hold a boxed bool for this cast.
        if ((bool)SafeManager.Instance.Get("FuMo_IsAT"))
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoGlobalListCommand).ToString(), (byte)0);
            NpcChatData npcChatData = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)Message.eTips.TIPS_FROM_UI_FUMO);
            string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
            dc.GetDialogController().ShowLoading(_context);
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
        }
        else
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoFriendListCommand).ToString());
            NpcChatData npcChatData = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)Message.eTips.TIPS_FROM_UI_FUMO);
            string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
            dc.GetDialogController().ShowLoading(_context);
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
        }
    }
}
