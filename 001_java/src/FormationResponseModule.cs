/// <summary>
/// 針對閣模組而生的回應代理人
/// </summary>
class FormationResponseModule : ResponseBaseModule
{
    public FormationResponseModule()
        : base()
    {

    }

    /// <summary>
    /// 加閣成長度
    /// </summary>
    /// <param name="iSendPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnAddExpResponse(GamePacket iSendPacket, GamePacket iResPacket)
    {
        // This is a hard cast, unlike the as casts in the other modules, so a reply of another
        // type throws InvalidCastException here.
        FormationStudyResPacket packetFromServer = (FormationStudyResPacket)iResPacket;

        TeldatiaDebug.LogWarning(TeldatiaDebug.ToString(packetFromServer) + ", "
            + TeldatiaDebug.ToString(packetFromServer.formationIDStudy) + ", "
            + TeldatiaDebug.ToString(packetFromServer.formationIDLevelUp) + ", "
            + TeldatiaDebug.ToString(packetFromServer.item));


        switch (packetFromServer.error_code)
        {
            // NONE and ITEM_NO_ENOUGH share one branch, and both go on to the reporting block
            // below.
            case (sbyte)FormationStudyResPacket.FormationStudyErrorCode.NONE: //成功
            case (sbyte)FormationStudyResPacket.FormationStudyErrorCode.ITEM_NO_ENOUGH: //道具不足
                // For ITEM_NO_ENOUGH, the local stock of the current teacher's item is checked
                // first. If the item is missing or short of useItemCount, formationService is told
                // -2 with no rewards. Otherwise that count is removed locally. The block below
                // runs in both cases.
                if (packetFromServer.error_code == (sbyte)FormationStudyResPacket.FormationStudyErrorCode.ITEM_NO_ENOUGH)
                {
                    ItemData itemData = dataCenter.formationService.FormationTeacherNow.useItem;
                    Item item = dataCenter.GetItem(itemData.itemID);
                    if (item == null || item.amount < dataCenter.formationService.FormationTeacherNow.useItemCount)
                    {
                        dataCenter.formationService.OnAddExpResponse(-2, 0, null, null,null);
                    }
                    else
                    {
                        dataCenter.RemoveItemByItemID(item.id, dataCenter.formationService.FormationTeacherNow.useItemCount);
                    }
                }
                {
                    // Returned formations and item with id 0 or lower are treated as absent and
                    // passed on as null.
                    int addExp = (int)packetFromServer.addExp;

                    Formation formationIDStudy = packetFromServer.formationIDStudy.id > 0 ? packetFromServer.formationIDStudy : null;

                    Formation formationIDLevelUp = packetFromServer.formationIDLevelUp.id > 0 ? packetFromServer.formationIDLevelUp : null;

                    Item item = packetFromServer.item.id > 0 ? packetFromServer.item : null;

                    dataCenter.formationService.OnAddExpResponse(
                        packetFromServer.error_code,
                       addExp,
                       formationIDStudy, formationIDLevelUp, item
                        );

                    // The reward item goes into the bag only after formationService has been given
                    // the result.
                    if (item != null && item.id > 0)
                    {
                        dataCenter.AddItems(new Item[] { item });
                    }

                    // This break sits inside the inner block but still ends the switch case.
                    break;
                }
            default:
                // Any other error code reports zero exp and no formations or item.
                dataCenter.formationService.OnAddExpResponse(
                    packetFromServer.error_code,
                    0,
                    null, null, null
                    );
                break;
        }
    }


    /// <summary>
    /// 裝備於耀陣上
    /// </summary>
    /// <param name="iSendPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnEquipFormationResponse(GamePacket iSendPacket, GamePacket iResPacket)
    {
        FormationEquipResPacket packetFromServer = (FormationEquipResPacket)iResPacket;

        switch (packetFromServer.error_code)
        {
            case (sbyte)FormationEquipResPacket.EquipFormationErrorCode.NONE: //成功
                FormationEquipPacket requestPacket = (FormationEquipPacket)iSendPacket;
                // The equipped formation is found from the request's pack_id. On success its id is
                // reported; failures report -1.
                Formation formationNow = dataCenter.formationService.GetFormationInfoFromPackId(requestPacket.pack_id);

                TeldatiaDebug.LogWarning("OnEquipFormationResponse " + requestPacket.pack_id.ToString() + "法陣 " + formationNow.detail.name);

                dataCenter.formationService.OnEquipFormationResponse(packetFromServer.error_code, formationNow.id);
                break;
            default:
                dataCenter.formationService.OnEquipFormationResponse(packetFromServer.error_code, -1);
                break;
        }
    }

    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        // Only study and equip replies are handled; other packet types are ignored.
        switch (iPacketType)
        {
            case PacketType.FormationStudyResPacket:
                OnAddExpResponse(iSendPacket, iResPacket);

                break;
            case PacketType.FormationEquipResPacket:
                OnEquipFormationResponse(iSendPacket, iResPacket);
                break;
        }
    }
}
