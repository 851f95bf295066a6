/// <summary>
/// Base of objects kept in a timed cache (packets, reflection values): cacheTime is the Time.time
/// they were stored at. It is kept off the wire, since the packet writer walks up to this class.
/// </summary>
public class CacheBase
{
    [NetIOStatus(NetIOStatus.eIOStatus.Non)]
    private float mCacheTime;

    public float cacheTime
    {
        get { return mCacheTime; }
        set { mCacheTime = value; }
    }
}
