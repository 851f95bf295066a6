/*
 * Seven friend-related request commands share one pattern: each Execute builds a request packet,
 * sends it through netManager, and registers a handler for the matching response type that
 * forwards the request and the response to FriendsResponseModule, tagged with the command's class
 * name and a Success state. Only FriendJoinInviteCodeCommand and InviteFBFriendsCommand read an
 * argument, each from iArgs[0]; the rest ignore iArgs. The first four classes send before adding
 * the handler, and the last three add it first. Exceptions raised while building, sending or
 * registering are caught and logged through Debug.LogError, so Execute never throws to its caller.
 */
using UnityEngine;
using System;

public class FriendLoginRewardCommand: LogicCommandBase 
{
	public FriendLoginRewardCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}
	
	public override void Execute(params object[] iArgs)
	{
		try
		{
			FriendLoginRewardPacket _Packet = new FriendLoginRewardPacket();
			
			netManager.SendPacket(_Packet);
			netManager.AddPacketHandler(PacketType.FriendLoginRewardResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) => 
			{
				// The message names its target by the module type's string and its sender by this
				// command's runtime class name, e.g. "FriendLoginRewardCommand", and carries the
				// state as an int together with the request and the received response.
				TeldatiaModuleManager.Instance.SendMessage(typeof(FriendsResponseModule).ToString(),this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
				
			}));
		}
		catch(Exception exception)
		{
			// Only failures inside Execute reach this catch; the handler lambda runs later, when
			// the response arrives, so an exception thrown there is outside this try.
			Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
		}
			
	}
}

public class FriendsRewordStatusCommand: LogicCommandBase 
{
	public FriendsRewordStatusCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}
	
	public override void Execute(params object[] iArgs)
	{
		try
		{
			FriendRewordStatePacket _Packet = new FriendRewordStatePacket();
			
			netManager.SendPacket(_Packet);
			netManager.AddPacketHandler(PacketType.FriendRewordStateResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) => 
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

public class FriendJoinInviteCodeCommand: LogicCommandBase 
{
	public FriendJoinInviteCodeCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}
	
	public override void Execute(params object[] iArgs)
	{
		try
		{
			FriendJoinInviteCodePacket _Packet = new FriendJoinInviteCodePacket();
			// A null iArgs[0] is accepted and sent as a null code. A non-string argument throws
			// InvalidCastException and an empty iArgs throws IndexOutOfRangeException; both are
			// only logged, and nothing is sent.
			_Packet.inviteCode = (string)iArgs[0];
			
			netManager.SendPacket(_Packet);
			netManager.AddPacketHandler(PacketType.FriendJoinInviteCodeResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) => 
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

public class FriendsShareSuccessCommand: LogicCommandBase 
{
	public FriendsShareSuccessCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}
	
	public override void Execute(params object[] iArgs)
	{
		try
		{
			FriendShareSuccessPacket _Packet = new FriendShareSuccessPacket();
			
			netManager.SendPacket(_Packet);
			netManager.AddPacketHandler(PacketType.FriendShareSuccessResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) => 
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

 
public class InviteFBFriendsCommand: LogicCommandBase 
{
	public InviteFBFriendsCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}
	
	public override void Execute(params object[] iArgs)
	{
		try
		{
			InviteFBFriendsPacket _Packet = new InviteFBFriendsPacket();
			
			// The argument must be a real long[], because an int[] does not convert to long[]: new
			// long[] { 10, 20 } works, while new int[] { 10, 20 } throws and is logged as an
			// error.
			_Packet.FacebookID = (long[])iArgs[0];
			// The handler is registered before SendPacket, and the lambda captures _Packet, so the
			// module receives the exact request whose FacebookID array was sent.
			netManager.AddPacketHandler(PacketType.InviteFBFriendsResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) => 
			{
				TeldatiaModuleManager.Instance.SendMessage(typeof(FriendsResponseModule).ToString(),this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
			}));
			
			netManager.SendPacket(_Packet);
		}
		catch(Exception exception)
		{
			Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
		}
			
	}
}

public class InviteFBFriendsCountCommand: LogicCommandBase 
{
	public InviteFBFriendsCountCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}
	
	public override void Execute(params object[] iArgs)
	{
		try
		{
			InviteFBFriendsCountPacket _Packet = new InviteFBFriendsCountPacket();
			
			// Takes no arguments, so the request is sent empty.
			netManager.AddPacketHandler(PacketType.InviteFBFriendsCountResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) => 
			{
				TeldatiaModuleManager.Instance.SendMessage(typeof(FriendsResponseModule).ToString(),this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
			}));
			
			netManager.SendPacket(_Packet);
		}
		catch(Exception exception)
		{
			Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
		}
			
	}
}

public class InviteFBFriendsDataCommand: LogicCommandBase 
{
	public InviteFBFriendsDataCommand(ILogicCommandRegisterModule iCommandRegisterModule):base(iCommandRegisterModule)
	{}
	
	public override void Execute(params object[] iArgs)
	{
		try
		{
			InviteFBFriendsDataPacket _Packet = new InviteFBFriendsDataPacket();
			
			// As in the count command, the handler goes in before the request is sent, and the
			// response is relayed unchanged with the empty request.
			netManager.AddPacketHandler(PacketType.InviteFBFriendsDataResPacket, new ReceiveEventHandler<GamePacket>((GamePacket iPacket) => 
			{
				TeldatiaModuleManager.Instance.SendMessage(typeof(FriendsResponseModule).ToString(),this.GetType().Name.ToString(), (int)CommandResponseState.Success, _Packet, iPacket);
			}));
			
			netManager.SendPacket(_Packet);
		}
		catch(Exception exception)
		{
			Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", this.GetType(), exception));
		}
			
	}
}
