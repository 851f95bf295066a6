/*
 * Requests the FuMo rep ranking list without arguments and forwards the response, paired with its
 * request, to FuMoResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuMoRepRankingListCommand : LogicCommandBase
{
 public FuMoRepRankingListCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoRepRankingListPacket _Packet = new FuMoRepRankingListPacket();

   // The request has no fields, so the module can tell these responses apart only by the sender
   // name and the response packet.
   netManager.AddPacketHandler(PacketType.FuMoRepRankingListResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
   {
    TeldatiaModuleManager.Instance.SendMessage(typeof(FuMoResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
   }));

   netManager.SendPacket(_Packet);
  }
  catch (Exception exception)
  {
   TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }
}
