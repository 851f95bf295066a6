/*
 * Requests the FuMo global list for a given state byte and passes the response, with its request,
 * to FuMoResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuMoGlobalListCommand : LogicCommandBase
{
 public FuMoGlobalListCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoGlobalListPacket _Packet = new FuMoGlobalListPacket();
   // This is an unboxing cast, so the caller must pass a byte such as (byte)1. A plain 1 is a
   // boxed int and throws InvalidCastException, which is logged, and nothing is sent.
   _Packet.state = (byte)iArgs[0];

   netManager.AddPacketHandler(PacketType.FuMoGlobalListResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
