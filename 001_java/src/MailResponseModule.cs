using System;
using System.Collections.Generic;

// 送往 DataModule 
// 郵件處理

public class MailResponseModule : ResponseBaseModule
{
    private void OnMailGetList(GamePacket iPacket, GamePacket iResPacket)
    {
        MailGetListPacket packet = iPacket as MailGetListPacket;
        MailGetListResPacket resPacket = iResPacket as MailGetListResPacket;

        // A null list is logged, not thrown; the null is still stored below and the list-end
        // message still sent.
        if (resPacket.mailStruct == null)
        {
            TeldatiaDebug.LogError("OnMailGetList: mailStruct is null");
        }
        else if (resPacket.mailStruct.Length != 0)
        {
            dataCenter.AddMail((eMailType)packet.mailType, resPacket.mailStruct);
        }

        // Stored even when empty or null, so the last value always reflects the latest reply.
        SafeManager.Instance.Set(GameDefine.SAFE_KEY_MAIL_LAST_LIST, resPacket.mailStruct);
        // 刷新 Mail List
        ModuleMessage(typeof(DataModule), DataModule.UPDATE_MAIL_LIST_END, (eMailType)packet.mailType);
    }

    private void MailFriendResult(GamePacket iPacket, GamePacket iResPacket)
    {
        MailFriendResultPacket packet = iPacket as MailFriendResultPacket;
        MailFriendResultResPacket resPacket = iResPacket as MailFriendResultResPacket;

        // 好友郵件　刷新Mail List
        ModuleMessage(typeof(DataModule), DataModule.EVENT_REFRESH_FRIEND_MAIL_LIST, resPacket.error_code, packet.result);

    }

    private void MailDelete(GamePacket iPacket, GamePacket iResPacket)
    {
        MailDeletePacket packet = iPacket as MailDeletePacket;
        MailDeleteResPacket resPacket = iResPacket as MailDeleteResPacket;
        // Negative codes are only logged. The mail is removed locally either way.
        if (resPacket.error_code < 0)
        {
            TeldatiaDebug.LogWarning(string.Format("MailDelete ERROR CODE:{0}", resPacket.error_code));
        }

        dataCenter.DeleteMail(packet.mailSerialID);
        // 刷新 Mail List
        ModuleMessage(typeof(DataModule), 167, resPacket.error_code);
    }

    private void MailOpenParcel(GamePacket iPacket, GamePacket iResPacket)
    {
        MailOpenParcelPacket packet = iPacket as MailOpenParcelPacket;
        MailOpenParcelResPacket resPacket = iResPacket as MailOpenParcelResPacket;
        if (resPacket.error_code < 0)
        {
            TeldatiaDebug.LogWarning(string.Format("MailOpenParcel ERROR CODE:{0}", resPacket.error_code));
        }
        else
        {

            // Attachment kinds are checked in a fixed order: equipment, soul card, item without
            // formation, then formation, which can carry an item too.
            if (resPacket.equip.id > 0)
            {
                dataCenter.AddEquips(new Equip[] { resPacket.equip });
            }
            else if (resPacket.soulCard.id > 0)
            {
                // Code 3 turns the soul card into item 500024 at the card's sellPrice instead of
                // adding the card. The null check comes after .id has already been read.
                if (resPacket.error_code == 3)
                {
                    if (resPacket.soulCard != null)
                    {
                        dataCenter.AddItems(new Item[] { new Item() { id = 500024, amount = dataCenter.GetSoulCardFormSoureData(resPacket.soulCard.id).sellPrice } });
                    }
                }
                else
                {
                    dataCenter.soulCardService.AddSoulCard(resPacket.soulCard);
                }
            }
            else if (resPacket.item.id > 0 && resPacket.formation.id <= 0)
            {
                dataCenter.AddItems(new Item[] { resPacket.item });

                // The purchase is tracked only for item 500002 when both mail keys are set, and
                // only on Android or iOS.
                if ((resPacket.item.id == 500002) && (bool)SafeManager.Instance.Get(GameDefine.SAFE_KEY_MAIL_IS_GET_SAMSUNG_ECOIN, false) && (int)SafeManager.Instance.Get(GameDefine.SAFE_KEY_MAIL_LAST_ECOIN_COUNT, 0) != 0)
                {
                    if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android ||
                        UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
                    {
                        int iPrice;
                        string sContentID;

                        switch (resPacket.iap_type)
                        {
                            case 1:
                                sContentID = resPacket.iap_serial_id.ToString();
                                iPrice = (int)SafeManager.Instance.Get(GameDefine.SAFE_KEY_MAIL_LAST_ECOIN_COUNT, 0);
                                Party_Track_PORPG.instance.Send_PayInfo(sContentID, iPrice);
                                break;

                            default:
                                // Without an IAP type, half the item amount is sent as the price;
                                // float division keeps odd amounts, e.g. 25 becomes 12.5.
                                Party_Track_PORPG.instance.Send_PayInfo(resPacket.item.id.ToString(), (float)resPacket.item.amount / 2);
                                break;
                        }
                    }
                }

                if (resPacket.item.id == 500002)
                {
                    dataCenter.vipExp += resPacket.add_vipexp;
                }
            }
            else if (resPacket.formation.id > 0)
            {
                dataCenter.AddFormation(
                    new Formation()
                    {
                        id = resPacket.formation.id,
                        pack_id = resPacket.formation.pack_id
                    }
                );

                // Quality types 4 and 5 trigger the show-off message.
                if (resPacket.formation.detail.quality.qualityTypeID == 5 ||
                    resPacket.formation.detail.quality.qualityTypeID == 4)
                {
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_LineShowOffMessage).ToString(), new Object[] { resPacket.formation });
                }

                if (resPacket.item.id > 0)
                {
                    dataCenter.AddItems(new Item[] { resPacket.item });
                }
            }
            else
            {
                TeldatiaDebug.LogError(string.Format("MailOpenParcel equip and item ID error"));
            }

