/*
 * Attribute pairing a field name and a value with a comparison chosen by the constructor; Bigger
 * is another name for Greater.
 */
using System;

public class NetLogic : Attribute
{
	public enum Logic{ 
		Greater,
		Equal,
		Less,
		NotEqual,
		Bigger = Greater,
	}

	public Logic logic = Logic.Equal;

	public object Value;

	public string FieldName = string.Empty;

	public NetLogic(string iProperty, object iValue, Logic iLogic)
	{ 
		logic = iLogic;
		FieldName = iProperty;
		Value = iValue;

	}
}
