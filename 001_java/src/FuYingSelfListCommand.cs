/*
 * Requests the player's own FuYing list with no arguments and passes the response and its request
 * to FuYingResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuYingSelfListCommand : LogicCommandBase
{
 public FuYingSelfListCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuYingSelfListPacket _Packet = new FuYingSelfListPacket();

   // The handler always reports Success, and it sends both the empty request and the received
   // response.
   netManager.AddPacketHandler(PacketType.FuYingSelfListResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
   {
    TeldatiaModuleManager.Instance.SendMessage(typeof(FuYingResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
   }));

   netManager.SendPacket(_Packet);
  }
  catch (Exception exception)
  {
   TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }
}
