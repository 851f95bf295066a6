/*
 * Sends a FuMo challenge request for one boss serial and, when the matching response arrives,
 * passes both packets to FuMoResponseModule under this class's name as Success.
 */
using System;
using UnityEngine;

internal class FuMoChallengeCommand : LogicCommandBase
{
 public FuMoChallengeCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoChallengePacket _Packet = new FuMoChallengePacket();
   // iArgs[0] must be a boxed int. A boxed long or short, or no argument at all, throws here, and
   // the catch only logs it.
   _Packet.bossSerialID = (int)iArgs[0];

   netManager.AddPacketHandler(PacketType.FuMoChallengeResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
