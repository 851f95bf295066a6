/*
 * Applies partner gift and lineup responses to dataCenter and notifies DataModule. OnMessageHandle
 * picks the handler by response packet type. OnPartnerGift raises either the partner's first skill
 * (type 0) or its level (type 1) and removes what was spent. OnChangeLineup stores the accepted
 * lineup.
 */
using UnityEngine;

public class RoleResponseModule : ResponseBaseModule
{
    public RoleResponseModule()
    {
    }
    private void OnPartnerGift(GamePacket iSendPacket, GamePacket iResPacket)
    {
        PartnerGiftPacket _Send = iSendPacket as PartnerGiftPacket;
        PartnerGiftResPacket _Res = iResPacket as PartnerGiftResPacket;
        // A negative add_value only logs both packets and returns, with no message and no item
        // removed.
        if (_Res.add_value < 0)
        {
            TeldatiaDebug.LogWarning("PartnerGift Error, Send Packet :" + TeldatiaDebug.ToString(_Send) + "; Res Packet :" + TeldatiaDebug.ToString(_Res));
            return;
        }
        Partner _partner = dataCenter.GetPartner(_Send.pack_partner_id);
        if (_Send.type == 0)
        {
            // The gained exp is added to the first skill, and the remaining exp is measured
            // against that skill's maxEXP.
            _partner.partnerSkill[0].skill_exp = (short)(_partner.partnerSkill[0].skill_exp + _Res.add_value);
            short _RemainEXP = (short)(_partner.partnerSkill[0].skill_exp - _partner.baseSkill[0].maxEXP);
            // Overflow carries into the next skill: e.g. 80 exp plus 50 with maxEXP 100 leaves 30,
            // so the skill advances and keeps 30, which is then checked again against
            // baseSkill[0].maxEXP.
            while (_RemainEXP >= 0)
            {
                // Only a positive nextSkillID advances the skill. With no next skill (or a next skill id
                // of 0 or less), exp is capped at maxEXP and the loop ends.
                if (_partner.baseSkill[0].nextSkillID != null && _partner.baseSkill[0].nextSkillID.skillID > 0)
                {
                    _partner.partnerSkill[0].skill_id = _partner.baseSkill[0].nextSkillID.skillID;
                    _partner.partnerSkill[0].skill_exp = _RemainEXP;
                    dataCenter.partners = dataCenter.partners;

                    _RemainEXP = (short)(_partner.partnerSkill[0].skill_exp - _partner.baseSkill[0].maxEXP);
                }
                else
                {
                    _partner.partnerSkill[0].skill_exp = _partner.baseSkill[0].maxEXP;
                    _RemainEXP = -1;
                }

            }
            // 這邊三種類型重複
            // 無法direct去get道具的itemID
            if (_Send.gift_index == (int)eGiftIndex.GIFT_ECOINS)
            {
                // The ECoin gift deducts the GIFT_ECOINS_COST setting instead of removing an item.
                dataCenter.AddECoin(-dataCenter.GetOtherSettings(eOtherSettings.GIFT_ECOINS_COST), false);
            }
            else
            {
                // Gift indexes 1 to 3 map to the partner's gift1 to gift3, and one of that item is
                // removed.
                ItemData _ItemData = null;
                if (_Send.gift_index == (int)eGiftIndex.GIFT1)
                {
                    _ItemData = _partner.detail.gift1;
                }
                else if (_Send.gift_index == (int)eGiftIndex.GIFT2)
                {
                    _ItemData = _partner.detail.gift2;
                }
                else if (_Send.gift_index == (int)eGiftIndex.GIFT3)
                {
                    _ItemData = _partner.detail.gift3;
                }
                dataCenter.RemoveItemByItemID(_ItemData.itemID, 1);
            }


            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.PARTNER_GIFT
                , _partner.partnerSkill[0].skill_id
                , _partner.partnerSkill[0].skill_exp
                , _partner
                , _RemainEXP >= 0
                , _Res.add_value);
            dataCenter.SendUpdatePlayerInfoMessage();
        }
        else if (_Send.type == 1)
        {
            // The level before AddExp is kept so the difference afterward shows whether the
            // partner levelled up.
            short _OldLV = _partner.lv;
            _partner.AddExp(_Res.add_value, true);
            short _LVUp = (short)(_partner.lv - _OldLV);

            // Exp gifts map indexes 1 to 3 to expItem1 to expItem3 rather than to the skill gifts.
            ItemData _ItemData = null;
            if (_Send.gift_index == (int)eGiftIndex.GIFT1)
            {
                _ItemData = _partner.detail.expItem1;
            }
            else if (_Send.gift_index == (int)eGiftIndex.GIFT2)
            {
                _ItemData = _partner.detail.expItem2;
            }
            else if (_Send.gift_index == (int)eGiftIndex.GIFT3)
            {
                _ItemData = _partner.detail.expItem3;
            }
            dataCenter.RemoveItemByItemID(_ItemData.itemID, 1);

            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.PARTNER_EXPGIFT
                , _partner
                , _LVUp > 0
                , _Res.add_value);
            dataCenter.SendUpdatePlayerInfoMessage();
        }
    }

    private void OnChangeLineup(GamePacket iSendPacket, GamePacket iResPacket)
    {
        ChangeLineupResPacket _Res = iResPacket as ChangeLineupResPacket;
        // A failure still posts CHANGE_LINEUP with its error code and leaves battleArrayIDs
        // unchanged.
        if (_Res.error_code != 0)
        {
            TeldatiaDebug.LogWarning("ChangeLineup Field");
            ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.CHANGE_LINEUP, _Res.error_code);
            return;
        }
        ChangeLineupPacket _Send = iSendPacket as ChangeLineupPacket;

        // The request's position array is stored as it is, so battleArrayIDs refers to the same
        // array the request was sent with.
        dataCenter.battleArrayIDs = _Send.position;
        ModuleMessage(typeof(DataModule), (int)GAME_LOGIC_MESSAGE.CHANGE_LINEUP, _Res.error_code);
    }

    /// <summary>
    /// Only partner gift and lineup responses are handled; every other type is ignored.
    /// </summary>
    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        switch (iPacketType)
        {
            case PacketType.PartnerGiftResPacket:
                OnPartnerGift(iSendPacket, iResPacket);
                break;
            case PacketType.ChangeLineupResPacket:
                OnChangeLineup(iSendPacket, iResPacket);
                break;
        }
    }
}
