/*
 * Starts a single story (PVE) battle: it marks the current PVE type as normal, builds a story
 * request from the last section held by the GUI data, records the chapter and section IDs in
 * SafeManager, registers a handler for the story response and then sends the request. The handler
 * branches on the response's battleID. Negative codes each show a toast or dialog, close the
 * loading dialog and re-enable touch. Any other value takes the success path, which runs a camera
 * fade into the fighting view. Mode 1 shows a loading tip before the send and deducts e-coin on
 * success. PacketFormatConverter maps multi-battle request and response packets onto the
 * single-battle packet types used here.
 */
using System;
using UnityEngine;

/// <summary>
/// Global的進入PVE的事件
/// </summary>
public class UI_Global_Fighting_PVE : ICommand
{
    /// <summary>
    /// Copied into the request's mode field. Value 1 also shows a loading tip before sending and
    /// subtracts the stored e-coin cost on success.
    /// </summary>
    private byte _mode;

    public UI_Global_Fighting_PVE(byte mode)
    {
        _mode = mode;
    }


    /// <summary>
    /// 進入PVE
    /// </summary>
    public void Execute(params object[] iArgs)
    {
        // The data center is reached through the GUI module and cast to the logic interface so
        // that CurrentPVEType can be written. Both casts use "as", so a missing module or a failed
        // cast throws NullReferenceException on this line or the next.
        IDataForLogic idata = ((TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule).dataCenter as IDataForLogic);
        idata.CurrentPVEType = PVEType.Normal;

        IDataForGUI idataGUI = DataModule.GetDataCenterForGUI();
        // sectionData is captured by the response handler. It supplies the energy cost for the -1
        // toast and the chapter ID for the last-section check.
        SectionData sectionData = idataGUI.GetLastSectionData();

        // The request is stored on the shared GUI data rather than in a local, because the
        // response handler reads storyRequestPacket.sectionID from there when the reply arrives.
        idataGUI.storyRequestPacket = new global::StoryRequestPacket();
        idataGUI.storyRequestPacket.chapterID = sectionData.chapterID.chapterID;
        idataGUI.storyRequestPacket.sectionID = sectionData.sectionID;
        idataGUI.storyRequestPacket.mode = _mode;
        // Only mode 1 shows a loading dialog and blocks touch before the send. Every negative-code
        // branch below calls SetTouchStatus(true) whatever the mode.
        if (_mode == 1)
        {
            NpcChatData npcChatData = idataGUI.npcService.RandomNpcChatWithCondirion(eNPC.TipsText);
            // A missing chat entry gives an empty loading text instead of a null dereference.
            string result = npcChatData == null ? string.Empty : npcChatData.context;
            idataGUI.GetDialogController().ShowLoading(result);
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
        }

        // The IDs are written before the packet goes out, so they are set regardless of how the
        // server replies.
        SafeManager.Instance.Set("ChapterID", idataGUI.storyRequestPacket.chapterID);
        SafeManager.Instance.Set("SectionID", idataGUI.storyRequestPacket.sectionID);

        INetworkModule iNetwork = TeldatiaModuleManager.Instance.FindModule(typeof(NetworkModule).Name) as INetworkModule;	// by name: the offline VirtualServerModule stands under it too
        // The handler is registered with CheckState.Once before SendPacket. It closes over
        // sectionData, idataGUI and _mode from this call.
        iNetwork.AddPacketHandler(PacketType.StoryResponsePacket, (iPacket) =>
        {
            var storyResponsePacket = iPacket as StoryResponsePacket;
            // battleID doubles as an error code. The values -1 through -10 are failure reasons,
            // and any other value, including zero and positive IDs, falls into default as success.
            switch (storyResponsePacket.battleID)
            {
                case -1://能力不足
                    // The toast receives the section's energy cost and the player's current
                    // energy, plus this command's type name.
                    TeldatiaModuleManager.Instance.SendMessage(string.Empty, GameMessage.SHOW_UI_TOAST, (int)eMemo.TIANMING_NO_ENERGY, sectionData.energyCost, idataGUI.energy, typeof(UI_Global_Fighting_PVE).ToString());
                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case -2://廣域包裹已滿
                    idataGUI.GetDialogController().ShowDialog(idataGUI.GetGameText(eGameText.MSG_C_EQUIP_SPACE_FULL),
                                                              idataGUI.GetGameText(eGameText.MGS_C_GO_TO_CLEAR_PACK),
                                                              idataGUI.GetGameText(eGameText.BACK));
                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case -3://可挑戰次數不足
                    idataGUI.GetDialogController().ShowDialog(idataGUI.GetGameText(eGameText.MSG_C_CHALLENGETIME_N_ENOUGH),
                                                              idataGUI.GetGameText(eGameText.MSG_C_TODAY_CHALLENGE_OVER),
                                                              idataGUI.GetGameText(eGameText.BACK));
                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    // The section is added to the save list here, in the -6 and -8 cases, and on
                    // success, but not for the other error codes.
                    idataGUI.tianMingService.addSectionSave2List(idataGUI.storyRequestPacket.sectionID);
                    break;
                case -4://卡牌背包已滿
                    idataGUI.GetDialogController().ShowDialog(idataGUI.GetGameText(eGameText.MSG_C_ERROR_CODE, storyResponsePacket.battleID),
                                                              idataGUI.GetGameText(eGameText.MSG_C_ERROR_CODE, storyResponsePacket.battleID),
                                                              idataGUI.GetGameText(eGameText.BACK));
                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case -5://等级不足
                    idataGUI.GetDialogController().ShowDialog(idataGUI.GetGameText(eGameText.MSG_C_PLAYER_LEVEL_NOT_ENOUGH),
                                                              idataGUI.GetGameText(eGameText.MSG_C_PLAYER_LEVEL_NOT_ENOUGH),
                                                              idataGUI.GetGameText(eGameText.BACK));
                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case -6://额外挑战需求
                    // The response is kept on the GUI data. In mode 1, the success branch reads
                    // costEcoin from idataGUI.storyResponsePacket, which at that point still holds
                    // the response stored here; endMyRequest replaces it only after the fade.
                    idataGUI.storyResponsePacket = storyResponsePacket;
                    // The body joins the extra-challenge cost line and the retry prompt with a '#'
                    // separator. The last argument names UI_Global_Fighting_PVE_With_ECoin for the
                    // confirm action.
                    idataGUI.GetDialogController().ShowDialog(idataGUI.GetGameText(eGameText.MSG_C_CHALLENGETIME_N_ENOUGH),
                                                              idataGUI.GetGameText(eGameText.EXTRA_CHANLLENGE_MSG, idataGUI.GetGameText(eGameText.ECOIN), storyResponsePacket.costEcoin) + '#' + idataGUI.GetGameText(eGameText.ANOTHER_CHANLLENGE),
                                                              idataGUI.GetGameText(eGameText.BACK),
                                                              string.Empty,
                                                              idataGUI.GetGameText(eGameText.CONFIRM),
                                                              typeof(UI_Global_Fighting_PVE_With_ECoin).ToString()); // -- 這是下一步動作

                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    idataGUI.tianMingService.addSectionSave2List(idataGUI.storyRequestPacket.sectionID);
                    break;
                case -7://e幣不足
                    idataGUI.GetDialogController().ShowDialog(idataGUI.GetGameText(eGameText.ECOIN_SHORT),
                                                              idataGUI.GetGameText(eGameText.MSG_C_GO_TO_BILLING_PAGE),
                                                              idataGUI.GetGameText(eGameText.BACK));
                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case -8://次数上限用完了
                    idataGUI.GetDialogController().ShowDialog(idataGUI.GetGameText(eGameText.MSG_C_CHALLENGETIME_N_ENOUGH),
                                                              idataGUI.GetGameText(eGameText.MSG_C_TODAY_CHALLENGE_OVER),
                                                              idataGUI.GetGameText(eGameText.BACK));
                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    idataGUI.tianMingService.addSectionSave2List(idataGUI.storyRequestPacket.sectionID);
                    break;
                case -9:
                    // Unlike the other error dialogs, this one passes ChangeView2Chapter as the
                    // fourth argument, and its title is the generic error-code text.
                    idataGUI.GetDialogController().ShowDialog(idataGUI.GetGameText(eGameText.MSG_C_ERROR_CODE, storyResponsePacket.battleID),
                                                              idataGUI.GetGameText(eGameText.CAN_NOT_CHALLENGE_TIME_OVER),
                                                              idataGUI.GetGameText(eGameText.BACK),
                                                              typeof(ChangeView2Chapter).ToString());//時空限制解放
                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case -10:
                    // The title is empty; only the body and back-button text are given.
                    idataGUI.GetDialogController().ShowDialog(string.Empty,
                                                             idataGUI.GetGameText(eGameText.CARD_PACK_SPACE_FULL),
                                                             idataGUI.GetGameText(eGameText.BACK));//卡片空位不足
                    idataGUI.GetDialogController().CloseLoading();
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                default:
                    // Captured by endMyRequest, where it decides which tian-ming page index is
                    // stored after the fade.
                    bool bCchange2ChapterPage = false;
                    
                    idataGUI.tianMingService.addSectionSave2List(idataGUI.storyRequestPacket.sectionID);

                    if (SafeManager.Instance.ContainsKey("TianMing_IsNew"))
                    {
                        // If the flag exists and is false, the handler returns here. The loading
                        // dialog is not closed, touch stays as it was, and no fade or view change
                        // runs.
                        if (!((bool)SafeManager.Instance.Get("TianMing_IsNew")))
                            return;

                        // This is true when the attempted section is the chapter's last. For
                        // example, with 5 sections and tianMingLastSection 4, 4 + 1 == 5 sets the
                        // flag and resets TianMing_LastChapter to 0.
                        if (idataGUI.tianMingLastSection + 1 == idataGUI.tianMingService.GetSectionDataWithChapterID(sectionData.chapterID.chapterID).Length)
                        {
                            bCchange2ChapterPage = true;
                            SafeManager.Instance.Set("TianMing_LastChapter", 0); // 從第一個章節開始
                        }
                    }

                    // Only mode 1 deducts e-coin. It negates the stored costEcoin and reports the
                    // spend with the section ID, a count of 1 and the cost.
                    if (_mode == 1)
                    {
                        idataGUI.AddECoin(-1 * idataGUI.storyResponsePacket.costEcoin);
                        BISDK.instance.OnECoinBuyGameItem_SendEvent(idataGUI.storyRequestPacket.sectionID.ToString(),  1, idataGUI.storyResponsePacket.costEcoin);
                    }

                    // On success, touch is not re-enabled here. Only the loading dialog closes
                    // before the camera effect starts.
                    idataGUI.GetDialogController().CloseLoading();

                    ICameraEffectModule iCameraEffect = TeldatiaModuleManager.Instance.FindModule<CameraEffectModule>() as ICameraEffectModule;

                    // Handed to MotionBlurAndFadOut, so the view switch, the PVEStageModule
                    // creation and the storing of the response follow the camera effect rather
                    // than running immediately.
                    System.Action endMyRequest = () =>
                        {
                            TeldatiaGUIManager.Instance.ChangeView("TAll", string.Empty, string.Empty, "Fighting", "V_Fighting_TAll", false, false);
                            PVEStageModule module = TeldatiaModuleManager.Instance.AddModule<PVEStageModule>();
                            idataGUI.storyResponsePacket = storyResponsePacket;
                            SafeManager.Instance.Set("TianMing_Record", (int)2);
                            // Page 1 is stored after the last section of a chapter while
                            // TianMing_IsNew is true; otherwise page 2 is stored.
                            if (bCchange2ChapterPage)
                            {
                                idataGUI.tianMingLastPage = 1;
                            }
                            else
                            {
                                idataGUI.tianMingLastPage = 2; // 章節頁
                            }
                        };

                    // Without a saved TianMing_LastSectionPosition, the camera effect receives
                    // Vector3.zero.
                    Vector3 lastPosition = Vector3.zero;
                    if (SafeManager.Instance.ContainsKey("TianMing_LastSectionPosition"))
                        lastPosition = (Vector3)SafeManager.Instance.Get("TianMing_LastSectionPosition");

                    var audio = TeldatiaGUIManager.Instance.GetAudioModule();
                    audio.PlaySE("se_ui_portal");
                    iCameraEffect.MotionBlurAndFadOut(lastPosition, endMyRequest);

                    // 開啟廣告橫幅
                    if (idataGUI.functionStateService.isAdvertisement)
                    {
                        // The banner is requested only on Android and iPhone players, and only
                        // while the advertisement function flag is on.
                        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                            AdMob_PORPG.instance.ShowBanner();
                    }
                    break;
            }
        }, CheckState.Once);
        iNetwork.SendPacket(idataGUI.storyRequestPacket);

    }

}




