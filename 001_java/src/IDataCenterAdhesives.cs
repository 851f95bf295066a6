/*
 * Start and get hooks take a target GameObject, an untyped data center and an attention string.
 */
using UnityEngine;
using Enum;

public interface IDataCenterAdhesives
{
    void DoStart(GameObject targetObject, object datacenter, string attentionData);
    void DoGetMethod(GameObject targetObject, object datacenter, string attentionData);
    void DoDestroy();


}
