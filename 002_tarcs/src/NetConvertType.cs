/*
 * Attribute naming one of three conversion kinds, set by which constructor is used: Designation
 * takes a field name, value and type; FieldValue takes only a field name; CastType takes only a
 * target type.
 */
using System;

public class NetConvertType : Attribute
{
	public enum ConvertType{ 
		FieldValue = 0, 
		Designation  = 1,
		CastType = 2,
		// The type is named by another field's value (the name-only constructor).
		ConverFromOtherField = FieldValue,
	}

	/// <summary>
	/// Readonly, so the kind is fixed by the constructor.
	/// </summary>
	public readonly ConvertType convertType;
	public object Value;
	public Type TargetType =null;
	public string FieldName  = string.Empty;

	public NetConvertType ( string iPropertyName , object iValue , Type iType  )
	{ 
		convertType = ConvertType.Designation;  
		this.FieldName = iPropertyName;
		this.Value = iValue;
		this.TargetType = iType; 
	}

	public NetConvertType ( string iPropertyName  )
	{ 
		convertType = ConvertType.FieldValue;  
		this.FieldName = iPropertyName;
	}

	public NetConvertType ( Type iType  ) {  convertType = ConvertType.CastType; this.TargetType = iType; }
}
