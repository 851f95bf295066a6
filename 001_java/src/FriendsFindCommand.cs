using UnityEngine;
using System;

/// <summary>
/// Searches players by name. iArgs[0] is the name (string); an empty name asks for a random search.
/// </summary>
public class FriendsFindCommand: LogicCommandBase
{
	public FriendsFindCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}

	public override void Execute(params object[] iArgs)
	{
		try
		{
			FriendFindPacket _Packet = new FriendFindPacket();
			_Packet.name = (string)iArgs[0];

			netManager.SendPacket(_Packet);
			netManager.AddPacketHandler(PacketType.FriendFindResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) =>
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