/// <summary>
/// # 解決一次10次戰鬥封包遺留需求轉換
/// </summary>
public static class PacketFormatConverter
{
    /// <summary>
    /// 多次PVE結束的resPacket, 轉換為一次PVE結束Response
    /// </summary>
    public static global::StoryResponsePacket RES_PVEMulit_to_PVEOne(StoryMulitRequestResPacket iStoryMulitRequestResPacket)
    {
        // Only error_code is carried over, into battleID. Every other response field keeps its
        // default value.
        return new global::StoryResponsePacket()
        {
            battleID = iStoryMulitRequestResPacket.error_code
        };
    }

    /// <summary>
    /// 多次PVE進入戰鬥介面的的requestPacket, 轉換為一次PVE進入戰鬥介面的requestPacket
    /// </summary>
    public static global::StoryRequestPacket REQUEST_PVEMulit_to_PVEOne(StoryMulitRequestPacket iStoryMulitRequestPacket, byte iPVEOneTimes_Mode)
    {
        // Chapter and section carry over unchanged. The mode comes from the caller, not from the
        // multi-battle packet.
        return new global::StoryRequestPacket()
        {
            chapterID = iStoryMulitRequestPacket.chapterID,
            sectionID = iStoryMulitRequestPacket.sectionID,
            mode = iPVEOneTimes_Mode
        };
    }
}
