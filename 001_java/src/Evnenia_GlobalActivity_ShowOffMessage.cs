/*
 * Shows a congratulation popup that offers to post a show-off message. DoStart loads the
 * ShowingOffData table, reads LineID and the access token from the SDK singleton, and reads the
 * object stored under "LineTypeOfShowOffMessage". It then picks the message text and a show-off
 * type code from that object's runtime type. Pressing the show-off button runs LineShowOffCommand
 * with that code, and message 270 later reports the outcome in a dialog. DoDestroy unhooks the
 * handler and sends message 269 to DataModule only when show-off was never pressed. It always
 * sends 180 to DialogModule.
 */
using System;
using UnityEngine;
using TeldatiaRuntime;

public class Evnenia_GlobalActivity_ShowOffMessage : Evnenia_Base_Display, IDataCenterAdhesives
{
    private ShowingOffData[] showOffData;
    private Type typeOfItemForShowOff;
    private object bagGoodObjForShowOff;
    
    private string ShowOffObjectName = string.Empty;
    /// <summary>
    /// These starting values are row indices into the ShowingOffData table; SetClassField replaces
    /// each one with that row's showingOffID.
    /// </summary>
    private byte EquipmentShowOff = 1;
    private byte SoulCardShowOff = 2;
    private byte FormationShowOff = 3;
    private byte ComboSkillShowOff = 4;
    private byte FightCapacityShowOff = 5;

    private string LineID;
    private string LineAccessToken;
    private int numercialOfFightCapacityForShowOff;
    private byte typeOfShowOffForLine;
    /// <summary>
    /// Starts at 0, so it reads row 0 of the table.
    /// </summary>
    private byte ItemShowOff;
    private bool isShowOffClick;

    #region IDataCenterAdhesives implementation
    private enum eObjName { None = -1, BtnOfClose, BtnOfShowOff, TextOfInfo, MAX}

