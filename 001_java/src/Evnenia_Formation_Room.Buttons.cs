/*
 * Handles the buttons of the formation study room. A study click clears the previous round's
 * result fields, sets mIsStuding and shows a loading dialog with a random tips line, then runs the
 * study command; the reply comes back through the data-center message handler. When auto-read is
 * on, the study button's handler is swapped to OnStopClick so the next press ends the loop. The
 * auto-read toggle saves its choice to player prefs.
 */
using GameStruct;
using UnityEngine;

/// <summary>
/// Evnenia_Formation_Room
/// 同僚研修Room Adh腳本
/// </summary>
internal partial class Evnenia_Formation_Room : Evnenia_Base_Display, IDataCenterAdhesives
{
    void SetFormationInfo(bool isOpen)
    {
        ChangeText(DC.GetGameText(eGameText.FORMATION_STUDY_NAME), ref m_objectList[(int)eObjName.studyText], false);
        m_objectList[(int)eObjName.backBtn].SetActive(isOpen);        
        m_objectList[(int)eObjName.webBtn].SetActive(isOpen);
        // The web button first follows isOpen. When the panel opens, the global web switch can
        // still hide it.
        if (isOpen)
        {
            m_objectList[(int)eObjName.webBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
        }
        m_objectList[(int)eObjName.checkBtn].SetActive(isOpen);
    }

    private void SetAutoReadBtnState(bool isUseAutoRead)
    {
        m_objectList[(int)eObjName.AuotReadSelected].SetActive(isUseAutoRead);
        m_objectList[(int)eObjName.OnState_AutoRead].SetActive(isUseAutoRead);
        m_objectList[(int)eObjName.OffState_AutoRead].SetActive(!isUseAutoRead);
    }

    void DoStudyFormation()
    {
        var tNpcData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eTipsTexetsType.TipsFormationStady);
        var tMsg = tNpcData == null ? string.Empty : tNpcData.context;
        DC.GetDialogController().ShowLoading(tMsg);

        ExceCommand(typeof(FormationStudyCommand).ToString());
    }

    void OnAutoReadClick(int iValue)
    {
        // Turning auto-read off while a loop is running ends the loop and puts OnStudyClick back.
        // Otherwise the next reply would chain another request.
        if (isContinueAutoRead)
        {
            isContinueAutoRead = false;
            _btnLogic.OnClickHandler = OnStudyClick;
        }
        isUseAutoRead = !isUseAutoRead;
        SetAutoReadBtnState(isUseAutoRead);
        DC.PlayerPrefsModule.SetBool(ValueSaveData.KeyAutoRead, isUseAutoRead);
    }

    void OnStopClick(int iValue)
    {
        isContinueAutoRead = false;
        ShowFullScreenCollider(true);
        _btnLogic.OnClickHandler = OnStudyClick;
    }

    public void OnWebClick()
    {
      
    }

    public void OnCheckClick()
    {
       
    }

    public void OnStudyClick(int iValue)
    {     
        if (mIsToturial)
        {
            ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), (int)eSubFunction.FormationTutorial);
            DC.RemoveFunctionNew(eSubFunction.FormationTutorial);
        }
        // The tutorial-finished command runs before these guards, so it is sent even when the
        // study is then refused for lack of items or because a request is still pending.
        if (!mCanStudy)
        {
            return;
        }
        if (mIsStuding)
        {
            return;
        }
        // Per-round results are cleared before the request so that the reply handler and the
        // animation chain only see values from this round.
        mAddExpState = AddExpState.Click;
        mLevelUpFormationGift = null;
        mLevelUpGiftState = 0;
        mStudyFormation = null;
        mStudyID = 0;
        mIsStuding = true;


        if (isUseAutoRead)
        {
            isContinueAutoRead = isUseAutoRead;
            SetFormationInfo(false);
            ChangeText(DC.GetGameText(eGameText.FORMATION_STOP), ref m_objectList[(int)eObjName.studyText], false);
            _btnLogic.OnClickHandler = OnStopClick;
        }

        ShowFullScreenCollider(true);
      
        DoStudyFormation();        
    }   

    public void OnBackClick(int iValue)
    {
        ExceCommand(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), true);
        ExceCommand(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), true);
    }
}
