/*
 * Attribute holding one boolean flag, always set by its constructor.
 */
using System;

public class NetEnableArrayLength : Attribute
{
	public bool enable = true;
	public NetEnableArrayLength( bool ienable)
	{
		enable = ienable;
	}
}
