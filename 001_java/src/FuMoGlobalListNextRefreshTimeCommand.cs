/*
 * Asks for the FuMo global list's next refresh time. It takes no arguments, and it relays the
 * response with the empty request to FuMoResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuMoGlobalListNextRefreshTimeCommand : LogicCommandBase
{
 public FuMoGlobalListNextRefreshTimeCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoGlobalListNextRefreshTimePacket _Packet = new FuMoGlobalListNextRefreshTimePacket();

   // An exception thrown inside this handler happens when the response arrives, outside the try
   // block, so the catch below does not log it.
   netManager.AddPacketHandler(PacketType.FuMoGlobalListNextRefreshTimeResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
