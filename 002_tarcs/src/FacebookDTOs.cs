using System.Collections.Generic;
using Prime31;


#if UNITY_IPHONE || UNITY_ANDROID

public class FacebookBaseDTO
{
	public override string ToString()
	{
		return JsonFormatter.prettyPrint( Json.encode( this ) ) ?? string.Empty;
	}
}


public class FacebookFriendsResult : FacebookBaseDTO
{
	public List<FacebookFriend> data = new List<FacebookFriend>();
	public FacebookResultsPaging paging;
}

#endif
