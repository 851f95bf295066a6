/*
 * Deserializes an object from a BinaryReader. Integers are read big-endian and converted to host
 * order, and strings as a 2-byte length plus UTF-8 bytes. Nested classes and class-typed array
 * elements are built through their public parameterless constructor and filled by a recursive
 * ReadDataToFields. DoArrayLength stores the count in m_ArrayLength and the next DoArray for the
 * same field consumes it, so they must run in that order.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System;
using System.Text;
using System.Reflection;

public class ReadTask : ReflectionTask
{
    BinaryReader m_Reader;
    object m_ArrayLength;

    public ReadTask(BinaryReader iReader, Type iTargetType)
    {
        m_Reader = iReader;
        this.m_TargetType = iTargetType;
        m_IOStatus = NetIOStatus.eIOStatus.Read;
    }

    override public object DoArrayLength(object iArrayObject, FieldInfo iArrayField, Type iArrayLengthType, FieldInfo iArrayLengthField)
    {
        if (iArrayLengthField != null)
        {
            // The count comes from the named field's current value, so that field must already
            // have been read; nothing is taken from the stream here.
            m_ArrayLength = iArrayLengthField.GetValue(iArrayObject);
        }
        else
        {
            m_ArrayLength = ReadValue(m_Reader, iArrayLengthType);
        }

        return m_ArrayLength;
    }

    override public object DoArray(object iObject, FieldInfo iField, Type iCastType)
    {
        int lenght = (int)Convert.ChangeType(m_ArrayLength, typeof(int));

        // 每個陣列元素至少佔用一個位元組，長度不可超過資料流剩餘大小
        Stream baseStream = m_Reader.BaseStream;
        // Non-seekable streams skip this check; e.g. a length of 300 with 120 bytes left throws
        // before anything is allocated.
        if (baseStream != null && baseStream.CanSeek && lenght > baseStream.Length - baseStream.Position)
        {
            throw new EndOfStreamException("Array length " + lenght + " exceeds remaining packet data.");
        }

        Type arrayStructType = iField.FieldType.GetElementType();

        Array array = Array.CreateInstance(arrayStructType, lenght);

        for (int i = 0; i < lenght; i++)
        {
            object objectValue = null;

            if (arrayStructType != typeof(string) && arrayStructType.IsClass)
            {
                // A cast type that differs from the array type replaces the element type for this
                // element and all later ones, and it must be assignable to the array's element
                // type for SetValue.
                if (iCastType != iField.FieldType)
                {
                    arrayStructType = iCastType;
                }
                
                objectValue = arrayStructType.GetConstructor(new Type[] { }).Invoke(new object[] { });
                PacketUtility.ReadDataToFields(m_Reader, m_TargetType, arrayStructType, objectValue, false);
            }
            else
            {
                objectValue = ReadValue(m_Reader, arrayStructType);
            }

            array.SetValue(objectValue, i);
        }

        iField.SetValue(iObject, array);
        return array;
    }

    override public object DoString(object iObject, FieldInfo iStringField)
    {
        object value = ReadValue(m_Reader, typeof(string));
        iStringField.SetValue(iObject, value);
        return value;
    }

    override public object DoClass(object iObject, FieldInfo iClassField, Type iCastType)
    {
        // Always builds the declared field type, not iCastType, and returns the parent object
        // rather than the new one.
        object objectClassObject = iClassField.FieldType.GetConstructor(new Type[] { }).Invoke(new object[] { });
        PacketUtility.ReadDataToFields(m_Reader, m_TargetType, iClassField.FieldType, objectClassObject, false);

        // 設定欄位資料
        iClassField.SetValue(iObject, objectClassObject);

        return iObject;
    }

    override public object DoEnum(object iObject, FieldInfo iField, Type iCastType)
    {
        object obj = ReadValue(m_Reader, iCastType);
        // The raw value is read as iCastType and parsed from its number text, e.g. a byte 3
        // becomes the enum member valued 3. iCastType must be a type ReadValue handles, since
        // other types read as null.
        object parseEnum = System.Enum.Parse(iField.FieldType, obj.ToString());
        iField.SetValue(iObject, parseEnum);

        return parseEnum;
    }

    override public object DoValueType(object iObject, FieldInfo iField)
    {
        object val = ReadValue(m_Reader, iField.FieldType);

        iField.SetValue(iObject, val);

        return val;
    }

    /// <summary>
    /// When iNetworkToHostOrder is set, integer types are swapped from network order, e.g. bytes 00
    /// 05 read as Int16 give 5. Single and Double keep BinaryReader's little-endian format, Boolean
    /// is true only for the byte 1, and an unlisted type reads nothing and returns null.
    /// </summary>
    public static object ReadValue(BinaryReader iReader, Type iType, bool iNetworkToHostOrder = true)
    {
        object retValue = null;

        switch (iType.ToString())
        {
            case "System.Int16":
                return iNetworkToHostOrder ? IPAddress.NetworkToHostOrder(BitConverter.ToInt16(iReader.ReadBytes(2), 0)) : BitConverter.ToInt16(iReader.ReadBytes(2), 0);
            case "System.Int32":
                return iNetworkToHostOrder ? IPAddress.NetworkToHostOrder(BitConverter.ToInt32(iReader.ReadBytes(4), 0)) : BitConverter.ToInt32(iReader.ReadBytes(4), 0);
            case "System.Int64":
                return iNetworkToHostOrder ? IPAddress.NetworkToHostOrder(BitConverter.ToInt64(iReader.ReadBytes(8), 0)) : BitConverter.ToInt64(iReader.ReadBytes(8), 0);
            case "System.Single":
                return iReader.ReadSingle();
            case "System.Double":
                return iReader.ReadDouble();
            case "System.Byte":
                return iReader.ReadByte();
            case "System.SByte":
                return iReader.ReadSByte();
            case "System.Boolean":
                return (iReader.ReadByte() == 1) ? true : false;
            case "System.String":
                return ReadString(iReader, iNetworkToHostOrder);
            default:
                retValue = null;
                break;
        }

        return retValue;
    }

    public static string ReadString(BinaryReader iBinaryReader, bool iNetworkToHostOrder)
    {
        // E.g. the bytes 00 03 61 62 63 decode to "abc"; near the end of the stream ReadBytes can
        // return fewer bytes than the length.
        short length = (iNetworkToHostOrder) ? IPAddress.NetworkToHostOrder(BitConverter.ToInt16(iBinaryReader.ReadBytes(2), 0)) : BitConverter.ToInt16(iBinaryReader.ReadBytes(2), 0);

        byte[] buffer = iBinaryReader.ReadBytes(length);

        return Encoding.UTF8.GetString(buffer);
    }
}
