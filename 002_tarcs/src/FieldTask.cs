using UnityEngine;
using System.Reflection;

/// <summary>
/// Base for per-field checks. Holds the owning object and the field being inspected.
/// </summary>
abstract public class FieldTask
{
    protected FieldInfo       m_ArrayField;
    protected object        m_ClassObject;

    abstract public void ToDo();

    public FieldTask(object iObject, FieldInfo iField)
    {
        m_ClassObject = iObject;
        m_ArrayField = iField;
    }
}
