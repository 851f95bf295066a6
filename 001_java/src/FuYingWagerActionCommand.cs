/*
 * Places a FuYing wager. It takes the battle serial, the target id and the pay type either from
 * three arguments or, failing that, from values already stored in SafeManager. It logs the
 * outgoing packet and the response, shows a loading dialog with a random NPC tip, and then sends
 * the request. The response goes to FuYingResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuYingWagerActionCommand : LogicCommandBase
{
    /// <summary>
    /// The pay-type byte sent in payType: 1 for items only, 2 when ECoin is added.
    /// </summary>
    public enum WagerState
    { 
        ItemOnly = 1,   
        ItemWithECoin = 2,
    }
 public FuYingWagerActionCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
      // These defaults are overwritten in both branches below, so they only hold a value until a
      // branch runs.
      int wagerSerialid = -1;
      int wagerFyRgId = -1;
      byte wagerState = (byte)WagerState.ItemOnly;

      // All three values come from iArgs only when at least three are given. For example,
      // Execute(12, 7, (byte)2) sends serial 12, target 7 and payType 2. With zero, one or two
      // arguments, every passed argument is ignored and the SafeManager values are used.
      if (iArgs.Length >= 3)
      {
          wagerSerialid = (int)iArgs[0];
          wagerFyRgId = (int)iArgs[1];
          wagerState = (byte)iArgs[2];
      }
      else
      {
          wagerSerialid = (int)SafeManager.Instance.Get("FuYing_Wager_Serial_Id", -1);
          wagerFyRgId = (int)SafeManager.Instance.Get("FuYing_Wager_FyRgID", -1);
          // The presence of the "FuYing_Wager_Ecoin_Amount" key alone decides the pay type: if the
          // key exists, payType is 2; if not, payType is 1. Its stored value is not read.
          wagerState = SafeManager.Instance.ContainsKey("FuYing_Wager_Ecoin_Amount") ? (byte)WagerState.ItemWithECoin : (byte)WagerState.ItemOnly;
      }

      FuYingWagerActionPacket _Packet = new FuYingWagerActionPacket()
      {
          fuYingBattleSerialID = wagerSerialid,
          wagerTargerFyRgID = wagerFyRgId,
          payType = wagerState
      };
      TeldatiaDebug.LogWarning("FuYingWagerActionPacket " + TeldatiaDebug.ToString(_Packet));

   netManager.AddPacketHandler(PacketType.FuYingWagerActionResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
   {
       TeldatiaDebug.LogWarning("FuYingWagerActionResPacket " + TeldatiaDebug.ToString(iPacket));
    TeldatiaModuleManager.Instance.SendMessage(typeof(FuYingResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);

   }));

   // If no NPC chat is found, the loading dialog is shown with an empty key. The dialog is opened
   // before the request is sent.
   NpcChatData chat = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 5);
   string key = chat == null ? string.Empty : chat.context;
    dataCenter.GetDialogController().ShowLoading(key);

   netManager.SendPacket(_Packet);
  }
  catch (Exception exception)
  {
   TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }
}
