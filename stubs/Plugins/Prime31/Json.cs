// Stand-in for Prime31's Json helper: the JSON work is handed on to LitJson.
using System;
using LitJson;

namespace Prime31
{
	public static class Json
	{
		/// <summary>Serializes the object's public fields and properties; null when it can't be serialized.</summary>
		public static string encode( object obj )
		{
			try
			{
				return JsonMapper.ToJson( obj );
			}
			catch( Exception )
			{
				return null;
			}
		}
	}
}
