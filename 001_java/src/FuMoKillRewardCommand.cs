/*
 * Claims the FuMo kill reward for one boss serial and relays the server's answer, paired with the
 * request, to FuMoResponseModule as Success.
 */
using System;
using UnityEngine;

internal class FuMoKillRewardCommand : LogicCommandBase
{
 public FuMoKillRewardCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoKillRewardPacket _Packet = new FuMoKillRewardPacket();
   // Needs a boxed int in iArgs[0]. Any other boxed numeric type, or an empty iArgs, throws here
   // and is only logged.
   _Packet.bossSerialID = (int)iArgs[0];

   netManager.AddPacketHandler(PacketType.FuMoKillRewardResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
