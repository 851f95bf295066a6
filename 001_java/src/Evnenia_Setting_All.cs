/*
 * Runs the settings panel: music and sound-effect mute, story dialogue loop, graphics quality,
 * exit, and a code entry box with a send button. DoStart finds the children, wires the send
 * button, writes the fixed labels and attaches an Evnenia_Setting_Btn with its SettingType to each
 * setting button; those components change the settings themselves. DoGetMethod reads the audio
 * module, the quality setting and the dialogue loop flag, then sets the on/off objects and texts
 * to match.
 */
using UnityEngine;

public class Evnenia_Setting_All : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1
        , btn_music
        , musicText
        , btn_music_off
        , btn_music_on

        , btnMusicText

        , btn_wav
        , wavText
        , btn_wav_off
        , btn_wav_on

        , btnWavText

        , btn_loop
        , btnLoopText
        , loopText

        , btn_quality
        , qualityText
        , btnQualityText

        , btn_exit
        , btnExitText

        , btnDescriptionText
        , enterText
        , yesBtn
        , L_Settings_NumberBg
        , MAX
    }

    /// <summary>
    /// Set in DoStart; DoGetMethod treats null as no audio module and hides the whole panel.
    /// </summary>
    private IAudioModule tempAudio;
    /// <summary>
    /// Holds 22 slots, indexed by eObjName.
    /// </summary>
    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];

    #region 進入顯示
    void IDataCenterAdhesives.DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        SetUpData(datacenter, attentionData, targetObject);
        // Looks up objects under TargetObject, the target object set by SetUpData, rather than under the
        // targetObject parameter.
        FindGameObject(ref ObjectList, TargetObject);

        // Both calls need yesBtn, so they run after FindGameObject.
        SetBtnLogic();
        DisplayStatic();
        // The code entry background shows only when functionStateService reports store exchange
        // codes as enabled.
        ObjectList[(int)eObjName.L_Settings_NumberBg].SetActive(DC.functionStateService.isStoreExchangeCode);

        tempAudio = TeldatiaGUIManager.Instance.GetAudioModule();

        //index 2 3
        ObjectList[(int)eObjName.btn_music].AddComponent<Evnenia_Setting_Btn>().tempType = SettingType.BGM;
        //index 7 8
        ObjectList[(int)eObjName.btn_wav].AddComponent<Evnenia_Setting_Btn>().tempType = SettingType.SE;
        //index 11
        ObjectList[(int)eObjName.btn_loop].AddComponent<Evnenia_Setting_Btn>().tempType = SettingType.LOOP;
        //index 15
        ObjectList[(int)eObjName.btn_quality].AddComponent<Evnenia_Setting_Btn>().tempType = SettingType.QUALITY;
        //exit
        ObjectList[(int)eObjName.btn_exit].AddComponent<Evnenia_Setting_Btn>().tempType = SettingType.EXIT;

        // Fixed labels only; the on/off, loop and quality texts that change are written in
        // DoGetMethod.
        ChangeText(DC.GetGameText(eGameText.MUSIC), ref ObjectList[(int)eObjName.musicText], false);
        ChangeText(DC.GetGameText(eGameText.SOUND_EFFECT), ref ObjectList[(int)eObjName.wavText], false);
        ChangeText(DC.GetGameText(eGameText.STORY_IS_SKIP), ref ObjectList[(int)eObjName.loopText], false);
        ChangeText(DC.GetGameText(eGameText.GAME_QUILITY), ref ObjectList[(int)eObjName.qualityText], false);
        ChangeText(DC.GetGameText(eGameText.EXIT_GAME), ref ObjectList[(int)eObjName.btnExitText], false);
        ChangeText(DC.GetGameText(eGameText.TUTORIALS), ref ObjectList[(int)eObjName.btnDescriptionText], false);
    }
    #endregion

    void IDataCenterAdhesives.DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        // Without an audio module the whole target object is hidden, and none of the rows below
        // are refreshed.
        if (null == tempAudio)
        {
            TargetObject.SetActive(false);
        }
        else
        {
            //bgm
            bool isBGM = false;
            string msg = string.Empty;
            // Example: with music muted, btn_music_off is active, btn_music_on is hidden and the
            // label reads the OFF text.
            if (tempAudio.IsBGMMute())
            {
                isBGM = false;
                msg = DC.GetGameText(eGameText.OFF);
            }
            else
            {
                isBGM = true;
                msg = DC.GetGameText(eGameText.ON);
            }

            ObjectList[(int)eObjName.btn_music_off].SetActive(!isBGM);
            ObjectList[(int)eObjName.btn_music_on].SetActive(isBGM);
            ChangeText(msg, ref ObjectList[(int)eObjName.btnMusicText], false);

            //SE
            if (tempAudio.IsSEMute())
            {
                // The sound-effect row reuses isBGM and msg; both are assigned on each branch, so
                // nothing carries over from the music row.
                isBGM = false;
                msg = DC.GetGameText(eGameText.OFF);
            }
            else
            {
                isBGM = true;
                msg = DC.GetGameText(eGameText.ON);
            }

            ObjectList[(int)eObjName.btn_wav_off].SetActive(!isBGM);
            ObjectList[(int)eObjName.btn_wav_on].SetActive(isBGM);
            ChangeText(msg, ref ObjectList[(int)eObjName.btnWavText], false);

            //quality
            IDataForGUI dataForGUI = (TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForGUI);

            int quality = dataForGUI.GetSettingQuality();
            // Quality values of 3 or more count as high; anything lower shows as low.
            // Evnenia_Setting_Btn uses the same threshold.
            if (quality >= 3)
            {
                ChangeText(DC.GetGameText(eGameText.QUILITY_HIGH), ref ObjectList[(int)eObjName.btnQualityText], false);
            }
            else
            {
                ChangeText(DC.GetGameText(eGameText.QUILITY_LOW), ref ObjectList[(int)eObjName.btnQualityText], false);
            }

            //loop
            if (DC.battleService.isDialogueForever)
            {
                // The label follows the dialogue loop flag that Evnenia_Setting_Btn flips.
                ChangeText(DC.GetGameText(eGameText.LOOP), ref ObjectList[(int)eObjName.btnLoopText], false);
            }
            else
            {
                ChangeText(DC.GetGameText(eGameText.NOT_LOOP), ref ObjectList[(int)eObjName.btnLoopText], false);
            }
        }
    }

    void IDataCenterAdhesives.DoDestroy()
    {
        DC.catTraderService.OnDialogClose();
    }

    /// <summary>
    /// Each case string is the name of its eObjName member; anything else returns None.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "btn_music":
                return (int)eObjName.btn_music;

            case "musicText":
                return (int)eObjName.musicText;

            case "btn_music_off":
                return (int)eObjName.btn_music_off;

            case "btn_music_on":
                return (int)eObjName.btn_music_on;

            case "btnMusicText":
                return (int)eObjName.btnMusicText;

            case "btn_wav":
                return (int)eObjName.btn_wav;

            case "wavText":
                return (int)eObjName.wavText;

            case "btn_wav_off":
                return (int)eObjName.btn_wav_off;

            case "btn_wav_on":
                return (int)eObjName.btn_wav_on;

            case "btnWavText":
                return (int)eObjName.btnWavText;

            case "btn_loop":
                return (int)eObjName.btn_loop;

            case "btnLoopText":
                return (int)eObjName.btnLoopText;

            case "loopText":
                return (int)eObjName.loopText;

            case "btn_quality":
                return (int)eObjName.btn_quality;

            case "qualityText":
                return (int)eObjName.qualityText;

            case "btnQualityText":
                return (int)eObjName.btnQualityText;

            case "btnExitText":
                return (int)eObjName.btnExitText;

            case "btn_exit":
                return (int)eObjName.btn_exit;

            case "btnDescriptionText":
                return (int)eObjName.btnDescriptionText;

            case "yesBtn":
                return (int)eObjName.yesBtn;

            case "enterText":
                return (int)eObjName.enterText;

            case "L_Settings_NumberBg":
                return (int)eObjName.L_Settings_NumberBg;
        }

        return (int)eObjName.None;
    }

    private void SetBtnLogic()
    {
        // Send button for the code box: the typed code comes from GetKeyWord, and null or empty
        // input does nothing.
        OnButtonUpDelegateBtnLogic eventBtn_Equip = AddComponent<OnButtonUpDelegateBtnLogic>(ObjectList[(int)eObjName.yesBtn]);
        eventBtn_Equip.OnButtonUpHandle = delegate
        {
            string sendNumber = GetKeyWord();

            if (string.IsNullOrEmpty(sendNumber))
                return;

            // The prefix test runs on a lower-cased copy, so any casing of the fixed prefix
            // matches, but the stored value keeps the original casing. The check itself goes out
            // as a CHECK_CODE message with an empty target name.
            string check = sendNumber.ToLower();
            if (check.StartsWith("hami"))
            {
                SafeManager.Instance.Set("Store_Hami_Number", sendNumber);
                TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)eDataPlaneStore.CHECK_CODE);
            }
            else
            {
                // Any other code shows a loading dialog with a random NPC tip text, or an empty
                // text if none comes back, before EnterStoreSerialNumberCommand runs with the
                // code.
                var tempObj = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
                string tempStr = (null == tempObj) ? string.Empty : tempObj.context;

                DC.GetDialogController().ShowLoading(tempStr);
                ExceCommand(typeof(EnterStoreSerialNumberCommand).ToString(), new object[] { sendNumber});
            }
        };
    }

    /// <summary>
    /// The send label sits on a child named btnText under yesBtn, found through
    /// TransformExtension.FindTransform.
    /// </summary>
    private void DisplayStatic()
    {
        //name
        GameObject go = ((TransformExtension.FindTransform(ObjectList[(int)eObjName.yesBtn].transform, "btnText")).gameObject);
        ChangeText(DC.GetGameText(eGameText.SEND), ref go, true);
    }

    /// <summary>
    /// The code is taken from attentionData of the first text member on enterText's TeldatiaUIText.
    /// </summary>
    private string GetKeyWord()
    {
        return ObjectList[(int)eObjName.enterText].GetComponent<TeldatiaUIText>().textMember[0].attentionData;
    }
}
