/*
 * A single item box display with no named child objects: eObjName holds only None and MAX,
 * m_objectList starts empty, all three lifecycle hooks do nothing, and GetEnumFromString returns
 * -1 for every name.
 */
using UnityEngine;

/// <summary>
/// 個別道具盒的功能
/// </summary>
public class Evnenia_RoleEquip_Item : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,

        MAX,
    }

    protected GameObject[] m_objectList = new GameObject[0];

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
    }

    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            default:
                return -1;
        }
    }

}
