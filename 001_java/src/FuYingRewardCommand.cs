/*
 * Claims a FuYing reward for one battle serial and forwards the response, paired with its request,
 * to FuYingResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuYingRewardCommand : LogicCommandBase
{
 public FuYingRewardCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuYingRewardPacket _Packet = new FuYingRewardPacket();
   // iArgs[0] must be a boxed int. This request is sent first, and the response handler is added
   // only after SendPacket returns.
   _Packet.fuYingBattleSerialID = (int)iArgs[0];


   netManager.SendPacket(_Packet);

   netManager.AddPacketHandler(PacketType.FuYingRewardResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
   {
    TeldatiaModuleManager.Instance.SendMessage(typeof(FuYingResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
   }));
  }
  catch (Exception exception)
  {
   TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }
}
