/*
 * Sends a friend share reward request with no fields set and, once a reply of that type arrives,
 * passes request and reply to FriendsResponseModule; exceptions are only logged.
 */
using UnityEngine;
using System;

/// <summary>
/// Claims the friend share reward; FriendsResponseModule stores the counts and passes the reward item on.
/// </summary>
public class FriendSharedRewardCommand: LogicCommandBase
{
	public FriendSharedRewardCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}

	public override void Execute(params object[] iArgs)
	{
		try
		{
			FriendSharedRewardPacket _Packet = new FriendSharedRewardPacket();

			netManager.SendPacket(_Packet);
			// The lambda captures _Packet, so the module receives the request along with the
			// reply.
			netManager.AddPacketHandler(PacketType.FriendSharedRewardResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
			{
				// The status is always Success; any outcome lies in iPacket.
				TeldatiaModuleManager.Instance.SendMessage(typeof(FriendsResponseModule).ToString(),this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
			}));
		}
		catch(Exception exception)
		{
			TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
		}
	}
}
