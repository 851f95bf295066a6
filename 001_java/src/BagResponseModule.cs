/*
 * Applies the game server's replies to bag requests to the shared dataCenter: using an item,
 * buying extra pack slots and selling equipment. Each reply then becomes a numbered message to
 * DataModule. OnMessageHandle overrides the base module and sends each reply by PacketType to one
 * private handler. Each handler gets both the reply and the request it answers, because pack ids,
 * use counts and the target slot index are read from the request. On success, entries with id 0 or
 * -1 are dropped before anything reaches the inventory or DataModule.
 */
using System.Collections;
using System.Collections.Generic;

//封包處理
public class BagResponseModule : ResponseBaseModule
{
    /// <summary>
    /// Expected error_code values of the extend-pack reply; a code that is neither sends no message
    /// at all.
    /// </summary>
    private byte EXTEND_PACK_SUCCESS = 0;
    private byte EXTEND_PACK_ERROR = 1;
    /// <summary>
    /// Sent in message 152 in place of a slot count when extending fails.
    /// </summary>
    private int EXTEND_PACK_ERROR_TO_UI = -1;

    public BagResponseModule() : base() { }

    /// <summary>
    /// 使用道具的回傳
    /// </summary>
    /// <param name="iPacket">所發送的封包</param>
    /// <param name="iResPacket">來自GameServer的封包</param>
    private void OnUseItemResponse(GamePacket iPacket, GamePacket iResPacket)
    {
        UseItemResPacket tPacket = iResPacket as UseItemResPacket;
        // Codes 0 and 7 both take the success path, which consumes the item and grants rewards;
        // any other code only forwards the raw reply.
        if (tPacket.error_code == 0 || tPacket.error_code == 7)
        {
            UseItemPacket tUseItemPack = iPacket as UseItemPacket;
            // Stays -1 when the request named no pack slot (pack_item_id == -1), and that -1 is
            // then the item id carried by message 150.
            int itemID = -1;
            if (tUseItemPack.pack_item_id != -1)
            {
                // The item is looked up before RemoveItemByPackID so its id and detail.name are
                // still available for message 150 and the BI event.
                Item item = dataCenter.GetItemFormPack(tUseItemPack.pack_item_id);
                itemID = item.id;
                dataCenter.RemoveItemByPackID(tUseItemPack.pack_item_id, tUseItemPack.use_count);
                BISDK.instance.OnUseGameItem_SendEvent(item.detail.name, tUseItemPack.use_count);
            }

            // Entries with id 0 or -1 are treated as empty slots and dropped.
            List<Equip> equipList = new List<Equip>();
            foreach (Equip e in tPacket.equips_data)
            {
                if (e.id != 0 && e.id != -1)
                {
                    equipList.Add(e);
                }
            }
            Equip[] equipGot = null;
            // When nothing remains, an empty array rather than null is passed on, so DataModule
            // gets an array either way.
            if (equipList.Count > 0 && equipList[0] != null)
            {
                equipGot = equipList.ToArray();
                dataCenter.AddEquips(equipGot);
            }
            else
            {
                equipGot = new Equip[0];
            }

            //SoulCard轉金幣
            List<SoulCard> cardList = new List<SoulCard>();
            List<Item> itemList = new List<Item>();
            // A soul card with pack_id 0 is not added to the card collection. Instead it becomes
            // an Item with id 500024 whose amount is the card's sellPrice, placed in itemList so
            // AddItems grants it. For example, such a card with sellPrice 300 yields
            // Item{id=500024, amount=300}.
            Item itemSoulcard = null;
            foreach (SoulCard s in tPacket.soulcard_data)
            {
                if (s.id != 0 && s.id != -1)
                {
                    if (s.pack_id == 0)
                    {
                        itemSoulcard = new Item();
                        itemSoulcard.id = 500024;
                        itemSoulcard.amount = s.detail.sellPrice;
                        itemList.Add(itemSoulcard);
                    }
                    else
                    {
                        cardList.Add(s);
                    }
                }
            }
            SoulCard[] soulCardGot = null;
            if (cardList.Count > 0 && cardList[0] != null)
            {
                soulCardGot = cardList.ToArray();
                // Cards are added one at a time through soulCardService, while equips and items
                // use batch calls.
                for (int i = 0; i < soulCardGot.Length; i++)
                {
                    dataCenter.soulCardService.AddSoulCard(soulCardGot[i]);
                }
            }
            else
            {
                soulCardGot = new SoulCard[0];
            }

            // itemList may already hold converted soul-card entries, so itemGot mixes both
            // sources.
            foreach (Item i in tPacket.items_data)
            {
                if (i.id != 0 && i.id != -1)
                {
                    itemList.Add(i);
                }
            }
            Item[] itemGot = null;
            if (itemList.Count > 0 && itemList[0] != null)
            {
                itemGot = itemList.ToArray();
                dataCenter.AddItems(itemGot);
            }
            else
            {
                itemGot = new Item[0];
            }
            // The payload order is item id, error code, equips, items, soul cards, then 0. The
            // second message carries an empty payload and names the module by its type string.
            ModuleMessage(typeof(DataModule), 150, new object[] { itemID, tPacket.error_code, equipGot, itemGot,soulCardGot,  0 });
            ModuleMessage(typeof(DataModule).ToString(), 185, new object[] { });
        }
        else
        {
            // On failure dataCenter is left unchanged, and the reply's unfiltered arrays are
            // forwarded with -1 as the item id.
            ModuleMessage(typeof(DataModule), 150, new object[] { -1, tPacket.error_code, tPacket.equips_data, tPacket.items_data, tPacket.equips_data, tPacket.soulcard_data, 0 });
        }
    }

