/*
 * Queries the FuMo system state without arguments and hands the response and its request to
 * FuMoResponseModule as a Success message.
 */
using System;
using UnityEngine;

internal class FuMoSystemStateCommand : LogicCommandBase
{
 public FuMoSystemStateCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoSystemStatePacket _Packet = new FuMoSystemStatePacket();

   // The module receives the request object itself, captured by the lambda, alongside the response
   // packet that arrived.
   netManager.AddPacketHandler(PacketType.FuMoSystemStateResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
