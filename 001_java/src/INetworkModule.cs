using System;

public interface INetworkModule
{
    /// <summary>
    /// Raised for log output from the network layer.
    /// </summary>
    event MsgEventHandler OnLogHandler;
    /// <summary>
    /// Raised on a network error; subscribe before calling Connect so early failures are caught.
    /// </summary>
    event MsgEventHandler OnErrorHandler;

    /// <summary>
    /// 连接游戏服务器
    /// </summary>
    /// <param name="iIP"></param>
    /// <param name="_port"></param>
    void Connect(string iIP, Int32 iPort);

    /// <summary>
    /// 发送网络封包
    /// </summary>
    /// <param name="packet"></param>
    void SendPacket(GamePacket packet);

    /// <summary>
    /// 增加特殊事件的处理
    /// </summary>
    /// <param name="packetType"></param>
    /// <param name="callback"></param>
    /// <param name="count"></param>
    void AddPacketHandler(PacketType packetType, ReceiveEventHandler<GamePacket> callback, Int32 count = 1);

    /// <summary>
    /// 添加特殊处理服务器响应
    /// </summary>
    ConnectEventHandler OnConnectResponse { set;  }

    /// <summary>
    /// 收到网络消息封包数量
    /// </summary>
    /// <returns></returns>
    int GetReceiveCount();

    /// <summary>
    /// 发送网络消息封包数量
    /// </summary>
    /// <returns></returns>
    int GetSendCount();

    /// <summary>
    /// 收到网络消息封包文件大小字节数
    /// </summary>
    /// <returns></returns>
    UInt64 GetReceiveSizeCount();

    /// <summary>
    /// 发送网络消息封包文件大小字节数
    /// </summary>
    /// <returns></returns>
    UInt64 GetSendSizeCount();

    /// <summary>
    /// 接受平均队列大小
    /// </summary>
    /// <returns></returns>
    UInt64 GetAverageReceiveCount();

    /// <summary>
    /// 发送平均队列大小
    /// </summary>
    /// <returns></returns>
    UInt64 GetAverageSendCount();

    /// <summary>
    /// Socket是否连接中
    /// </summary>
    /// <returns></returns>
    bool IsConnecting { get; }

    /// <summary>
    /// 与服务器掉线
    /// </summary>
    void Disconnect();
}
