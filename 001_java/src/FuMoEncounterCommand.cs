/*
 * Sends a FuMo encounter request for the boss serial given as the first argument, and relays the
 * response together with its request to FuMoResponseModule, marked Success.
 */
using System;
using UnityEngine;

internal class FuMoEncounterCommand : LogicCommandBase
{
 public FuMoEncounterCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoEncounterPacket _Packet = new FuMoEncounterPacket();
   _Packet.bossSerialID = (int)iArgs[0];

   // The lambda captures _Packet, so the module gets the exact request that was sent, including
   // its bossSerialID.
   netManager.AddPacketHandler(PacketType.FuMoEncounterResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
