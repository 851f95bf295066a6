/*
 * Implements IDataCenterAdhesives with empty DoStart, DoGetMethod and DoDestroy, adding nothing
 * beyond Evnenia_Base_Display.
 */
using UnityEngine;

public class Evnenia_Story_SectionButton : Evnenia_Base_Display, IDataCenterAdhesives {

    public void DoStart( GameObject targetObject, object datacenter, string attentionData ) {
    }

    public void DoGetMethod( GameObject targetObject, object datacenter, string attentionData ) {
    }

    public void DoDestroy() {
    }
}
