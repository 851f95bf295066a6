/// <summary>
/// Log and error events of the network layer: a numeric code and the object it concerns.
/// </summary>
public delegate void MsgEventHandler(int code, object obj);
