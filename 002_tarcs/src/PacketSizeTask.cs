/*
 * Computes the byte count that writing an object would produce. It walks the same fields
 * ReflectionClass visits and adds each one's encoded size to m_Size. Strings take a 2-byte length
 * plus their UTF-8 bytes, primitives take their SizeofUtility size, and nested classes are sized
 * by a recursive GetPacketSize call. m_TargetType stays object, so the walk climbs the whole base
 * chain.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Text;

public class PacketSizeTask : ReflectionTask
{
    uint    m_Size      ;


    public PacketSizeTask(NetIOStatus.eIOStatus iIOStatus)
    {
        this.m_IOStatus = iIOStatus;
        m_Size = 0;
    }

    public uint GetPacketSize()
    {
        return m_Size;
    }

    override public object DoArrayLength(object iArrayObject, FieldInfo iArrayField, Type iArrayLengthType, FieldInfo iArrayLengthField)
    {
        
        if (iArrayLengthField != null)
        {
            return m_Size; // the length field is counted as its own field
        }
        else
        {
            // SizeOf receives the Type itself; since a Type isn't a value type, SizeofUtility
            // matches on its name, so typeof(short) adds 2.
            m_Size += (uint)SizeofUtility.SizeOf(iArrayLengthType);
        }

        return m_Size;
    }

    override public object DoArray(object iObject, FieldInfo iField, Type iCastType)
    {
        Array array = iField.GetValue(iObject) as Array;

        if (array == null)
        {
            return null;
        }

        int Length = array.Length;
        for (int i = 0; i < Length; i++)
        {
            object arrayObject = array.GetValue(i);

            // Elements are sized by their runtime type and iCastType is not used; e.g. {"ab", "é"}
            // adds 2+2 and 2+2, which is 8.
            if (arrayObject.GetType() == typeof(string))
            {
                m_Size += 2;
                m_Size += (uint)(new UTF8Encoding().GetBytes(arrayObject as string).Length);
            }
            else if (arrayObject.GetType().IsValueType)
            {
                m_Size += (uint)SizeofUtility.SizeOf(arrayObject);
            }
            else
            {
                m_Size += (uint)PacketUtility.GetPacketSize(arrayObject, arrayObject.GetType(), m_IOStatus, false);

                // 如果為 Class/Structure 類型，遞迴搜尋大小
            }
        }

        return m_Size;
    }

    override public object DoString(object iObject, FieldInfo iStringField)
    {
        String value = (iStringField.GetValue(iObject) as String) ?? string.Empty;

        if (value == null)
        {
            return null;
        }

        // String 開頭為二進位格式表示的 String 長度
        m_Size += 2;

        if (value == null)
        {
            return null;
        }

        // 計算 UTF-8 編碼格式後的 String 長度
        byte[] buffer = new UTF8Encoding().GetBytes(value);

        m_Size += (uint)(buffer.Length);

        return m_Size;
    }

    override public object DoClass(object iObject, FieldInfo iClassField, Type iCastType)
    {
        object value = iClassField.GetValue(iObject);
        
        // A null field value stays null through ChangeType and adds nothing.
        object objectClassObject = Convert.ChangeType(value, iCastType);

        if (objectClassObject == null)
        {
            return null;
        }
        
        // 如果為 Class/Structure 類型，遞迴搜尋大小
        m_Size += (uint)PacketUtility.GetPacketSize(objectClassObject, objectClassObject.GetType(), m_IOStatus, false);
        
        return m_Size;
    }

    override public object DoEnum(object iObject, FieldInfo iField, Type iCastType)
    {
        object enumValue = iField.GetValue(iObject);

        // Sizes the value as its cast type, e.g. an enum cast to Byte counts 1 byte, matching what
        // WriteTask writes for it.
        object castEnumValue = Convert.ChangeType(enumValue, iCastType);

        m_Size += (uint)SizeofUtility.SizeOf(castEnumValue);

        return m_Size;
    }

    override public object DoValueType(object iObject, FieldInfo iField)
    {
        object value = iField.GetValue(iObject);

        if (value != null)
        {
            m_Size += (uint)SizeofUtility.SizeOf(value);
        }

        return m_Size;
    }
}
