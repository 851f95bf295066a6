/*
 * Turns each ChatRoomPacketRes into a ChatRoomMsgStruct, forwards it to DataModule, and adds a
 * no-error message when the player's own chat succeeds.
 */
using UnityEngine;
using System;

public class ChatRoomModule : LogicBaseModule
{
	void Start()
	{
		var networkModule = (INetworkModule)TeldatiaModuleManager.Instance.FindModule("NetworkModule");
		networkModule.AddPacketHandler(PacketType.ChatRoomPacketRes, (iPacket) =>
		{
			ChatRoomPacketRes packet = iPacket as ChatRoomPacketRes;
			// fromUserID needs at least three ';'-separated parts with a numeric first part, or
			// indexing and conversion throw.
			string[] _fromUserID = packet.fromUserID.Split(';');
			ChatRoomMsgStruct newMsg = new ChatRoomMsgStruct();

			// Types of 0 or less skip parsing and forward a message holding only the type.
			if (packet.type > 0)
			{
				if (packet.body == string.Empty)
				{
					return;
				}

				newMsg.fullFromUserID = packet.fromUserID;
				newMsg.fromUserID = Convert.ToInt32(_fromUserID[0]);
				newMsg.fromUserName = _fromUserID[1];
				newMsg.fromUserVip = _fromUserID[2];
				newMsg.subject = packet.subject;
				newMsg.body = packet.body
					.Replace("\r", string.Empty)
					.Replace("\n", string.Empty)
					.Replace("#", string.Empty)
					.Replace("\\n", string.Empty)
					.Replace("\\", string.Empty)
					.Replace("\\r", string.Empty);
			}

			newMsg.type = packet.type;

			ModuleMessage(typeof(DataModule), (int)eGDataModuleMsg.eDM_ChatRoom_setChatMsg, newMsg);
			if ((newMsg.fromUserID == dataCenter.playerID) && (newMsg.type > 0))
			{
				ModuleMessage(typeof(DataModule), (int)eGDataModuleMsg.eDM_ChatRoom_NoErrorMsg);
			}
		}, ListenerPriority.LOW);
	}
}
