/*
 * Chooses the type ReflectionClass passes as the cast type for a field's array elements, nested
 * object or enum value, starting from the declared field type. Only the first NetConvertType
 * attribute counts. CastType uses its TargetType, ConverFromOtherField resolves a type from the
 * text of another named field, and Designation uses TargetType only when that named field equals
 * Value.
 */
using UnityEngine;
using System;
using System.Reflection;

public class TypeConver : FieldTask
{
    private Type                    m_CastFieldType         ;


    public TypeConver(object iObject, FieldInfo iField)
        :base(iObject, iField)
    {
        m_CastFieldType = iField.FieldType;
    }

    public Type GetConverType()
    {
        return m_CastFieldType;
    }

    override public void ToDo()
    {
        object[] aryAttrs = m_ArrayField.GetCustomAttributes(typeof(NetConvertType), false) as NetConvertType[];

        if (aryAttrs != null && aryAttrs.Length > 0)
        {
            if ((aryAttrs[0] as NetConvertType).convertType == NetConvertType.ConvertType.CastType)
            {
                m_CastFieldType = (aryAttrs[0] as NetConvertType).TargetType;
            }
            else if ((aryAttrs[0] as NetConvertType).convertType == NetConvertType.ConvertType.ConverFromOtherField)
            {
                object lengthFiedlObj = GetFieldValue(m_ClassObject, (aryAttrs[0] as NetConvertType).FieldName);
                // Type.GetType gives null when the name can't be resolved from this context.
                m_CastFieldType = Type.GetType(lengthFiedlObj.ToString());
            }
            else if ((aryAttrs[0] as NetConvertType).convertType == NetConvertType.ConvertType.Designation)
            {
                object obj = GetFieldValue(m_ClassObject, (aryAttrs[0] as NetConvertType).FieldName);

                m_CastFieldType = obj.Equals((aryAttrs[0] as NetConvertType).Value) ? (aryAttrs[0] as NetConvertType).TargetType : this.m_ArrayField.FieldType;
            }
        }
    }

    private object GetFieldValue(object iObject, string iFieldName)
    {
        // Looks up a public field on the object's runtime type; an unknown name gives null.
        FieldInfo lengthField = m_ClassObject.GetType().GetField(iFieldName);

        return (lengthField != null) ? lengthField.GetValue(m_ClassObject) : null;
    }
}
