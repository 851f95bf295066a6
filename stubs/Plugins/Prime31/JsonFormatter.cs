// Stand-in for Prime31's JsonFormatter: re-indents a JSON text, through LitJson.
using System;
using LitJson;

namespace Prime31
{
	public static class JsonFormatter
	{
		/// <summary>The same JSON, indented; null when the text is not JSON.</summary>
		public static string prettyPrint( string input )
		{
			if( input == null )
				return null;
			try
			{
				JsonData data = JsonMapper.ToObject( input );
				if( data == null )
					return null;
				JsonWriter writer = new JsonWriter();
				writer.PrettyPrint = true;
				data.ToJson( writer );
				return writer.ToString();
			}
			catch( Exception )
			{
				return null;
			}
		}
	}
}
