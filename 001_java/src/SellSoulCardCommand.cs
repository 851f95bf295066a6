/*
 * Sends one SellItemPacket for every SoulCard in the ArrayList stored in SafeManager under
 * Soul_SellCard_Count, using parallel arrays of pack IDs, types and counts. Before sending it
 * shows a loading dialog with text from RandomNpcChatWithCondirion. The reply goes with the
 * request to SoulResponseModule as SellSoulCard.
 */
using UnityEngine;
using System.Collections;

class SellSoulCardCommand : LogicCommandBase {

    public SellSoulCardCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    override public void Execute(params object[] iArgs) {
        try {
            // A null list throws at Count and a non-SoulCard element throws in the loop, so
            // nothing is sent; an empty list sends zero-length arrays.
            ArrayList pArray = (ArrayList)SafeManager.Instance.Get("Soul_SellCard_Count");
            int[] pack_itemBuff = new int[pArray.Count];
            byte[] typeBuff = new byte[pArray.Count];
            short[] countBuff = new short[pArray.Count];
            // Each card is entered at the same index in all three arrays, with type 3 and count 1.
            for (int i = 0; i < pArray.Count; i++) {
                pack_itemBuff[i] = ((SoulCard)pArray[i]).pack_id;
                typeBuff[i] = 3;
                countBuff[i] = 1;
            }

            SellItemPacket packet = new SellItemPacket();
            packet.packitem_id = pack_itemBuff;
            packet.type = typeBuff;
            packet.count = countBuff;
            NpcChatData CPData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 7);
            string content1 = CPData == null ? string.Empty : CPData.context;
            dataCenter.GetDialogController().ShowLoading(content1);
            netManager.SendPacket(packet);            
            netManager.AddPacketHandler(PacketType.SellItemResPacket, delegate(GamePacket iPacket) {

                TeldatiaModuleManager.Instance.SendMessage(typeof(SoulResponseModule).ToString(), GetType().Name.ToString(), (int)eSoulResponseModuleMessage.SellSoulCard, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
