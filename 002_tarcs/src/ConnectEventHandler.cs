/// <summary>
/// Raised once a connect attempt ends: true when the socket is connected.
/// </summary>
public delegate void ConnectEventHandler(bool isConnected);