    /// <summary>
    /// 購買背包回傳
    /// </summary>
    /// <param name="iPacket">所發送的封包</param>
    /// <param name="iResPacket">來自GameServer的封包</param>
    private void OnExtendPackResponse(GamePacket iPacket, GamePacket iResPacket)
    {
        ExtendPackSpaceResPacket tPacket = iResPacket as ExtendPackSpaceResPacket;
        if (tPacket.error_code == EXTEND_PACK_ERROR)
        {
            ModuleMessage(typeof(DataModule), 152, new object[] { EXTEND_PACK_ERROR_TO_UI });
        }
        else if (tPacket.error_code == EXTEND_PACK_SUCCESS)
        {
            ExtendPackSpacePacket tPacket2 = iPacket as ExtendPackSpacePacket;
            int ecoinCost = 0;
            // Cost is summed per slot index from the current packCount up to, but not including,
            // the requested packIndex. With packCount 5 and packIndex 7, it adds
            // EquipBag_GetPayCost(5) and EquipBag_GetPayCost(6). This must run before packCount is
            // overwritten below.
            for (int i = dataCenter.packCount; i < tPacket2.packIndex; i++)
            {
                ecoinCost += dataCenter.EquipBag_GetPayCost(i);
            }
            BISDK.instance.OnECoinBuyGameItem_SendEvent(dataCenter.GetGameText(eGameText.EXPANSION_PACK), 1, ecoinCost);
            // A negative amount deducts the summed cost from the local ecoin balance.
            dataCenter.AddECoin(-1 * ecoinCost, false);

            // Also uses the old packCount, so it must come before the assignment; in the example
            // above it is 2, the value sent in message 152.
            int extendCount = tPacket2.packIndex - dataCenter.packCount;
            dataCenter.packCount = tPacket2.packIndex;
            dataCenter.SendUpdatePlayerInfoMessage();
            ModuleMessage(typeof(DataModule), 152, new object[] { extendCount });
        }
    }

    /// <summary>
    /// 賣出的道具的回傳
    /// </summary>
    /// <param name="iPacket">所發送的封包</param>
    /// <param name="iResPacket">來自GameServer的封包</param>
    private void OnSellEquipsResponse(GamePacket iPacket, GamePacket iResPacket)
    {
        SellItemPacket tUsePacket = iPacket as SellItemPacket;
        SellItemResPacket tPacket = iResPacket as SellItemResPacket;
        if (tPacket.error_code == 0)
        {
            // Pack ids come from the request. If that list is null, removal is skipped but the
            // sell price is still added.
            if (tUsePacket.packitem_id != null)
            {
                for (int i = 0; i < tUsePacket.packitem_id.Length; i++)
                {
                    TeldatiaDebug.LogWarning("Remove item packid " + tUsePacket.packitem_id[i]);
                    dataCenter.RemoveEquip(tUsePacket.packitem_id[i]);
                }
            }

            dataCenter.AddMoney(tPacket.sellPrice);

            // Only items with a positive amount are granted; ToArray(typeof(Item)) turns the
            // ArrayList into an Item[].
            ArrayList itemGot = new ArrayList();
            foreach (Item item in tPacket.item)
            {
                if (item.amount > 0)
                {
                    itemGot.Add(item);
                }
            }

            if (itemGot.Count > 0)
            {
                dataCenter.AddItems(itemGot.ToArray(typeof(Item)) as Item[]);
            }
        }
        // Sent for every error code with the reply's unfiltered item array, so listeners learn the
        // outcome even when nothing was applied.
        ModuleMessage(typeof(DataModule), 151, new object[] { tPacket.error_code, tPacket.sellPrice, tPacket.item,0});
    }

    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        // Packet types not listed here are ignored.
        switch (iPacketType)
        {
            case PacketType.UseItemResPacket:
                OnUseItemResponse(iSendPacket, iResPacket);
                break;
            case PacketType.ExtendPackSpaceResPacket:
                OnExtendPackResponse(iSendPacket, iResPacket);
                break;
            case PacketType.SellItemResPacket:
                OnSellEquipsResponse(iSendPacket, iResPacket);
                break;
        }
    }

}
