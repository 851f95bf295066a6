/*
 * Base for the three field visitors ReflectionClass drives, with one Do method per field kind.
 * targetType is the base type where the upward walk stops (object unless a subclass sets it), and
 * ioStatus is the direction IOStatus checks each field against.
 */
using UnityEngine;
using System.Reflection;
using System;

abstract public class ReflectionTask
{
    protected Type m_TargetType = typeof(object);

    public Type targetType
    {
        get { return m_TargetType; }
    }

    protected NetIOStatus.eIOStatus m_IOStatus = NetIOStatus.eIOStatus.All;

    public NetIOStatus.eIOStatus ioStatus
    {
        get { return m_IOStatus; }
    }

    

    abstract public object DoArrayLength(object iArrayObject, FieldInfo iArrayField, Type iArrayLengthType, FieldInfo iArrayLengthField);
    abstract public object DoArray(object iObject, FieldInfo iField, Type iCastType);
    abstract public object DoString(object iObject, FieldInfo iStringField);
    abstract public object DoClass(object iObject, FieldInfo iClassField, Type iCastType);
    abstract public object DoEnum(object iObject, FieldInfo iField, Type iCastType);
    abstract public object DoValueType(object iObject, FieldInfo iField);

}
