using UnityEngine;
using System;

/// <summary>
/// Sends a friend request. iArgs[0] is the target's player ID (int); the reply's error code goes to the screen.
/// </summary>
public class FriendsAskToJoinCommand: LogicCommandBase
{
	public FriendsAskToJoinCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}

	public override void Execute(params object[] iArgs)
	{
		try
		{
			FriendAskToJoinPacket _Packet = new FriendAskToJoinPacket();
			_Packet.playerID = (int)iArgs[0];

			netManager.SendPacket(_Packet);
			netManager.AddPacketHandler(PacketType.FriendAskToJoinResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
			{
				TeldatiaModuleManager.Instance.SendMessage(typeof(FriendsResponseModule).ToString(),this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
			}));
		}
		catch(Exception exception)
		{
			TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
		}
	}
}
