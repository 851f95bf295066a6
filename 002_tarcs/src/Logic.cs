/*
 * Evaluates a field's NetLogic conditions so the field is handled only when other fields of the
 * same object hold given values. Each attribute names a public field, looked up on the object's
 * runtime type, and compares that field's current value with the attribute's Value. All results
 * are ANDed into m_Contunue, which starts true. An unknown field name or an unlisted logic value
 * leaves the result unchanged.
 */
using UnityEngine;
using System.Reflection;
using System;

public class Logic : FieldTask
{
    bool m_Contunue;

    public Logic(object iObject, FieldInfo iField)
        : base(iObject, iField)
    {
        m_Contunue = true;
    }

    public bool IsContinue()
    {
        return m_Contunue;
    }

    public override void ToDo()
    {
        NetLogic[] aryAttrs = m_ArrayField.GetCustomAttributes(typeof(NetLogic), false) as NetLogic[];

        if (aryAttrs != null && aryAttrs.Length > 0)
        {
            for (int i = 0; i < aryAttrs.Length; i++)
            {
                FieldInfo fieldInfo = m_ClassObject.GetType().GetField(aryAttrs[i].FieldName);

                if (fieldInfo != null)
                {
                    switch (aryAttrs[i].logic)
                    {
                        case NetLogic.Logic.Equal:
                            // object.Equals also compares the boxed types, so an int field tested
                            // against a long Value of the same number counts as unequal and drops
                            // the field.
                            this.m_Contunue &= object.Equals(fieldInfo.GetValue(m_ClassObject), aryAttrs[i].Value);
                            break;
                        case NetLogic.Logic.NotEqual:
                            if (aryAttrs[i].Value == null)
                            {
                                // With a null Value the condition holds only when the other field
                                // is non-null.
                                this.m_Contunue &= (fieldInfo.GetValue(m_ClassObject) == null) ? false : true;
                            }
                            else
                            {
                                object obj = fieldInfo.GetValue(m_ClassObject);
                                // With a non-null Value, a null field counts as different, so the
                                // field is kept.
                                this.m_Contunue &= obj == null ? true : !obj.Equals(aryAttrs[i].Value);                                
                            }
                            break;
                        case NetLogic.Logic.Bigger:
                            // Both sides go through Convert.ToInt64; e.g. a field value of 5 with
                            // Value 3 keeps the field, while 3 with 3 drops it.
                            this.m_Contunue &= Convert.ToInt64(fieldInfo.GetValue(m_ClassObject)) > Convert.ToInt64(aryAttrs[i].Value);
                            break;
                        case NetLogic.Logic.Less:
                            this.m_Contunue &= Convert.ToInt64(fieldInfo.GetValue(m_ClassObject)) < Convert.ToInt64(aryAttrs[i].Value);
                            break;
                        default:
                            break;
                    }
                }
            }

        }
    }
}
