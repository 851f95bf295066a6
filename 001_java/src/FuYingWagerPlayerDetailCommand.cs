/*
 * Requests the details of one FuYing wager battle, and optionally its replay. The battle serial,
 * mode and seeReplay flag come from the first three arguments. The ordinary response is forwarded
 * to FuYingResponseModule, and when seeReplay is 1 a FightingReplay packet is forwarded the same
 * way, under the same sender name and with the same request.
 */
using System;
using UnityEngine;

internal class FuYingWagerPlayerDetailCommand : LogicCommandBase
{
 /// <summary>The mode byte: where the replay is asked from (FuYingReplayPacket.MODE_*).</summary>
 public enum eLoadType : byte
 {
  REPORT = FuYingReplayPacket.MODE_WUYING, //the WuYing report list
 }

 /// <summary>The seeReplay byte: 1 asks for the replay too (0, the two formations only).</summary>
 public enum eResendType : byte
 {
  RESEND = 1,
 }

 public FuYingWagerPlayerDetailCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
      // All three arguments are unboxed. iArgs[0] must be an int, and iArgs[1] and iArgs[2] must
      // be bytes, e.g. (byte)eResendType.RESEND. A wrong type or fewer than three arguments throws
      // and is logged, and nothing is sent.
      FuYingReplayPacket _Packet = new FuYingReplayPacket()
      {
          fuYingBattleSerialID = (int)iArgs[0], 
          mode = (byte)iArgs[1], 
          seeReplay = (byte)iArgs[2]
      };
      
      
      netManager.AddPacketHandler(PacketType.FuYingReplayResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
      {
          TeldatiaModuleManager.Instance.SendMessage(typeof(FuYingResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
          
      }));

      // The replay handler is added only when the flag equals 1. Any other value sends the request
      // without listening for FightingReplay.
      if (_Packet.seeReplay == 1)
      {
          netManager.AddPacketHandler(PacketType.FightingReplay, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
          {
              // This message looks the same as the one above, so the module has to tell the two
              // apart by the type of the response packet.
              TeldatiaModuleManager.Instance.SendMessage(typeof(FuYingResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);

          }), -1);
      }

   netManager.SendPacket(_Packet);
  }
  catch (Exception exception)
  {
   TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }
}
