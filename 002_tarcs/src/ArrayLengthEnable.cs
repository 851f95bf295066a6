/*
 * Decides whether an array field gets a length step. It is true by default and otherwise takes the
 * flag of the field's first NetEnableArrayLength attribute; when false, ReflectionClass skips
 * DoArrayLength for that field.
 */
using UnityEngine;

public class ArrayLengthEnable : FieldTask
{
    bool                        m_EnableLength          = true;

    public ArrayLengthEnable(object iObject, System.Reflection.FieldInfo iField)
        :base(iObject, iField)
    {

    }

    public bool IsContinue()
    {
        return m_EnableLength;
    }

    override public void ToDo()
    {
        object[] aryAttrs = this.m_ArrayField.GetCustomAttributes(typeof(NetEnableArrayLength), false) as NetEnableArrayLength[];

        if (aryAttrs.Length > 0 && aryAttrs[0] != null)
        {
            m_EnableLength = (aryAttrs[0] as NetEnableArrayLength).enable;
        }
    }
}
