// Stand-in for PlayerPrefsX (Unify wiki's ArrayPrefs): arrays and vectors kept in UnityEngine.PlayerPrefs
// as one text value per key.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
	// Numbers are written invariant and joined by '|'; bools as a run of '0'/'1'.
	private const char Separator = '|';

	public static bool SetIntArray( string key, int[] intArray )
	{
		return setValues( key, intArray, v => v.ToString( CultureInfo.InvariantCulture ) );
	}

	public static int[] GetIntArray( string key )
	{
		return getValues( key, s => int.Parse( s, CultureInfo.InvariantCulture ) );
	}

	public static int[] GetIntArray( string key, int defaultValue, int defaultSize )
	{
		return PlayerPrefs.HasKey( key ) ? GetIntArray( key ) : filled( defaultValue, defaultSize );
	}

	public static bool SetFloatArray( string key, float[] floatArray )
	{
		return setValues( key, floatArray, v => v.ToString( "R", CultureInfo.InvariantCulture ) );
	}

	public static float[] GetFloatArray( string key )
	{
		return getValues( key, s => float.Parse( s, CultureInfo.InvariantCulture ) );
	}

	public static float[] GetFloatArray( string key, float defaultValue, int defaultSize )
	{
		return PlayerPrefs.HasKey( key ) ? GetFloatArray( key ) : filled( defaultValue, defaultSize );
	}

	public static bool SetBoolArray( string key, bool[] boolArray )
	{
		StringBuilder text = new StringBuilder( boolArray.Length );
		foreach( bool value in boolArray )
			text.Append( value ? '1' : '0' );
		return setString( key, text.ToString() );
	}

	public static bool[] GetBoolArray( string key )
	{
		string text = PlayerPrefs.GetString( key, string.Empty );
		bool[] values = new bool[text.Length];
		for( int i = 0; i < text.Length; i++ )
			values[i] = text[i] == '1';
		return values;
	}

	public static bool[] GetBoolArray( string key, bool defaultValue, int defaultSize )
	{
		return PlayerPrefs.HasKey( key ) ? GetBoolArray( key ) : filled( defaultValue, defaultSize );
	}

	/// <summary>Any strings: the lengths are stored first ("3,0,5:"), then the strings one after another.</summary>
	public static bool SetStringArray( string key, string[] stringArray )
	{
		StringBuilder lengths = new StringBuilder();
		StringBuilder joined = new StringBuilder();
		for( int i = 0; i < stringArray.Length; i++ )
		{
			string value = stringArray[i] ?? string.Empty;
			if( i > 0 )
				lengths.Append( ',' );
			lengths.Append( value.Length.ToString( CultureInfo.InvariantCulture ) );
			joined.Append( value );
		}
		return setString( key, lengths.ToString() + ":" + joined.ToString() );
	}

	public static string[] GetStringArray( string key )
	{
		string text = PlayerPrefs.GetString( key, string.Empty );
		int colon = text.IndexOf( ':' );
		if( colon <= 0 )
			return new string[0];
		string[] lengths = text.Substring( 0, colon ).Split( ',' );
		string[] values = new string[lengths.Length];
		int start = colon + 1;
		for( int i = 0; i < lengths.Length; i++ )
		{
			int length = int.Parse( lengths[i], CultureInfo.InvariantCulture );
			values[i] = text.Substring( start, length );
			start += length;
		}
		return values;
	}

	public static string[] GetStringArray( string key, string defaultValue, int defaultSize )
	{
		return PlayerPrefs.HasKey( key ) ? GetStringArray( key ) : filled( defaultValue, defaultSize );
	}

	/// <summary>Strings that don't hold the separator, joined by it.</summary>
	public static bool SetStringArray( string key, char separator, string[] stringArray )
	{
		return setString( key, string.Join( separator.ToString(), stringArray ) );
	}

	public static string[] GetStringArray( string key, char separator )
	{
		string text = PlayerPrefs.GetString( key, string.Empty );
		return text.Length == 0 ? new string[0] : text.Split( separator );
	}

	public static string[] GetStringArray( string key, char separator, string defaultValue, int defaultSize )
	{
		return PlayerPrefs.HasKey( key ) ? GetStringArray( key, separator ) : filled( defaultValue, defaultSize );
	}

	public static bool SetVector3( string key, Vector3 vector )
	{
		return SetFloatArray( key, new float[] { vector.x, vector.y, vector.z } );
	}

	/// <summary>Vector3.zero when the key holds no vector.</summary>
	public static Vector3 GetVector3( string key )
	{
		float[] values = GetFloatArray( key );
		if( values.Length < 3 )
			return Vector3.zero;
		return new Vector3( values[0], values[1], values[2] );
	}

	private static bool setValues<T>( string key, T[] array, Func<T, string> format )
	{
		string[] parts = new string[array.Length];
		for( int i = 0; i < array.Length; i++ )
			parts[i] = format( array[i] );
		return setString( key, string.Join( Separator.ToString(), parts ) );
	}

	private static T[] getValues<T>( string key, Func<string, T> parse )
	{
		string text = PlayerPrefs.GetString( key, string.Empty );
		if( text.Length == 0 )
			return new T[0];
		string[] parts = text.Split( Separator );
		T[] values = new T[parts.Length];
		for( int i = 0; i < parts.Length; i++ )
			values[i] = parse( parts[i] );
		return values;
	}

	private static T[] filled<T>( T value, int size )
	{
		T[] values = new T[size];
		for( int i = 0; i < size; i++ )
			values[i] = value;
		return values;
	}

	private static bool setString( string key, string value )
	{
		try
		{
			PlayerPrefs.SetString( key, value );
		}
		catch( Exception )
		{
			return false;
		}
		return true;
	}
}
