/*
 * Requests the friend list with a packet that sets no fields and, once the reply arrives, passes
 * request and reply to FriendsResponseModule under this class's name; exceptions are logged.
 */
using UnityEngine;
using System;

/// <summary>
/// Asks the server for the friend list; FriendsResponseModule replaces the stored list with the reply.
/// </summary>
public class FriendsListCommand: LogicCommandBase
{
	public FriendsListCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}

	public override void Execute(params object[] iArgs)
	{
		try
		{
			FriendListPacket _Packet = new FriendListPacket();

			netManager.SendPacket(_Packet);
			netManager.AddPacketHandler(PacketType.FriendListResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
			{
				// The status is always Success, whatever the reply holds; the request packet
				// travels with it.
				TeldatiaModuleManager.Instance.SendMessage(typeof(FriendsResponseModule).ToString(),this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
			}));
		}
		catch(Exception exception)
		{
			TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
		}
	}
}
