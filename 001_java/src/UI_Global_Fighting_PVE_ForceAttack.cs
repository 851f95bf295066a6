/*
 * Starts a multi-fight PVE attack on the data center's last section and handles the server's
 * reply. Execute first marks the PVE type as MultiForce. It then builds a StoryMulitRequestPacket,
 * keeps its single-fight conversion on the data center, and copies that conversion's chapter and
 * section IDs into SafeManager. Finally it registers a handler for StoryMulitRequestResPacket and
 * sends the packet. The handler converts the reply and branches on battleID: codes -1 to -10 show
 * a dialog or an energy prompt, and any other value starts the PVE stage.
 */
using UnityEngine;
using P31RestKit.ORMapping;

public class UI_Global_Fighting_PVE_ForceAttack : ICommand
{
    private byte _mode;

    public UI_Global_Fighting_PVE_ForceAttack(byte mode)
    {
        this._mode = mode;
    }

    public void Execute(params object[] iArgs)
    {
        // Sets CurrentPVEType through the GUI module's data center viewed as IDataForLogic, before
        // any request is built.
        IDataForLogic dfl = (TeldatiaModuleManager.Instance.FindModule<GUIModule>() as GUIModule).dataCenter as IDataForLogic;
        dfl.CurrentPVEType = PVEType.MultiForce;

        IDataForGUI dc = DataModule.GetDataCenterForGUI();

        // Read once here and captured by the handler below. The handler therefore works with this
        // object even if the last section data changes before the reply arrives.
        SectionData pastLastSectionData = dc.GetLastSectionData();  
        // times is cast to byte, so only counts from 0 to 255 survive unchanged; a larger count
        // keeps just its low eight bits.
        StoryMulitRequestPacket packet = new StoryMulitRequestPacket
        {
            chapterID = pastLastSectionData.chapterID.chapterID,
            sectionID = pastLastSectionData.sectionID,
            times = (byte)Evnenia_Story_SectionList.StaticMultiForceNum_WillSendToServer,
        };

        // Converted with 0 as the second argument and kept on the data center. Later steps,
        // including the section saves in the handler, read chapterID and sectionID from this
        // stored copy rather than from packet.
        dc.storyRequestPacket = PacketFormatConverter.REQUEST_PVEMulit_to_PVEOne(packet, 0);


        // Both IDs are published to SafeManager before the request is sent.
        SafeManager.Instance.Set("ChapterID", dc.storyRequestPacket.chapterID);
        SafeManager.Instance.Set("SectionID", dc.storyRequestPacket.sectionID);


        {

            // The block only scopes network. The handler is added before SendPacket, so it is in
            // place when the reply comes in.
            INetworkModule network = TeldatiaModuleManager.Instance.FindModule<NetworkModule>() as INetworkModule;

            network.AddPacketHandler(PacketType.StoryMulitRequestResPacket, delegate(GamePacket iPacket)
            {
                StoryMulitRequestResPacket resPacket = iPacket as StoryMulitRequestResPacket;


                // The converted reply's battleID selects the branch. Values -1 to -10 are handled
                // as codes, and every other value is treated as a started battle.
                StoryResponsePacket storyRequestResPacket = PacketFormatConverter.RES_PVEMulit_to_PVEOne(resPacket);

                switch (storyRequestResPacket.battleID)
                {
                    // Each numbered case below closes the loading indicator and re-enables touch;
                    // the default branch does neither.
                    case -1:
                        // Sends 500004, the section's energy cost times the multi-force limit, the
                        // current energy, and the after-drink command's type name. For example, a
                        // cost of 6 with a limit of 5 sends 30.
                        TeldatiaModuleManager.Instance.SendMessage(string.Empty, QCommand.Account_TopSide__SetEnergy_Cur_Max, new object[] {
                            500004,
                            pastLastSectionData.energyCost * Evnenia_Story_SectionList.Static_MultiForce_LeftFightTimes_LimitByMax,
                            dc.energy,
                            typeof(UI_Global_Fighting_PVE_ForceAttack_AfterDrink).ToString()
                        });

                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);
                        break;
                    // Shows the equipment-space-full texts with a BACK label and no follow-up
                    // command.
                    case -2:
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.MSG_C_EQUIP_SPACE_FULL),
                            dc.GetGameText(eGameText.MGS_C_GO_TO_CLEAR_PACK),
                            dc.GetGameText(eGameText.BACK),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty, " ", string.Empty);
                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);
                        break;
                    // Cases -3 and -8 show the same challenge-over dialog, and both add the
                    // requested section to the save list afterwards.
                    case -3:
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.MSG_C_CHALLENGETIME_N_ENOUGH),
                            dc.GetGameText(eGameText.MSG_C_TODAY_CHALLENGE_OVER),
                            dc.GetGameText(eGameText.BACK),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty, " ", string.Empty);
                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);

                        dc.tianMingService.addSectionSave2List(dc.storyRequestPacket.sectionID);
                        break;
                    // Uses the error-code text filled with battleID as both title and message.
                    case -4:
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.MSG_C_ERROR_CODE, storyRequestResPacket.battleID),
                            dc.GetGameText(eGameText.MSG_C_ERROR_CODE, storyRequestResPacket.battleID),
                            dc.GetGameText(eGameText.BACK),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty, " ", string.Empty);
                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);
                        break;
                    // Repeats the player-level text as both title and message.
                    case -5:
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.MSG_C_PLAYER_LEVEL_NOT_ENOUGH),
                            dc.GetGameText(eGameText.MSG_C_PLAYER_LEVEL_NOT_ENOUGH),
                            dc.GetGameText(eGameText.BACK),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty, " ", string.Empty);
                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);
                        break;
                    case -6:
                        // The reply is stored on the data center before the dialog opens. The
                        // message joins the extra-challenge text, which carries the E-coin cost,
                        // to ANOTHER_CHANLLENGE with '#'. The CONFIRM text is passed next to the
                        // UI_Global_Fighting_PVE_With_ECoin command name.
                        dc.storyResponsePacket = storyRequestResPacket;
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.MSG_C_CHALLENGETIME_N_ENOUGH),
                            dc.GetGameText(eGameText.EXTRA_CHANLLENGE_MSG, dc.GetGameText(eGameText.ECOIN), storyRequestResPacket.costEcoin) + '#'
                            + dc.GetGameText(eGameText.ANOTHER_CHANLLENGE),
                            dc.GetGameText(eGameText.BACK),
                            string.Empty,
                            dc.GetGameText(eGameText.CONFIRM),
                            "UI_Global_Fighting_PVE_With_ECoin",
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty, " ", string.Empty);
                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);

                        dc.tianMingService.addSectionSave2List(dc.storyRequestPacket.sectionID);
                        break;
                    // Shows the E-coin shortage and billing-page texts.
                    case -7:
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.ECOIN_SHORT),
                            dc.GetGameText(eGameText.MSG_C_GO_TO_BILLING_PAGE),
                            dc.GetGameText(eGameText.BACK),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty, " ", string.Empty);
                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);
                        break;
                    case -8:
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.MSG_C_CHALLENGETIME_N_ENOUGH),
                            dc.GetGameText(eGameText.MSG_C_TODAY_CHALLENGE_OVER),
                            dc.GetGameText(eGameText.BACK),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty, " ", string.Empty);
                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);

                        dc.tianMingService.addSectionSave2List(dc.storyRequestPacket.sectionID);
                        break;
                    // Unlike the other cases, passes ChangeView2Chapter's type name as the fourth
                    // dialog argument, where the rest pass an empty string.
                    case -9:
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.MSG_C_ERROR_CODE, storyRequestResPacket.battleID),
                            dc.GetGameText(eGameText.CAN_NOT_CHALLENGE_TIME_OVER),
                            dc.GetGameText(eGameText.BACK),
                            typeof(ChangeView2Chapter).ToString(),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty, " ", string.Empty);
                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);
                        break;
                    // Shows the card-pack-full text under an empty title.
                    case -10:
                        dc.GetDialogController().ShowDialog(string.Empty,
                            dc.GetGameText(eGameText.CARD_PACK_SPACE_FULL),
                            dc.GetGameText(eGameText.BACK),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty, " ", string.Empty);
                        dc.GetDialogController().CloseLoading();
                        TeldatiaGUIManager.Instance.SetTouchStatus(true);
                        break;
                    // Any other battleID starts the stage. isLastSection stays false unless the
                    // TianMing_IsNew check sets it.
                    default:
                        bool isLastSection = false;

                        // When the key is absent, the check is skipped and the branch continues
                        // with isLastSection false.
                        if (SafeManager.Instance.ContainsKey("TianMing_IsNew"))
                        {
                            if (!(bool)SafeManager.Instance.Get("TianMing_IsNew", null))
                            {
                                // This break leaves the whole switch. A false TianMing_IsNew
                                // therefore skips the section save, the stage start and every step
                                // after them.
                                break;
                            }
                            else
                            {
                                // The section is the last one when tianMingLastSection plus one
                                // equals the chapter's section count. For example, 9 in a chapter
                                // of 10 sections gives 10 == 10.
                                if (dc.tianMingLastSection + 1 == dc.tianMingService.GetSectionDataWithChapterID
                                    (pastLastSectionData.chapterID.chapterID).Length)
                                {
                                    isLastSection = true;
                                    SafeManager.Instance.Set("TianMing_LastChapter", 0);
                                }
                            }
                        }

                        // Reached only when TianMing_IsNew is absent or true.
                        dc.tianMingService.addSectionSave2List(dc.storyRequestPacket.sectionID);

                        ICameraEffectModule cameraEffectModule = TeldatiaModuleManager.Instance.FindModule<CameraEffectModule>() as ICameraEffectModule;
                        cameraEffectModule.SetFadActive(false);

                        // The stage module is added before the reply packets are stored on the
                        // data center.
                        PVEStageModule pveStageModule = TeldatiaModuleManager.Instance.AddModule<PVEStageModule>() as PVEStageModule;

                        dc.storyResponsePacket = storyRequestResPacket;
                        dc.storyMulitRequestResPacket = resPacket;

                        // TianMing_Record becomes 2. tianMingLastPage becomes 1 for the chapter's
                        // last section and 2 otherwise.
                        SafeManager.Instance.Set("TianMing_Record", 2);

                        if (isLastSection)
                        {
                            dc.tianMingLastPage = 1;
                        }
                        else
                        {
                            dc.tianMingLastPage = 2;
                        }

                        // The banner is shown only when advertisements are on and the platform is
                        // Android or iPhone.
                        if (dc.functionStateService.isAdvertisement)
                        {
                            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                AdMob_PORPG.instance.ShowBanner();
                            }
                        }
                        break;
                }
            });

            // Sent after the handler is registered; the switch above runs when the reply packet is
            // received.
            network.SendPacket(packet);
        }

    }

}
