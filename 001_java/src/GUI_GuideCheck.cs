/// <summary>
/// Decides whether the guide tutorial starts. A guide progress of 0 marks a new player: the loading
/// overlay is closed, progress moves to step 1, and the guide views open on TAll and TGUI. For any
/// other progress, MSG_GUI_CHAPTER_USED_PARTNER_EXCHANGE is sent to GUIModule.
/// </summary>
public class GUI_GuideCheck : GUICommandBase
    {
        public GUI_GuideCheck( IGUICommandRegisterModule iCommandRegisterModule ) : base( iCommandRegisterModule ) { }

        public override void Execute( params object[] iArgs )
        {
            var _isNewPlayer = dataCenter.guideService.progress == 0;

            if ( _isNewPlayer )
            {
				dataCenter.GetDialogController().CloseLoading();
				dataCenter.guideService.progress = (int) GuideSerivice.eProgress._STEP_1;
				TeldatiaGUIManager.Instance.ChangeView( "TAll", string.Empty, string.Empty, "Guide", "V_Guide_TAll" );
				TeldatiaGUIManager.Instance.ChangeView( "TGUI", string.Empty, string.Empty, "Guide", "V_Guide_ChatOP1_TGUI" );
            }
            else
            {
                TeldatiaModuleManager.Instance.SendMessage( typeof( GUIModule ).ToString(), MsgCode.MSG_GUI_CHAPTER_USED_PARTNER_EXCHANGE, null );
            }
        }
    }
