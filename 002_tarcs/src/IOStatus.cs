/*
 * Filters a field by direction: a field without a NetIOStatus attribute is always kept, otherwise
 * its first attribute decides.
 */
using UnityEngine;
using System.Reflection;

public class IOStatus : FieldTask
{
    NetIOStatus.eIOStatus m_TargetStatus;
    bool m_IsContinue = true;

    public IOStatus(NetIOStatus.eIOStatus iTargetStatus, object iObject, FieldInfo iFieldInfo)
        :base(iObject, iFieldInfo)
    {
        m_TargetStatus = iTargetStatus;
    }

    public bool IsContinue()
    {
        return m_IsContinue;
    }

    public override void ToDo()
    {

        object[] aryAttrs = m_ArrayField.GetCustomAttributes(typeof(NetIOStatus), false) as NetIOStatus[];

        if (aryAttrs != null && aryAttrs.Length > 0)
        {
            // Kept only when every bit of m_TargetStatus is also set in Status; ReadTask passes
            // Read, WriteTask Write, and PacketSizeTask whatever its caller gives.
            this.m_IsContinue &= ((aryAttrs[0] as NetIOStatus).Status & m_TargetStatus) == m_TargetStatus;
        }
    }
}
