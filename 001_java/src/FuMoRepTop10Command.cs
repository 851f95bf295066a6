/*
 * Requests the FuMo rep top-10 list, taking no arguments, and forwards the response paired with
 * its empty request to FuMoResponseModule as Success.
 */
using System;
using UnityEngine;

/// <summary>
/// Requests the top 10. Unlike its siblings, it logs errors through UnityEngine.Debug instead of
/// TeldatiaDebug.
/// </summary>
internal class FuMoRepTop10Command : LogicCommandBase
{
 public FuMoRepTop10Command(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoRepTop10Packet _Packet = new FuMoRepTop10Packet();

   netManager.AddPacketHandler(PacketType.FuMoRepTop10ResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
   {
    // The sender name passed here is "FuMoRepTop10Command", the runtime class name, and the state
    // is the Success enum value cast to int.
    TeldatiaModuleManager.Instance.SendMessage(typeof(FuMoResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
   }));

   netManager.SendPacket(_Packet);
  }
  catch (Exception exception)
  {
   UnityEngine.Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }
}
