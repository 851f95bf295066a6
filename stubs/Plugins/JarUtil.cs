// Stand-in for the LINE Game SDK's JarUtil: turns C# collections into Java ones for AndroidJavaClass calls.
using System.Collections.Generic;
using UnityEngine;

public static class JarUtil
{
	/// <summary>A java.util.HashMap holding the dictionary's pairs.</summary>
	public static AndroidJavaObject dictionary2JavaMap( Dictionary<string, string> dictionary )
	{
		AndroidJavaObject map = new AndroidJavaObject( "java.util.HashMap" );
		foreach( KeyValuePair<string, string> pair in dictionary )
			map.Call<AndroidJavaObject>( "put", pair.Key, pair.Value );
		return map;
	}
}
