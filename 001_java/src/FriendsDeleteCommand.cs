/*
 * Sends a friend deletion request for one player ID and hands request and reply to
 * FriendsResponseModule when the reply arrives; exceptions are logged, not rethrown.
 */
using UnityEngine;
using System;

/// <summary>
/// Removes a friend. iArgs[0] is the friend's player ID (int); FriendsResponseModule drops the friend on success.
/// </summary>
public class FriendsDeleteCommand: LogicCommandBase
{
	public FriendsDeleteCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}

	public override void Execute(params object[] iArgs)
	{
		try
		{
			FriendDeletePacket _Packet = new FriendDeletePacket();
			// Unboxing throws on a missing or non-int argument before anything is sent.
			_Packet.playerID = (int)iArgs[0];

			netManager.SendPacket(_Packet);
			netManager.AddPacketHandler(PacketType.FriendDeleteResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
			{
				// The status is always Success; the module also gets the request.
				TeldatiaModuleManager.Instance.SendMessage(typeof(FriendsResponseModule).ToString(),this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
			}));
		}
		catch(Exception exception)
		{
			TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
		}
	}
}
