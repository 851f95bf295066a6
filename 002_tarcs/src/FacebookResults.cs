using System;

#if UNITY_IPHONE || UNITY_ANDROID

/// <summary>
/// Paging block of a list result: next and previous are kept as the strings returned.
/// </summary>
public class FacebookResultsPaging : FacebookBaseDTO
{
	public string next;
	public string previous;
}


public class FacebookFriend : FacebookBaseDTO
{
	public string name;
	public string id;
}


/// <summary>
/// Profile of the signed-in user. Hometown and location are nested objects, each with its own id
/// and name.
/// </summary>
public class FacebookMeResult : FacebookBaseDTO
{
	public string id;
	public string name;
	public string first_name;
	public string last_name;
	public string link;
	public string username;
	public FacebookMeResult.FacebookMeHometown hometown;
	public FacebookMeResult.FacebookMeLocation location;
	public string gender;
	public string email;
	public int timezone;
	public string locale;
	public bool verified;
	public DateTime updated_time;


	public class FacebookMeHometown : FacebookBaseDTO
	{
		public string id;
		public string name;
	}


	public class FacebookMeLocation : FacebookBaseDTO
	{
		public string id;
		public string name;
	}
}

#endif
