/*
 * Runs one TCP connection that writes packets from the caller's thread and reads them on a
 * background thread, handing each to registered handlers. Connect checks and stores the address,
 * then a connect thread makes the attempt, opens a writer and reader on the stream, and starts the
 * read loop. The read loop reads a header of type T, asks the packet selector for the body type,
 * reads the body, copies the header values onto it and dispatches it. SendPacket lets the header
 * creator fill the header before writing. The packet selector must be set before connecting,
 * because the read loop calls it for every packet.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Text;

/// <summary>
/// TCP client for packets serialized by field reflection; T is the header type. Connecting and
/// reading run on their own threads, and events are wrapped in coroutines handed to
/// TeldatiaThread.Start.
/// </summary>
public class TeldatiaNetManager<T> where T : new ()
{
    #region ENUM
    /// <summary>
    /// Codes given to OnErrorHendle as ints, numbered upward from IP_FORMAT_ERROR so they do not
    /// overlap eMsgCode.
    /// </summary>
    public enum eErrorCode : int
    {
        /// <summary>
        /// IP格式錯誤 ex:"abc.a.b.bc"
        /// </summary>
        IP_FORMAT_ERROR = 0x190,
        /// <summary>
        /// PORT錯誤 
        /// </summary>
        PORT_ERROR,
        /// <summary>
        ///  嘗試連線時 , 再次進行連線要求時使用
        /// </summary>
        CONNECTING,
        /// <summary>
        /// 於嘗試連線中重複要求連線 or 已連上時重複要求連線
        /// </summary>
        CONNECTION_REPEAT,
        /// <summary>
        /// 重複斷線
        /// </summary>
        DISCONNECT_ERROR,
        /// <summary>
        /// 連線重新嘗試中
        /// </summary>
        CONNECTION_RETRY,
        /// <summary>
        /// 連線重新嘗試到達上限
        /// </summary>
        CONNECT_FAILED,
        /// <summary>
        /// 未設定SOCKET選擇器
        /// </summary>
        PACKETSELECT_NOT_FOUND,
        /// <summary>
        /// SOCKET寫入失敗
        /// </summary>
        STREAM_WRITE_ERROR,
        /// <summary>
        /// SOCKET讀取失敗
        /// </summary>
        STREAM_READ_ERROR,
        /// <summary>
        /// 線程建立失敗
        /// </summary>
        THREAD_CREATE_FEILED,
    }

    /// <summary>
    /// Codes given to OnLogHendle as ints, counting up from CONNECTING.
    /// </summary>
    public enum eMsgCode : int
    {
        CONNECTING = 100,
        CONNECT_RESPONSE,
        DISCONNECT,
        /// <summary>
        /// 連線完成
        /// </summary>
        CONNECT_FINISH ,
        /// <summary>
        /// 封包尚未定義但封包送進來
        /// </summary>
        PACKET_NOT_DEFINE,
        /// <summary>
        /// 封包無法被定義
        /// </summary>
        PACKET_DISCARD,
    }
    #endregion
    #region EventHandler
    /// <summary>
    /// Called with true or false once per connect attempt, after the connect thread has finished
    /// trying and, on success, started the read loop.
    /// </summary>
    public ConnectEventHandler OnConnectResponse = null;
    /// <summary>
    /// Both handlers receive an int code and an object that is a message string, an exception or,
    /// for PACKET_DISCARD, a Type.
    /// </summary>
    public MsgEventHandler OnErrorHendle = null;
    public MsgEventHandler OnLogHendle = null;
    #endregion
    #region Value
    /// <summary>
    /// RETRY_CONNECT counts attempts, so with 1 the connect thread tries once;
    /// RETRY_CONNECT_INTERVAL is the sleep in milliseconds after a failure.
    /// </summary>
    const int RETRY_CONNECT = 1;
    const int RETRY_CONNECT_INTERVAL = 2000;
    string m_connectIP = string.Empty;
    int m_port = -1;
    /// <summary>
    /// Client, stream, writer and reader are created together by Connect2Server and closed together
    /// by CloseSocket; the writer encodes strings as UTF-8.
    /// </summary>
    TcpClient m_TcpClient;
    NetworkStream m_NetworkStream;
    BinaryWriter m_Writer;
    BinaryReader m_Reader;
    #endregion

    #region Finished
    List<PacketHendle<T>> m_HendleList;

    IPacketSelector<T> m_PacketSelector;
    IHeaderCreater<T> m_HeaderCreater;
    /// <summary>
    /// When set, this one check replaces every handler's own HendleCheck during dispatch.
    /// </summary>
    IHendleCheck<T> m_ReceiveCheck;
    #endregion
    #region Construct
    public TeldatiaNetManager() { 
        m_ReceiveCheck = null;
        m_HendleList = new List<PacketHendle<T>>(); 
    }
    #endregion
	#region 狀態監控變數

	/// <summary>
	/// Stamped when the read thread starts; both averages divide by the time since then.
	/// </summary>
	DateTime mStartTime;

    /// <summary>
    /// Packet counts and byte totals are never reset, so they keep adding up across reconnects.
    /// </summary>
    int mReceiveCount;
    int mSendCount;
    UInt64 mReceiveSizeCount;
    UInt64 mSendSizeCount;
    public int receiveCount
    {
        get
        {
            return mReceiveCount;
        }
    }
    public int sendCount
    {
        get
        {
            return mSendCount;
        }
    }

    public UInt64 receiveSizeCount
    {
        get
        {
            return mReceiveSizeCount;
        }
    }

    public UInt64 sendSizeCount
    {
        get
        {
            return mSendSizeCount;
        }
    }

    public UInt64 averageReceiveCount
    {
        get
        {
            // Bytes per whole elapsed second since the read thread started, the first second counted
            // as one; e.g. 5000 bytes after 2.7 s gives 5000 / 2 = 2500.
            return receiveSizeCount / (UInt64)Math.Max(1, (DateTime.Now - mStartTime).TotalSeconds);
        }
    }

    /// <summary>
    /// Before the first successful connect mStartTime is DateTime's default, so the elapsed time is
    /// huge and this average is 0.
    /// </summary>
    public UInt64 averageSendCount
    {
        get
        {
            return sendSizeCount / (UInt64)Math.Max(1, (DateTime.Now - mStartTime).TotalSeconds);
        }
    }
    
		
    #endregion

    #region 連線相關
    public void Connect(string iIP, int iPort)
    {
        // The checks run in this order: empty IP, negative port, then an existing client. A
        // client not yet closed while not connected is reported as CONNECTING.
        if (!isConnect)
        {
            if (iIP.Length == 0)
            {
                ErrorLog(eErrorCode.IP_FORMAT_ERROR, "IP format error");
                return;
            }
            else if (iPort < 0)
            {
                ErrorLog(eErrorCode.PORT_ERROR, "port error");
                return;
            }
            else if (m_TcpClient != null && m_TcpClient.Client != null) // a closed client has no Client
            {
                ErrorLog(eErrorCode.CONNECTING, "connecting");
                return;
            }
            // Stored before the thread starts, because Connect2Server reads the address from these
            // fields.
            m_connectIP = iIP;
            m_port = iPort;
            m_TcpClient = new TcpClient();
            try
            {
                new Thread(Connect2Server).Start();
            }
            catch (Exception e) { ErrorLog(eErrorCode.THREAD_CREATE_FEILED, e); }
        }
        else
        { ErrorLog(eErrorCode.CONNECTION_REPEAT, "connecting "); }
    }

    public void Disconnect()
    {
        if (isConnect)
        {
            CloseSocket();
            Log(eMsgCode.DISCONNECT, "Disconnect finish");
        }
        else
            ErrorLog(eErrorCode.DISCONNECT_ERROR, "Disconnect failed");
    }

    void Connect2Server()
    {
        int count = 0;
        // A successful TcpClient.Connect makes isConnect true and ends the loop; with
        // RETRY_CONNECT at 1 the first failure also ends it, after the sleep.
        while (count < RETRY_CONNECT && !isConnect)
        {
            try
            {
                m_TcpClient.Connect(m_connectIP, m_port);
                m_NetworkStream = m_TcpClient.GetStream();
                m_Writer = new BinaryWriter(m_NetworkStream, new UTF8Encoding());
                m_Reader = new BinaryReader(m_NetworkStream);
            }
            catch (Exception e)
            {
                count++;
                ErrorLog(eErrorCode.CONNECTION_RETRY, e.ToString());
                Thread.Sleep(RETRY_CONNECT_INTERVAL);
            }
        }
        if (isConnect)
        {
            Log(eMsgCode.CONNECT_FINISH , "connect finish");
            try
            {
                new Thread(Polling4Read).Start();
                mStartTime = DateTime.Now;
            }
            catch (Exception e)
            {
                ErrorLog(eErrorCode.THREAD_CREATE_FEILED, e);
            }
        }
        else
        {
			// Clearing the failed client makes isConnect false and lets the next Connect pass its
			// existing-client check instead of reporting CONNECTING.
			m_TcpClient = null;
            ErrorLog(eErrorCode.CONNECT_FAILED, "connect failed");
        }

        // Sent on success and failure alike, so a caller waiting on OnConnectResponse hears back
        // either way.
        TeldatiaThread.Start(SendConnectResponce(isConnect));
    }

    IEnumerator SendConnectResponce(bool iConnect)
    {
        if (OnConnectResponse != null)
            OnConnectResponse(iConnect);
        yield return null;
    }

    #endregion

    #region Read
    /// <summary>
    /// Reads packets one after another while its client is connected; any exception is logged as
    /// STREAM_READ_ERROR and that client's socket is closed.
    /// </summary>
    void Polling4Read()
    { 
        var tClient = m_TcpClient; // after a Disconnect and a new Connect, this thread leaves the new client alone
        while (isConnect && tClient == m_TcpClient)
        {
            try
            {
                // For a class T, default(T) is null, so a new header object is made for each
                // packet; for a struct T its zero value is used.
                var tHeader = default(T) == null ? new T() : default(T);
                ReadPacketHeader(tHeader);

                if (m_PacketSelector == null)
                    ErrorLog(eErrorCode.PACKETSELECT_NOT_FOUND, "packet selector not found");

                var tPacketType = m_PacketSelector.SelectPacket(tHeader);
                var tPacket = CreatePacket(tPacketType);

                // A null type from the selector means no packet class exists; the packet is logged
                // as PACKET_NOT_DEFINE, its body skipped, and the loop moves on.
                if (tPacket == null)
                {
                    Log(eMsgCode.PACKET_NOT_DEFINE, "PacketType is " + (tPacketType));
                    // The body is the header's size less the size the header creator gives a bare header.
                    var tSizeField = typeof(T).GetField("size");
                    // For example, a size field of 26 with a bare header sized 6 skips 20 bytes;
                    // this needs a header creator and a public field named size on T.
                    m_Reader.ReadBytes(Convert.ToInt32(tSizeField.GetValue(tHeader)) - Convert.ToInt32(tSizeField.GetValue(m_HeaderCreater.InitializeHeader(new T()))));
                    continue;
                }

                ReadPacketBody(tPacket);
                // Runs after the body read so the header values already read end up on the packet;
                // the cast to T below needs every selected packet type to be a T.
                CopyHeaderData(tHeader, tPacket);
                // Counts the packet's computed Read-direction size from PacketUtility, not the
                // bytes actually taken from the stream.
                mReceiveSizeCount += (UInt64)PacketUtility.GetPacketSize(tPacket, tPacket.GetType(), NetIOStatus.eIOStatus.Read, false);
                mReceiveCount++;
                TeldatiaDebug.LogPacket(tPacket);
                SendPacketToReceive((T)tPacket);
            }
            catch (Exception e)
            {
                ErrorLog(eErrorCode.STREAM_READ_ERROR, e.ToString());
                if (tClient == m_TcpClient)
                    CloseSocket();
            }
        }
    }

    void ReadPacketHeader(T iHeader)
    {
		PacketUtility.ReadDataToFields(m_Reader, typeof(T), typeof(T), iHeader ,true);
    }

    void ReadPacketBody(object iPacket)
    { 
        PacketUtility.ReadDataToFields(m_Reader, typeof(T), iPacket.GetType(), iPacket ,false );
    }

    void CopyHeaderData(object iSource , object iTarget)
    { 
        PacketUtility.CopyObjectFields(iSource , iTarget );
    }

    /// <summary>
    /// Offers the packet to every handler in list order; each match starts its callback as a
    /// coroutine and uses up one Remnant. Non-Loop handlers at zero or below are gathered and
    /// removed after the walk, because removing inside the foreach would break the enumeration. For
    /// example, a Count handler with Remnant 2 fires on two matching packets and is removed after
    /// the second.
    /// </summary>
    void SendPacketToReceive(T iPacket)
    {
        List<PacketHendle<T>> tCollect = new List<PacketHendle<T>>();
        bool hasInvokeOnce = false;

        lock (m_HendleList) foreach (var mPacketHendle in m_HendleList) // AddHendle runs on the main thread meanwhile
        {
            bool tHendleCheck = false;
            // A receive check gives one answer per packet, so with it set every handler fires or
            // none does.
            if (m_ReceiveCheck != null)
            {
                tHendleCheck = m_ReceiveCheck.Check(iPacket);
            }
            else
            {
                tHendleCheck = mPacketHendle.HendleCheck.Check(iPacket);
            }
            if (tHendleCheck)
            {
                TeldatiaThread.Start(InvokeCallback(mPacketHendle, iPacket));
                mPacketHendle.Remnant--;
                hasInvokeOnce = true;
            }
            // A Loop handler never reaches this removal; RemoveHendle switches it to Count with
            // Remnant -1 so it is collected at the next dispatch.
            if (mPacketHendle.Mode != eHendleMode.Loop && mPacketHendle.Remnant <= 0)
            {
                tCollect.Add(mPacketHendle);
            }
        }

        lock (m_HendleList) DestroyCollect(tCollect);

        if (!hasInvokeOnce)
            Log(eMsgCode.PACKET_DISCARD, iPacket.GetType());
    }

    IEnumerator InvokeCallback(PacketHendle<T> iPacketHendle, T iPacket)
    {
        iPacketHendle.Callback(iPacket);
        yield return null;
    }
    void DestroyCollect(List<PacketHendle<T>> iCollect)
    {
        foreach (var mPacketHendle in iCollect)
        {
            m_HendleList.Remove(mPacketHendle);
        }
    }

    /// <summary>
    /// Activator.CreateInstance needs a public parameterless constructor on the selected type.
    /// </summary>
    object CreatePacket(Type iType)
    {
        if (iType == null)
            return null;
        else
            return Activator.CreateInstance(iType);
    }

    #endregion

    #region Initailize Connect

    /// <summary>
    /// 關閉socket連線
    /// </summary>
    void CloseSocket()
    {
        // Returns early when already closed, so Disconnect and the read loop's catch can both call
        // it; closing the writer and reader also closes the network stream.
        if (!isConnect)
            return;
        m_Writer.Close();
        m_Reader.Close();
        m_TcpClient.Close();
    }


	#endregion

	#region HendlePacket

	public void AddHendle(PacketHendle<T> iPacketHendle)
    {
        lock (m_HendleList) m_HendleList.Add(iPacketHendle); // the read thread walks the list
    }

    /// <summary>
    /// Only marks the handler; it stays in the list until the next dispatch collects it, which
    /// keeps the list unchanged outside the lock. Always returns true.
    /// </summary>
    public bool RemoveHendle(PacketHendle<T> iPacketHendle)
    {
        iPacketHendle.Mode = eHendleMode.Count;
        iPacketHendle.Remnant = -1;

        return true;
    }

    /// <summary>
    /// Marks only the first handler whose check names this packet type; any later matches stay
    /// registered.
    /// </summary>
    public void RemoveHendle( string _packetType )
    {
        for (int i = 0; i < m_HendleList.Count; ++i)
        {
            if (m_HendleList[i].HendleCheck.ShowPacketType() == _packetType)
            {
                m_HendleList[i].Mode = eHendleMode.Count;
                m_HendleList[i].Remnant = -1;

                break;
            }
        }
    }

    /// <summary>
    /// Returns the live list itself, so changes by the caller affect dispatch directly.
    /// </summary>
    public List<PacketHendle<T>> GetAllHandle()
    {
        return m_HendleList;
    }
    #endregion
    #region Send Packet
    /// <summary>
    /// Runs on the caller's thread. The header creator goes first so the written header carries the
    /// values it sets; a write failure is logged as STREAM_WRITE_ERROR and leaves the socket open.
    /// </summary>
    public void SendPacket(T iPacket)
    {
        if (m_HeaderCreater != null)
            m_HeaderCreater.InitializeHeader(iPacket);
        try
        {
            PacketUtility.ReadDataToStream(m_Writer, typeof(object), iPacket.GetType(), iPacket ,false);
            mSendSizeCount += (UInt64)PacketUtility.GetPacketSize(iPacket, iPacket.GetType(),NetIOStatus.eIOStatus.Write, false);
            mSendCount++;
            TeldatiaDebug.LogPacket(iPacket);
        }
        catch (Exception e) { ErrorLog(eErrorCode.STREAM_WRITE_ERROR, e.ToString()); }
    }
    #endregion

    #region Logs
    class LogObject
    {
        public MsgEventHandler deleagate;
        public int code;
        public object logObject;
        public LogObject(MsgEventHandler iDeleagate, int iCode, object iObject)
        {
            deleagate = iDeleagate;
            code = iCode;
            logObject = iObject;
        }
    }

	void Log(eMsgCode iCode, object iObject)
	{
		// The handler call is wrapped in a coroutine and passed to TeldatiaThread.Start rather than
		// invoked inline.
		TeldatiaThread.Start(SendLog(OnLogHendle, (int)iCode, iObject));
	}

	/// <summary>
	/// The handler is read at call time, so one assigned afterwards does not get this message.
	/// </summary>
	void ErrorLog(eErrorCode iCode, object iObject)
	{
		TeldatiaThread.Start(SendLog(OnErrorHendle, (int)iCode, iObject));
	}

    IEnumerator SendLog(MsgEventHandler iMsgEventHandler, int iCode, object iObject)
    {
        if (iMsgEventHandler != null)
            iMsgEventHandler(iCode, iObject);
        yield return null;
    }

    #endregion

    #region Configuration
    /// <summary>
    /// The selector maps a read header to the Type of its packet, or to null for a packet with no
    /// class.
    /// </summary>
    public void SetPacketSelector(IPacketSelector<T> iSelector)
    {
        m_PacketSelector = iSelector;
    }

    public void SetHeaderCreater(IHeaderCreater<T> iCreater)
    {
        m_HeaderCreater = iCreater;
    }

    public void SetReceiveCheck(IHendleCheck<T> iReceiveCheck)
    {
        m_ReceiveCheck = iReceiveCheck;
    }
    #endregion

    /// <summary>
    /// Connect, Disconnect, CloseSocket and both thread loops all gate on this; Socket.Connected
    /// reflects the last I/O operation, so a vanished peer shows up only after a failed read or
    /// write.
    /// </summary>
    public bool isConnect
    {
        get
        {
            if (m_TcpClient == null)
                return false;
            return m_TcpClient.Client != null && m_TcpClient.Client.Connected; // .NET drops Client on Close
        }
    }
}
