/*
 * Claims a FuMo rep reward by index and sends the response, together with the request, to
 * FuMoResponseModule as a Success message.
 */
using System;
using UnityEngine;

internal class FuMoRepRewardCommand : LogicCommandBase
{
 public FuMoRepRewardCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoRepRewardPacket _Packet = new FuMoRepRewardPacket();
   // iArgs[0] must be a boxed int. A missing argument or another numeric type throws and is
   // logged, and then no packet is sent.
   _Packet.index = (int)iArgs[0];

   netManager.AddPacketHandler(PacketType.FuMoRepRewardResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
