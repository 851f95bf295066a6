/*
 * Fetches the FuYing wager list, caching each response for RELOAD_TIME seconds. A call made while
 * the cache holds both the request and the response replays them to FuYingResponseModule at once,
 * without any network traffic. Otherwise it sends a fresh request, and its handler relays the
 * response, stores the pair and starts a coroutine that empties the cache after the delay.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

internal class FuYingWagerListCommand : LogicCommandBase
{

    /// <summary>
    /// The cache lifetime in seconds, waited out with WaitForSeconds.
    /// </summary>
    private const float RELOAD_TIME = 5f;
    private FuYingWagerListPacket oldSendPacket;
    private GamePacket oldResPacket;
 public FuYingWagerListCommand(ILogicCommandRegisterModule iCommandRegisterModule)
  : base(iCommandRegisterModule)
 {
 }

 public override void Execute(params object[] iArgs)
 {
  try
  {
      // Both fields must be set to use the cache. For example, after a response at t=0, a call at
      // t=3 is answered from the cache, while a call at t=6 sends a new request.
      if (oldSendPacket != null && oldResPacket != null)
      {
          TeldatiaModuleManager.Instance.SendMessage(typeof(FuYingResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, oldSendPacket, oldResPacket);
      }
      else
      {
          FuYingWagerListPacket _Packet = new FuYingWagerListPacket();
          
          netManager.AddPacketHandler(PacketType.FuYingWagerListResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
          {
              TeldatiaModuleManager.Instance.SendMessage(typeof(FuYingResponseModule).ToString(), this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
              oldSendPacket = _Packet;
              oldResPacket = iPacket;
              // Each response starts its own clearing routine, which nulls both cached fields
              // after RELOAD_TIME.
              TeldatiaThread.Start(ClearOldPacket());
          }));

          netManager.SendPacket(_Packet);
      }
  }
  catch (Exception exception)
  {
   TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
  }
 }

    /// <summary>
    /// Waits RELOAD_TIME and then drops the cached pair, so the next Execute goes back to the
    /// network.
    /// </summary>
    private IEnumerator ClearOldPacket()
    {
        yield return new WaitForSeconds(RELOAD_TIME);
        oldSendPacket = null;
        oldResPacket = null;
    }
}
