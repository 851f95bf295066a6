/*
 * Serializes an object into a BinaryWriter in the layout ReadTask reads. Integers go in network
 * byte order, strings as a 2-byte length plus UTF-8 bytes, and enums are converted to their cast
 * type first. Nested classes and class-typed array elements are written by recursing through
 * ReadDataToStream. DoArrayLength computes the count into m_ArrayLength, and DoArray for the same
 * field loops over exactly that many elements.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System;
using System.Text;
using System.Reflection;

public class WriteTask : ReflectionTask
{
    BinaryWriter    m_Writer;
    object          m_ArrayLength;

    public WriteTask(BinaryWriter iWriter, Type iTargetType)
    {
        m_Writer = iWriter;
        this.m_TargetType = iTargetType;
        m_IOStatus = NetIOStatus.eIOStatus.Write;
    }

    override public object DoArrayLength(object iArrayObject, FieldInfo iArrayField, Type iArrayLengthType, FieldInfo iArrayLengthField)
    {
        // m_ArrayLength is set only in this method, so DoArray uses whatever count the last
        // DoArrayLength call left.
        m_ArrayLength = null;

        if (iArrayLengthField != null)
        {
            m_ArrayLength = iArrayLengthField.GetValue(iArrayObject);
        }
        else
        {
            // A null array counts as 0; e.g. an int[3] with an Int16 length type writes 00 03.
            m_ArrayLength = (iArrayField.GetValue(iArrayObject) is Array tArray) ? tArray.Length : 0;
            m_ArrayLength = Convert.ChangeType(m_ArrayLength, iArrayLengthType);
        }

        // The boxed result is also false when the length type is one WriteValue doesn't handle.
        return iArrayLengthField == null && WriteValue(m_Writer, m_ArrayLength); // a length field is written as its own field
    }

    override public object DoArray(object iObject, FieldInfo iField, Type iCastType)
    {
        if (m_ArrayLength == null)
        {
            return null;
        }

        Array array = iField.GetValue(iObject) as Array;
        // Loops over the stored count rather than the array's size, so the count must not exceed
        // the array's length; a smaller count writes only a prefix.
        int Length = (int)Convert.ChangeType(this.m_ArrayLength, typeof(int));
        Type arrayType = iField.FieldType.GetElementType();

        for (int i = 0; i < Length; i++)
        {
            object arrayObject = array.GetValue(i);
            
            if (arrayType != typeof(string) && arrayType.IsClass)
            {
                // As in ReadTask, a differing cast type replaces the element type for all later
                // elements.
                if (iCastType != iField.FieldType)
                {
                    arrayType = iCastType;
                }
                PacketUtility.ReadDataToStream(m_Writer, m_TargetType, arrayType, arrayObject, false);
            }
            else
            {
                WriteValue(m_Writer, arrayObject);
            }
        }

        return null;
    }

    override public object DoString(object iObject, FieldInfo iStringField)
    {
        object bbb = iStringField.GetValue(iObject);
        // A null string is written as length 0 with no data bytes.
        return WriteValue(m_Writer, bbb ?? string.Empty);
    }

    override public object DoClass(object iObject, FieldInfo iClassField, Type iCastType)
    {
        object value = iClassField.GetValue(iObject);
        // The value is walked starting from iCastType, so a NetConvertType attribute selects which
        // type's fields are written.
        PacketUtility.ReadDataToStream(m_Writer, m_TargetType, iCastType, value, false);

        return null;
    }

    override public object DoEnum(object iObject, FieldInfo iField, Type iCastType)
    {
        object enumValue = iField.GetValue(iObject);

        // The conversion is needed because WriteValue dispatches on the runtime type name, and an
        // enum's name matches no case.
        object castEnumValue = Convert.ChangeType(enumValue, iCastType);

        return WriteValue(m_Writer, castEnumValue);
    }

    override public object DoValueType(object iObject, FieldInfo iField)
    {
        object value = iField.GetValue(iObject);
        return WriteValue(m_Writer, value);
    }

    /// <summary>
    /// Writes nothing and returns false for null or an unlisted type. Single and Double keep
    /// BinaryWriter's little-endian format, and Boolean becomes the byte 0 or 1.
    /// </summary>
    static private bool WriteValue(BinaryWriter iWriter, object iValue, bool iNetworkToHostOrder = true)
    {
        if (iValue == null)
        {
            return false;
        }

        bool bPassIO = true;
        Type type = iValue.GetType();

        switch (type.ToString())
        {
            case "System.Int16":
                iWriter.Write((iNetworkToHostOrder) ? IPAddress.NetworkToHostOrder((short)iValue) : (short)iValue);
                break;
            case "System.Int32":
                iWriter.Write((iNetworkToHostOrder) ? IPAddress.NetworkToHostOrder((int)iValue) : (int)iValue);
                break;
            case "System.Int64":
                iWriter.Write((iNetworkToHostOrder) ? IPAddress.NetworkToHostOrder((long)iValue) : (long)iValue);
                break;
            case "System.Single":
                iWriter.Write((float)iValue);
                break;
            case "System.Double":
                iWriter.Write((double)iValue);
                break;
            case "System.Byte":
                iWriter.Write((byte)iValue);
                break;
            case "System.SByte":
                iWriter.Write((sbyte)iValue);
                break;
            case "System.Boolean":
                iWriter.Write(Convert.ToByte(iValue));
                break;

            case "System.String":
                WriteString(iWriter, (string)iValue, iNetworkToHostOrder);
                break;
            default:
                bPassIO = false;
                break;
        }

        return bPassIO;
    }

    static private void WriteString(BinaryWriter iBinaryWriter, string iValue, bool iNetworkToHostOrder)
    {
        byte[] buffer = new UTF8Encoding().GetBytes(iValue);

        // The byte count must fit in a short, at most 32767; e.g. "héllo" is 6 bytes and is
        // written as 00 06 before the data.
        short length = (short)buffer.Length;

        // 寫入字串長度
        iBinaryWriter.Write((iNetworkToHostOrder) ? IPAddress.NetworkToHostOrder(length) : length);

        // 寫入字串，有使用 UTF8 編碼
        iBinaryWriter.Write(buffer, 0, length);
    }
}