            // Marked read only on success; negative codes leave the mail state unchanged.
            dataCenter.SetMailState(packet.mailSerialID, (int)eMailState.Read);
        }

        // Both purchase-tracking keys are reset on every reply, error or not, so stale values
        // cannot be sent with a later parcel.
        SafeManager.Instance.Set(GameDefine.SAFE_KEY_MAIL_IS_GET_SAMSUNG_ECOIN, false);
        SafeManager.Instance.Set(GameDefine.SAFE_KEY_MAIL_LAST_ECOIN_COUNT, 0);
        // 刷新 Mail List
        ModuleMessage(typeof(DataModule), DataModule.EVENT_OPEN_MAIL_PARCEL, packet.mailSerialID, resPacket);
    }

    private void MailNumberOfUnread(GamePacket iPacket, GamePacket iResPacket)
    {
        MailNumberOfUnreadResPacket resPacket = iResPacket as MailNumberOfUnreadResPacket;

        dataCenter.SetUnreadMailCount(eMailType.Friend, resPacket.numberOfUnread[(int)eMailType.Friend], false);
        // Attack mail is counted into the System badge; the array must hold an entry for each of
        // these enum indices.
        dataCenter.SetUnreadMailCount(eMailType.System, resPacket.numberOfUnread[(int)eMailType.System] +
                                        resPacket.numberOfUnread[(int)eMailType.Attack], false);

        dataCenter.homePageService.SetFunctionExclamation(eSubFunction.Mail, dataCenter.mailService.unreadMailCount);

        ModuleMessage(typeof(DataModule), DataModule.REFRESH_FUNCTION_EXCLAMAION);
    }

    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        switch (iPacketType)
        {
            case PacketType.MailGetListResPacket:
                {
                    OnMailGetList(iSendPacket, iResPacket);
                }
                break;

            case PacketType.MailFriendResultResPacket:
                {
                    MailFriendResult(iSendPacket, iResPacket);
                }
                break;

            case PacketType.MailDeleteResPacket:
                {
                    MailDelete(iSendPacket, iResPacket);
                }
                break;

            case PacketType.MailOpenParcelResPacket:
                {
                    MailOpenParcel(iSendPacket, iResPacket);
                }
                break;

            case PacketType.MailNumberOfUnreadResPacket:
                {
                    MailNumberOfUnread(iSendPacket, iResPacket);
                }
                break;
        }
    }
}
