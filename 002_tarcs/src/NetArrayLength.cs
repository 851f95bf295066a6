/*
 * Attribute choosing an array's length-prefix type: byte, short or int, or that of another named
 * field.
 */
using System;

public class NetArrayLength : Attribute
{
	public enum SizeType{
		Byte = 0,
		Short = 1,
		Int = 2,
	}

	public string PropertyName ;
	public SizeType LengthType = SizeType.Short ;

	public NetArrayLength( SizeType iLengthType)
	{
		this.LengthType = iLengthType;
	}

	public NetArrayLength(string iPropertyName)
	{
		PropertyName = iPropertyName;
	}
}
