using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using ImmortalPacket;
using Teldatia.ProjExpand.VirtualServer;
using ImmortalServer;
public class VirtualServerModule : TeldatiaModule , INetworkModule {

	private class VirtualPacketHendle {
		public ReceiveEventHandler<GamePacket> callback;
		public PacketType packetType;
		/// <summary>
		/// Once handlers are dropped when remnant reaches 0; Multiple handlers are never dropped.
		/// </summary>
		public eHendleMode HendleMode;
		/// <summary>
		/// Initializes a new instance of the <see cref="VirtualServerModule+VirtualPacketHendle"/> class.
		/// default count = 1, that field be used when mode input "Once" by function "AddPacketHandler"
		/// </summary>
		public int remnant = 1;
	}

	#region NetworkModule 介面定義實作
	private bool isConnect = false;
	private ConnectEventHandler m_OnConnectResponse;
	private MsgEventHandler m_OnErrorHendle, m_OnLogHendle;
	private List<VirtualPacketHendle> m_HendleList  = new List<VirtualPacketHendle>();
	public VirtualServer m_VirtualServer = new VirtualServer();
	

	event MsgEventHandler INetworkModule.OnLogHandler {
		add { m_OnLogHendle += value; }
		remove { m_OnLogHendle -= value; }
	}

	event MsgEventHandler INetworkModule.OnErrorHandler {
		add { m_OnErrorHendle += value; }
		remove { m_OnErrorHendle -= value; }
	}
	
	/// <summary>
	/// The explicit interface int counters always report 0, as do the public ulong versions below.
	/// </summary>
	int INetworkModule.GetReceiveCount() {
		return 0;
	}

	int INetworkModule.GetSendCount() {
		return 0;
	}
	#endregion
	#region NetworkModule 介面定義實作
	public bool IsConnecting {
		get {
			return isConnect;
		}
	}
	void Start(){
		StartCoroutine("RunVirtualServer");
		m_VirtualServer.Init();

	}
	void Update(){
		// The server clock advances by the frame delta, and the server is also ticked every frame
		// on top of the coroutine ticks.
		m_VirtualServer.time += Time.deltaTime;
		m_VirtualServer.Update();
	}
	IEnumerator RunVirtualServer(){
		while(true){
			m_VirtualServer.Update();
			HendleCheck();
			// A random 20 to 200 ms between polls mimics network latency.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f,0.2f));
		}
	}

	/// <summary>
	/// Check the specified response queue to where hendle.
	/// </summary>
	private void HendleCheck(){
		Queue res_queue = m_VirtualServer.virtualPacketQueue;
		while(res_queue.Count != 0){
			GamePacket packet = res_queue.Dequeue () as GamePacket;
			List<VirtualPacketHendle> remove_collect = new List<VirtualPacketHendle>();
			// Works on a copy so a callback that registers a new handler does not break the
			// enumeration.
			List<VirtualPacketHendle> collect = new List<VirtualPacketHendle>(m_HendleList);
			bool exitst = false;
			foreach(VirtualPacketHendle hendle in collect){
				bool check = packet.packetType == hendle.packetType;
				if(check){
					hendle.callback(packet);
					// Every matching handler receives the packet, not just the first one.
					hendle.remnant --;
					exitst = true; // Find!!
				}
				// Once delete!
				if(hendle.HendleMode != eHendleMode.Multiple && hendle.remnant <= 0){
					remove_collect.Add(hendle);
				}
			}
			DestroyCollect(remove_collect);
			// An unclaimed packet is only logged and then discarded.
			if(!exitst){				
				if(m_OnLogHendle != null){
					m_OnLogHendle((int)eMsgCode.ErrorHendle,packet.packetType);
				}
				Debug.LogWarning("Packet not receive");
			}
		
		}
	}
	void DestroyCollect(List<VirtualPacketHendle> iCollect){
		foreach(VirtualPacketHendle hendle in iCollect){
			m_HendleList.Remove(hendle);
		}
	}
	void OnDestroy(){
		StopCoroutine("RunVirtualServer");
	}
	/// <summary>
	/// Sets the on connect response.
	/// </summary>
	/// <value>The on connect response.</value>
	public ConnectEventHandler OnConnectResponse { set { m_OnConnectResponse = value; } }

	public void Connect(string iIP, int iPort) {
		isConnect = true;
		if(m_OnConnectResponse != null){
			// Reports success without any real connection; the address appears only in the log.
			m_OnConnectResponse(true);
			Debug.Log("OK!! Connect Virtual Server" + iIP + ":" + iPort + " Finish");
		}
	}

	/// <summary>
	/// Disconnect
	/// </summary>
	public void Disconnect() {
		//Nothing
	}
	/// <summary>
	/// Sends the packet.
	/// </summary>
	/// <param name="iPacket">I packet.</param>
	/// <param name="checkResponse">If set to <c>true</c> check response.</param>
	public void SendPacket(GamePacket iPacket,bool checkResponse = false){
		m_VirtualServer.SendPacket(iPacket,checkResponse);
	}
	/// <summary>
	/// Adds the packet handler.
	/// </summary>
	/// <param name="packetType">Packet type.</param>
	/// <param name="callback">Callback.</param>
	/// <param name="count">Handle count, -1 for multiple.</param>
	public void AddPacketHandler(PacketType packetType, ReceiveEventHandler<GamePacket> callback,int count = 1) {
		VirtualPacketHendle hendle = new VirtualPacketHendle();
		hendle.callback = callback;
		hendle.packetType = packetType;
		// A count of -1 means unlimited; any other value is treated as a Once handler with that
		// many uses, and a count of 0 is removed after the first pass without ever firing.
		hendle.HendleMode = count == -1 ? eHendleMode.Multiple : eHendleMode.Once;
		hendle.remnant = count;
		m_HendleList.Add(hendle);
	}

	#endregion
	#region TeldatiaModule 介面定義實作
	/// <summary>
	/// Gets the name of the module.
	/// </summary>
	/// <returns>The module name.</returns>
	public override string GetModuleName() {
		return "NetworkModule";
	}
	#endregion
	#region INetworkModule 介面定義實作
	public ulong GetReceiveCount() {
		return 0;
	}

	public ulong GetSendCount() {
		return 0;
	}

	public ulong GetAverageReceiveCount() {
		return 0;
	}

	public ulong GetAverageSendCount() {
		return 0;
	}

	public GamePacket GetWatingPacket(int iResponseID) {
		return null;
	}

	public void SendPacket(GamePacket packet) {
		m_VirtualServer.SendPacket(packet,false);
	}

	public ulong GetReceiveSizeCount() {
		return 0;
	}

	public ulong GetSendSizeCount() {
		return 0;
	}
	#endregion


}
