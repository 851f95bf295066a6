/*
 * Handles one settings button, chosen by tempType, which Evnenia_Setting_All sets when it adds
 * this component. Music and sound effects toggle their mute in the audio module, loop flips the
 * battle dialogue flag, quality swaps between two levels and exit asks the GUI module to leave.
 * The panel's DoGetMethod shows the result.
 */
using UnityEngine;

public class Evnenia_Setting_Btn : ButtonCustomLogic
{
    public SettingType tempType;

    public override void CustomLogic(params object[] iArgs)
    {
        if (tempType == SettingType.BGM || tempType == SettingType.SE)
        {
            IAudioModule audio = TeldatiaGUIManager.Instance.GetAudioModule();
            if (tempType == SettingType.BGM)
            {
                audio.SwitchBGMMute();
            }
            else if (tempType == SettingType.SE)
            {
                audio.SwitchSEMute();
            }
        }
        else if (tempType == SettingType.LOOP)
        {
            IDataForGUI mDC = (TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForGUI);
            if (mDC.battleService.isDialogueForever)
            {
                mDC.battleService.isDialogueForever = false;
            }
            else
            {
                mDC.battleService.isDialogueForever = true;
            }

            return;
        }
        else if (tempType == SettingType.QUALITY)
        {
            IDataForGUI dataForGUI = (TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForGUI);

            int quality = dataForGUI.GetSettingQuality();
            // Quality 3 or above drops to Low_Quality and anything lower goes to High_Quality, so
            // 2 becomes High and repeated clicks alternate between the two.
            if (quality >= 3)
            {
                dataForGUI.SetSettingQuality(eCellPhoneQuality.Low_Quality);
            }
            else
            {
                dataForGUI.SetSettingQuality(eCellPhoneQuality.High_Quality);
            }
        }
        else if (tempType == SettingType.EXIT)
        {
            GUIModule guiModule = (TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule);
            guiModule.Exit();
        }
    }
}
