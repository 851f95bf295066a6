/*
 * Requests the FuMo friend list and relays the response, paired with the request, to
 * FuMoResponseModule as a Success message.
 */
using System;
using UnityEngine;

internal class FuMoFriendListCommand : LogicCommandBase
{
 public FuMoFriendListCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
   FuMoFriendListPacket _Packet = new FuMoFriendListPacket();
   // Sets the shared "FuMo_WaitFriendList" flag in SafeManager before sending. This command only
   // sets it and never clears it, not even on failure.
   SafeManager.Instance.Set("FuMo_WaitFriendList", true);

   netManager.AddPacketHandler(PacketType.FuMoFriendListResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
   {
    TeldatiaModuleManager.Instance.SendMessage(typeof(FuMoResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
   }));

   netManager.SendPacket(_Packet);
  }
  catch (Exception exception)
  {
   Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }
}
