/*
 * Sends a FuMo public-boss request carrying a signed type byte, then forwards the response with
 * its request to FuMoResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuMoPublicBossCommand : LogicCommandBase
{
 private sbyte publicType;

 public FuMoPublicBossCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoPublicBossPacket _Packet = new FuMoPublicBossPacket();
   // This unboxes, so the caller must pass an sbyte such as (sbyte)0. A boxed int or byte throws
   // InvalidCastException before anything is sent.
   _Packet.publicType = (sbyte)iArgs[0];

   netManager.AddPacketHandler(PacketType.FuMoPublicBossResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
