/*
 * Sends the mid of every LINE friend in the data center to the server and relays the response,
 * paired with the request, to FriendsResponseModule as Success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LineFriendsListCommand: LogicCommandBase 
{
	public LineFriendsListCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}

	public override void Execute(params object[] iArgs)
	{
		// The id array is built before the try block, so an exception while reading
		// dataCenter.LineFriends reaches the caller instead of being logged.
		string[] toIds = null;
		
		List<string> idList = new List<string>();
		
		foreach (LineFriend item in dataCenter.LineFriends) {
			idList.Add(item.mid);
		}
		// The ids keep the list's order. An empty friend list sends an empty array, not null.
		toIds = idList.ToArray();

		try
		{
			LineFriendListPacket _Packet = new LineFriendListPacket();
			
			_Packet.lineMid = toIds;
			
			netManager.SendPacket(_Packet);
			netManager.AddPacketHandler(PacketType.LineFriendListPacketRes, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) => 
			{
				TeldatiaModuleManager.Instance.SendMessage(typeof(FriendsResponseModule).ToString(),this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
				
			}));
		}
		catch(Exception exception)
		{
			Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
		}
			
	}
}
