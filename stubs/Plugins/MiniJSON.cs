// Stand-in for MiniJSON (Prime31's copy): JSON text to Hashtable/ArrayList/double/string/bool and back, parsed and written by LitJson.
using System;
using System.Collections;
using LitJson;

public class MiniJSON
{
	/// <summary>
	/// Objects become Hashtable, arrays ArrayList, every number double, strings string, true/false bool,
	/// JSON null null. Text that is not JSON gives null.
	/// </summary>
	public static object jsonDecode( string json )
	{
		if( json == null )
			return null;
		try
		{
			return toMini( JsonMapper.ToObject( json ) );
		}
		catch( Exception )
		{
			return null;
		}
	}

	/// <summary>JSON text of a Hashtable/IDictionary, ArrayList/IList, string, number or bool; null when it can't be written.</summary>
	public static string jsonEncode( object json )
	{
		try
		{
			return JsonMapper.ToJson( json );
		}
		catch( Exception )
		{
			return null;
		}
	}

	private static object toMini( JsonData data )
	{
		if( data == null )
			return null;
		switch( data.GetJsonType() )
		{
			case JsonType.Object:
				Hashtable table = new Hashtable();
				foreach( string key in data.Keys )
					table[key] = toMini( data[key] );
				return table;
			case JsonType.Array:
				ArrayList list = new ArrayList();
				for( int i = 0; i < data.Count; i++ )
					list.Add( toMini( data[i] ) );
				return list;
			case JsonType.String:
				return (string)data;
			case JsonType.Boolean:
				return (bool)data;
			case JsonType.Int:
				return (double)(int)data;
			case JsonType.Long:
				return (double)(long)data;
			case JsonType.Double:
				return (double)data;
			default:
				return null;
		}
	}
}
