/*
 * Drives reflection-based packet reading, writing and sizing. Each public entry point wraps its
 * stream or status in a ReflectionTask and hands it to ReflectionClass, which visits fields base
 * type first and calls the task's Do method for each field's kind. For every field it runs
 * attribute checks in order: TypeConver picks the cast type, IOStatus and Logic may skip the
 * field, and arrays get an optional length step before the elements. Nested classes and array
 * elements re-enter through these entry points, so they are walked the same way.
 */
using UnityEngine;
using System;
using System.IO;
using System.Reflection;

public class PacketUtility
{
    // packet.length.buffer.arraylength|packet.length.buffer.array

    public static void ReadDataToFields(BinaryReader iBinaryReader, Type iTargetType, Type iStartType, object iObject, bool iDeclaredOnly = false)
    {
        // Fills iObject's fields from the reader; iTargetType is where the upward walk stops and
        // iStartType the most derived type visited.
        ReadTask aReadTask = new ReadTask(iBinaryReader, iTargetType);
        ReflectionClass(aReadTask, iObject, iStartType, iDeclaredOnly);
    }

    /// <summary>
    /// 讀取 Object 的 fields to 資料流
    /// </summary>
    public static void ReadDataToStream(BinaryWriter iBinaryWriter, Type iTargetType, Type iStartType, object iObject, bool iDeclaredOnly = false)
    {
        // Serializes iObject's fields into the writer, visiting them in the same order
        // ReadDataToFields reads them.
        WriteTask aNetTask = new WriteTask(iBinaryWriter, iTargetType);
        ReflectionClass(aNetTask, iObject, iStartType, iDeclaredOnly);
    }

    public static int GetPacketSize(object iObject, Type iStartType, NetIOStatus.eIOStatus iIOStatus, bool DeclaredOnly = false)
    {
        PacketSizeTask lSizeOfTask = new PacketSizeTask(iIOStatus);
        ReflectionClass(lSizeOfTask, iObject, iStartType, DeclaredOnly);
        return (int)lSizeOfTask.GetPacketSize();
    }

    static private void ReflectionClass(ReflectionTask iTask, object iObject, Type iStartType, bool DeclaredOnly)
    {
        
        // Unless DeclaredOnly is set, the recursion first reaches the topmost type below
        // iTask.targetType (or below object), so base fields come before derived ones; targetType
        // itself and its ancestors are never visited.
        if (!DeclaredOnly)
        {
            if (iStartType == iTask.targetType)
            {
                return;
            }
            else if (iStartType.BaseType != typeof(object))
            {
                ReflectionClass(iTask, iObject, iStartType.BaseType, DeclaredOnly);
            }
        }

        // DeclaredOnly at each level keeps inherited fields from being visited twice; static and
        // private fields are included.
        foreach (FieldInfo aField in iStartType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
        {
            // 類別切換
            TypeConver typeConver = new TypeConver(iObject, aField);
            typeConver.ToDo();

            // 如果在 IOStatus 不存在，則跳過
            IOStatus ioStatus = new IOStatus(iTask.ioStatus, iObject, aField);
            ioStatus.ToDo();

            if (!ioStatus.IsContinue())
            {
                continue;
            }

            // 邏輯檢查器
            Logic logic = new Logic(iObject, aField);
            logic.ToDo();

            if (!logic.IsContinue())
            {
                continue;
            }

            // Array 類型
            if (aField.FieldType.IsArray)
            {
                // Arrays are tested first because array types are also classes.
                ArrayLengthEnable aEnableArrayLength = new ArrayLengthEnable(iObject, aField);
                aEnableArrayLength.ToDo();

                ArrayLength arrayLength = null;
                // When the length step is disabled, only DoArray runs and no length prefix is
                // read, written or counted.
                if (aEnableArrayLength.IsContinue())
                {
                    arrayLength = new ArrayLength(iObject, aField);
                    arrayLength.ToDo();
                    iTask.DoArrayLength(iObject, aField, arrayLength.GetArrayLengthType(), arrayLength.GetLengthField());
                }
                iTask.DoArray(iObject, aField, typeConver.GetConverType());
            }
            // String 類型
            else if (aField.FieldType == typeof(String))
            {
                // String must be tested before IsClass because string is a class; likewise IsEnum
                // precedes IsValueType since enums are value types.
                iTask.DoString(iObject, aField);
            }
            // Class/Structure 類型
            else if (aField.FieldType.IsClass)
            {
                iTask.DoClass(iObject, aField, typeConver.GetConverType());
            }
            // Enum 類型
            else if (aField.FieldType.IsEnum)
            {
                iTask.DoEnum(iObject, aField, typeConver.GetConverType());
            }
            else if (aField.FieldType.IsValueType)
            {
                iTask.DoValueType(iObject, aField);
            }
        }
    }


    /// <summary>
    /// 複製 Class 欄位
    /// </summary>
    public static void CopyObjectFields(object iFrom, object iTo)
    {
        System.Type Fromtype = iFrom.GetType();
        System.Type toType = iTo.GetType();

        foreach (FieldInfo fromField in Fromtype.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
        {
            FieldInfo toField = toType.GetField(fromField.Name);

            if (toField != null)
            {
                // Copies only when the lookup on iTo's type yields the same FieldInfo. GetField
                // without flags finds public fields only, so non-public fields are skipped, and
                // inherited fields are not listed because of DeclaredOnly.
                if (toField == fromField)
                {
                    object obj = fromField.GetValue(iFrom);
                    toField.SetValue(iTo, obj);
                }
            }
        }
    }

    static private void DebugLog(object iObject)
    {
        TeldatiaDebug.Log(iObject.ToString());
    }
}
