/// <summary>
/// Called with a received packet whose handle check matched.
/// </summary>
public delegate void ReceiveEventHandler<T>(T packet);
