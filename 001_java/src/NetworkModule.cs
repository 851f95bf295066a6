/*
 * Wraps a TeldatiaNetManager of GamePacket so other modules can connect, send packets, register
 * reply handlers and read traffic counters. The constructor installs a header creator that writes
 * each outgoing packet's size and a selector that maps an incoming header to a packet class by
 * name. Each handler registered with a finite count restarts a 30-second timer, which Update
 * checks every frame while connected. If a counted handler is still waiting when the timer
 * expires, the connection is dropped. Setting nowTime to -1 turns checking off until the next
 * counted handler is added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NetworkModule : TeldatiaModule, INetworkModule
{
	public const string ModuleName = "NetworkModule";
	private const float timeDelay = 30f;
	/// <summary>
	/// Starts at 0, so once connected the timeout check runs even before any handler has been
	/// added.
	/// </summary>
	private float nowTime;
	//---------------------------------------------------------------------
	private TeldatiaNetManager<GamePacket> netManager;
	//---------------------------------------------------------------------
	// Delegate
	//---------------------------------------------------------------------
	public event MsgEventHandler OnLogHandler
	{
		// Subscriptions go straight to the net manager's event, so they are attached there rather
		// than to this module.
		add	{
			netManager.OnLogHendle += value;
		}
		remove {
			netManager.OnLogHendle -= value;
		}
	}
	public event MsgEventHandler OnErrorHandler
	{
		add	{
			netManager.OnErrorHendle += value;
		}
		remove {
			netManager.OnErrorHendle -= value;
		}
	}
	//---------------------------------------------------------------------
	// 建構子
	//---------------------------------------------------------------------
	public NetworkModule()
	{
		netManager = new TeldatiaNetManager<GamePacket>();
		netManager.SetHeaderCreater(new HeaderCreator());
		netManager.SetPacketSelector(new PacketSelector());
    }
	//---------------------------------------------------------------------
	// 布林值屬性
	//---------------------------------------------------------------------
	public bool IsConnecting
	{
        get { return netManager.isConnect; }
	}
	//---------------------------------------------------------------------
	// 連續事件
	//---------------------------------------------------------------------
	public void Update()
	{
		if(IsConnecting && nowTime != -1)
		{
			CheckTimeOut();
		}
	}
	//---------------------------------------------------------------------
	// 判斷連線是否Timeout
	//---------------------------------------------------------------------
    void CheckTimeOut()
    {
		// Time is measured from the most recent counted AddPacketHandler call; a handler added at
		// 100 s times out at 130 s if it is still in Count mode.
		if( Time.time - nowTime >= timeDelay )
		{
			List<PacketHendle<GamePacket>> list = new List<PacketHendle<GamePacket>>(netManager.GetAllHandle());
			if( list != null )
			{
				foreach(PacketHendle<GamePacket> h in list)
				{
					// Stationed handlers never cause a timeout, and only the first counted handler
					// found is logged before disconnecting.
					if(h != null && h.Mode == eHendleMode.Count)
					{
						TeldatiaDebug.LogError(string.Format("TimeOut With {0} and Type {1}",h.HendleCheck.ShowPacketType(),h.Mode));
						Disconnect();
						break;
					}
				}
				// After expiry the timer is switched off whether or not a disconnect happened.
				nowTime = -1f;
			}
			else
			{
				nowTime = -1f;
			}
		}
		else
		{	
			// Before expiry the timer is switched off early once no counted handler remains.
			// Stationed handlers added later do not restart it.
			bool isDone = true;
			List<PacketHendle<GamePacket>> list = new List<PacketHendle<GamePacket>>(netManager.GetAllHandle());
			try
			{
				if(list != null)
				{
					foreach(PacketHendle<GamePacket> h in list)
					{
						if(h != null)
						{
							if( h.Mode == eHendleMode.Count )
							{
								isDone = false;
								break;
							}
						}
						else
						{
							// A null entry ends the scan, so handlers after it are not checked and
							// isDone can stay true.
							break;
						}
					}
				}
	
				if(isDone)
				{
					nowTime = -1f;
				}
			}
			catch(Exception er)
			{
				TeldatiaDebug.LogError(er);
			}
		}
	}
	//---------------------------------------------------------------------
	// 連線
	//---------------------------------------------------------------------
    public void Connect(string ip, int port)
    {
		netManager.Connect(ip,port);
	}
	//---------------------------------------------------------------------
	// Disconnect
	//---------------------------------------------------------------------
	public void Disconnect()
	{
		netManager.Disconnect();
	}
	//---------------------------------------------------------------------
	// 送
	//---------------------------------------------------------------------
    public void SendPacket(GamePacket packet)
    {
		netManager.SendPacket(packet);	
	}

	//---------------------------------------------------------------------
	// 加入Packet Handler
	//---------------------------------------------------------------------
	public void AddPacketHandler(PacketType packetType, ReceiveEventHandler<GamePacket> callback, int count = 1)
	{
		PacketHendle<GamePacket> hendle = new PacketHendle<GamePacket>();
		// Count -1 gives a stationed handler with Remnant 99. Any other count, such as 1, gives a
		// Count-mode handler with that many remaining and restarts the timeout clock.
		hendle.Remnant = count == -1 ? 99 : count;
		hendle.Mode = count == -1 ? eHendleMode.Stationed : eHendleMode.Count;
		hendle.HendleCheck = new HandleCheck(packetType);
		hendle.Callback = callback;
		netManager.AddHendle(hendle);
		if (hendle.Mode == eHendleMode.Count)
		{
			nowTime = Time.time;
		}
	}
	//---------------------------------------------------------------------
	// 除去某種reponse (0722 新增）
	//---------------------------------------------------------------------
	public void RemoveHandle(PacketType packetType)
	{
		// Handlers are removed by the packet type's enum name.
		netManager.RemoveHendle(packetType.ToString());
	}
	//---------------------------------------------------------------------
	// Header Trigger
	//---------------------------------------------------------------------
	private class HandleCheck : IHendleCheck<GamePacket>
	{
		public PacketType packetType;
		public HandleCheck(PacketType packetType)
		{
			this.packetType = packetType;
		}
		//---------------------------------------------------------------------
		// Check
		//---------------------------------------------------------------------
		public bool Check(GamePacket iHeader)
		{
			return packetType == iHeader.packetType;
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// 顯示封包類型
		/// </summary>
		//---------------------------------------------------------------------
		public string ShowPacketType()
		{			
			return packetType.ToString();
		}
	}
	//---------------------------------------------------------------------
	// Packet Selector
	//---------------------------------------------------------------------
	private class PacketSelector : IPacketSelector<GamePacket>
	{
		public PacketSelector()
		{
		}
		//---------------------------------------------------------------------
		// 將接到的PacketHeader轉成這裡的GamePacket
		//---------------------------------------------------------------------
		public Type SelectPacket(GamePacket iPacketHeader)
		{
			// Looks up a type whose name equals the enum member's name, so each packet class must
			// share its PacketType name; Type.GetType returns null when none is found.
			return Type.GetType(iPacketHeader.packetType.ToString());
		}
	}
	//---------------------------------------------------------------------
	// Header Create
	//---------------------------------------------------------------------
	private class HeaderCreator : IHeaderCreater<GamePacket>
	{
		public HeaderCreator()
		{
			
		}
		//---------------------------------------------------------------------
		// 寫Header要送的資料
		//---------------------------------------------------------------------
		public GamePacket InitializeHeader(GamePacket iHeader)
		{
			// Stores the measured write size minus 2 in the header; for example, a packet
			// measuring 12 bytes gets size 10.
			int size = PacketUtility.GetPacketSize(iHeader,iHeader.GetType(),NetIOStatus.eIOStatus.Write,false);
			iHeader.size = (short)(size - 2);
			return iHeader;
		}
	}
	//---------------------------------------------------------------------
	// Connect Response 
	//---------------------------------------------------------------------
	public ConnectEventHandler OnConnectResponse { set { netManager.OnConnectResponse = value; } }
	/// <summary>
	/// These counters are read straight from the net manager each call.
	/// </summary>
	public int GetReceiveCount()
    {
		return netManager.receiveCount;
    }
	public int GetSendCount()
    {
		return netManager.sendCount;
    }
	public ulong GetAverageReceiveCount()
    {
		return netManager.averageReceiveCount;
    }
	public ulong GetAverageSendCount()
    { 
		return netManager.averageSendCount;
    }
	public ulong GetReceiveSizeCount()
    {
		return netManager.receiveSizeCount;
    }
	public ulong GetSendSizeCount()
    {
		return netManager.sendSizeCount;
    }
    
    #region auto disconnect
	/// <summary>
	/// Destroying the module also drops the connection.
	/// </summary>
	private void OnDestroy()
	{
		Disconnect();
	}
	#endregion
}
