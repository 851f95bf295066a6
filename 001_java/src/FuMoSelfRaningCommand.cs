/*
 * Requests the player's own FuMo ranking with no arguments and relays the response and its request
 * to FuMoResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuMoSelfRaningCommand : LogicCommandBase
{
 public FuMoSelfRaningCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoSelfRaningPacket _Packet = new FuMoSelfRaningPacket();

   // Any exception raised later inside this lambda is not caught by the try around it, because the
   // lambda runs after Execute has returned.
   netManager.AddPacketHandler(PacketType.FuMoSelfRaningResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