    private GameObject[] objectsFormUI = new GameObject[(int)eObjName.MAX];

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);

        FindGameObject(ref objectsFormUI, iTargetObject);

        DC.OnMessageHandle += OnMessageHandle;

        SetClassField();
        SetBtnLogic();
        SetInfoText();

        // Sends ButtonOver to the global exit button without requiring a receiver.
        TeldatiaGUIManager.Instance.GetGUIObject(Vkey.GD_GlobalActivity.ExitBtn).SendMessage(EffectStatus.ButtonOver.ToString(), SendMessageOptions.DontRequireReceiver);
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter,string iAttentionData)
    {
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnMessageHandle;
        if (!isShowOffClick)
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(DataModule).ToString(), 269, new object[0]);
        }

        TeldatiaModuleManager.Instance.SendMessage(typeof(DialogModule).ToString(), 180);
    }
    #endregion IDataCenterAdhesives implementation

    #region help functions
    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
          if (iMsgCode == 270)
          {
                // A first byte above 0 picks the failed title, and 0 picks the reminder title.
                // Either way one confirm button is shown and the loading dialog closes.
                bool _isShowOffFail = (byte)iObject[0] > 0 ? true : false;
                string _titleStr = _isShowOffFail ? DC.GetGameText(eGameText.MSG_C_SHOWOFF_FAILED) : DC.GetGameText(eGameText.MSG_C_SHOWOFF_REMIND);
                string _contentStr = string.Empty;
                string _yesStr = DC.GetGameText(eGameText.CONFIRM);
                string _noStr = string.Empty;
                string _tempNoStr = string.Empty;
                DC.GetDialogController().ShowDialog(string.Empty, _titleStr, _yesStr, _tempNoStr, _contentStr, _noStr, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                DC.GetDialogController().CloseLoading();
          }
    }
    private void SetClassField()
    {
        showOffData = DC.LoadSourceData<ShowingOffData>();
        // Each field still holds its starting index here; for example, SoulCardShowOff reads row
        // 2. So the table needs at least six rows, and this must run only once, because a second
        // call would index by the IDs instead.
        ItemShowOff = (byte)showOffData[(int)this.ItemShowOff].showingOffID;
        EquipmentShowOff = (byte)showOffData[(int)this.EquipmentShowOff].showingOffID;
        SoulCardShowOff = (byte)showOffData[(int)this.SoulCardShowOff].showingOffID;
        FormationShowOff = (byte)showOffData[(int)this.FormationShowOff].showingOffID;
        ComboSkillShowOff = (byte)showOffData[(int)this.ComboSkillShowOff].showingOffID;
        FightCapacityShowOff = (byte)showOffData[(int)this.FightCapacityShowOff].showingOffID;

        LineID = LineSDK_PORPG.instance.mid;
        LineAccessToken = LineSDK_PORPG.instance.AccessToken;

        // The caller must store this key before opening the view; a missing value throws here,
        // before the buttons or the text are set up.
        bagGoodObjForShowOff = SafeManager.Instance.Get("LineTypeOfShowOffMessage");
        if (bagGoodObjForShowOff == null)
        {
            throw new NullReferenceException("There is not set key value for Evnenia_Data_Setting.LineTypeOfShowOffMessage");
        }
        typeOfItemForShowOff = bagGoodObjForShowOff.GetType();
    }

    private void SetBtnLogic()
    {
        #region close btn
        var _onBtnUpBtnLogic = AddComponent<OnButtonUpDelegateBtnLogic>(objectsFormUI[(int)eObjName.BtnOfClose]);
        _onBtnUpBtnLogic.OnButtonUpHandle = OnCloseBeClick;
        #endregion

        #region Show Off Btn
        // The show-off button is visible only when isAllWeb_Switch is set, but its handler is
        // attached either way.
        objectsFormUI[(int)eObjName.BtnOfShowOff].SetActive(DC.functionStateService.isAllWeb_Switch);

        _onBtnUpBtnLogic = AddComponent<OnButtonUpDelegateBtnLogic>(objectsFormUI[(int)eObjName.BtnOfShowOff]);
        _onBtnUpBtnLogic.OnButtonUpHandle = OnShowOffClick;
        #endregion
    }

    private void SetInfoText()
    {
        string _dataInfo = string.Empty;
        string _msgPartOne = DC.GetGameText(eGameText.MSG_C_CONGRATULATION);
        string _msgPartTwo = DC.GetGameText(eGameText.MSG_C_SHOWOFF);

        #region select item type and set text to window
        // Item, SoulCard, Equip and Formation match only when BagGoods is their direct base type;
        // any other BagGoods subtype throws.
        if (typeOfItemForShowOff.BaseType == typeof(BagGoods))
        {
            if (typeOfItemForShowOff == typeof(Item))
            {
                typeOfShowOffForLine = ItemShowOff;
                _dataInfo = DC.GetGameText(eGameText.MSG_C_GET_RARE_ITEM);
            }
            else if (typeOfItemForShowOff == typeof(SoulCard))
            {
                typeOfShowOffForLine = SoulCardShowOff;
                _dataInfo = DC.GetGameText(eGameText.MSG_C_GET_RARE_SOULCARD);
            }
            else if (typeOfItemForShowOff == typeof(Equip))
            {
                typeOfShowOffForLine = EquipmentShowOff;
                _dataInfo = DC.GetGameText(eGameText.MSG_C_GET_RARE_EQUIPMENT);
            }
            else if(typeOfItemForShowOff == typeof(Formation))
            {
                typeOfShowOffForLine = FormationShowOff;
                _dataInfo = DC.GetGameText(eGameText.MSG_C_GET_NEW_FORMATION);
            }
            else
            {
                throw new Exception("It's not defined this type " + typeOfItemForShowOff + " for Showing Off");
            }
        }
        else if (typeOfItemForShowOff == typeof(int))
        {
            typeOfShowOffForLine = FightCapacityShowOff;
            _dataInfo = DC.GetGameText(eGameText.MSG_C_FIGHT_CAPACITY);
            // Only this case fills ShowOffObjectName, with the number as text, so 12345 becomes
            // "12345"; every other type sends an empty string.
            ShowOffObjectName = ((int)bagGoodObjForShowOff).ToString();
        }
        else if (typeOfItemForShowOff == typeof(ComboSkillData))
        {
            typeOfShowOffForLine = ComboSkillShowOff;
            _dataInfo = DC.GetGameText(eGameText.MSG_C_GET_NEW_COMBOSKILL);
        }
        else
        {
            throw new Exception("It's not defined this type " + typeOfItemForShowOff + " for Showing Off");
        }
        #endregion
        // The final text joins the congratulation, type and show-off strings in that order.
        ChangeText(_msgPartOne + _dataInfo + _msgPartTwo, ref objectsFormUI[(int)eObjName.TextOfInfo], true);
    }

    private void OnShowOffClick()
    {
        // Blocks a second command from repeated taps; the same flag decides what DoDestroy sends.
        if (isShowOffClick) { return; }
        isShowOffClick = Switch.Open;

        DC.GetDialogController().ShowLoading(string.Empty);
        ExceCommand(typeof(LineShowOffCommand).ToString(), typeOfShowOffForLine, LineID, LineAccessToken, ShowOffObjectName);
        // Stores the flag in SafeManager under "OpenDialogByShowOff" after the command has been
        // run.
        SafeManager.Instance.Set("OpenDialogByShowOff", isShowOffClick);
    }

    private void OnCloseBeClick()
    {
        // Closing asks the GUI manager to change to the TMessage view.
        TeldatiaGUIManager.Instance.ChangeView("TMessage", string.Empty, string.Empty, "Global", "V_Global__TMessage", false, false);
    }

    #endregion help functions

    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "close": return (int)eObjName.BtnOfClose;
            case "releaseBtn":return (int)eObjName.BtnOfShowOff;
            case "Info":return (int)eObjName.TextOfInfo;

            default: return -1;
        }
    }
}
