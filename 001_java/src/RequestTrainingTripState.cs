//获取远征队远征状态

public class RequestTrainingTripStatePacket : GamePacket
{		
	
}

/// <summary>
/// Reply to the empty state request above; it carries a single long time value.
/// </summary>
public class RequestTrainingTripStateResPacket : GamePacket
{	
	//下次开启远征队的时间 -1 表示不开启	
	public long nextOpenTime;
}
