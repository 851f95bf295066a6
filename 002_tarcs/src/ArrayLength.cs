using System;
using System.Reflection;

/// <summary>
/// Array length.
/// </summary>
public class ArrayLength : FieldTask
{
	private Type m_Type;
	private
		FieldInfo m_LengthField;

	public ArrayLength(object iObject , FieldInfo iField) : base( iObject ,iField) { 
		m_Type = null;
		m_LengthField = null;
	}

	public Type GetArrayLengthType()
	{
		return m_Type;
	}

	public FieldInfo GetLengthField()
	{
		return m_LengthField;
	}
		
	public override void ToDo ()
	{
		

		var tAttribute = m_ArrayField.GetCustomAttributes(typeof(NetArrayLength), false) as NetArrayLength [];

		if (tAttribute != null && tAttribute.Length > 0)
		{
			if( tAttribute[0].PropertyName != null)
			{
				// A named field wins over LengthType: the prefix type is that public field's own
				// type, and it stays null if the object has no such field.
				m_LengthField = m_ClassObject.GetType().GetField(tAttribute[0].PropertyName);
				if (m_LengthField != null )
					m_Type = m_LengthField.FieldType;
			}
			else if( tAttribute[0].LengthType == NetArrayLength.SizeType.Byte )
			{
				m_Type = typeof(byte);
			}
			else if( tAttribute[0].LengthType == NetArrayLength.SizeType.Short )
			{
				m_Type = typeof(short);
			}
			else if(tAttribute[0].LengthType == NetArrayLength.SizeType.Int )
			{
				m_Type = typeof(int);
			}
		}
		else //預設為SIZE版本
		{
			m_Type = typeof(short);
		}
	}
}
