/*
 * Base for UI display scripts. Subclasses map child object names to slots of an enum-indexed
 * GameObject array through FindGameObject, then edit text components and attach button-up handlers
 * on the objects found. The base name mapper matches nothing, so a subclass either overrides
 * GetEnumFromString or passes a mapper delegate.
 */
using UnityEngine;
using System;

public class MonoBaseDisplay : MonoBehaviour
{
    public enum eObjName
    {
        None = -1,
        MAX,
    };
    virtual protected int GetEnumFromString(string inStr)
    {
        return -1;
    }

    /// <summary>
    /// Uses TeldatiaBasePlane as the component type that marks a child as a candidate for a slot.
    /// </summary>
    protected bool FindGameObject(ref GameObject[] ObjectList, GameObject targetObject, Func<string,int> _GetEnumFromString = null)
    {
        return FindGameObject<TeldatiaBasePlane>(ref ObjectList, targetObject, _GetEnumFromString);
    }

    protected bool FindGameObject<T>(ref GameObject[] ObjectList, GameObject targetObject, Func<string,int> _GetEnumFromString = null ) where T : Component
    {
        // Passing true includes inactive children, so hidden objects still fill their slots. When
        // two children map to the same index, the later one in the list wins.
        var aComponetList = targetObject.GetComponentsInChildren<T>(true);
        foreach (var iComponent in aComponetList)
        {
            var aEnumValue = -1;
            if (_GetEnumFromString == null) {
                aEnumValue = GetEnumFromString(iComponent.gameObject.name);
            }
            else {
                aEnumValue = _GetEnumFromString(iComponent.gameObject.name);
            }

            // Indices returned by the mapper must be below ObjectList.Length, because they are
            // written without a range check.
            if (aEnumValue != -1)
            {
                ObjectList[aEnumValue] = iComponent.gameObject;
            }
        }

        // True only when every slot is filled, so one unmatched slot out of 23 makes the whole
        // result false.
        bool aResult = true;
        for (int i = 0; i < ObjectList.Length; i++)
        {
            if (ObjectList[i] == null)
            {
                aResult = false;
            }
        }        
        return aResult;
    }


    protected string GetTextString(string itext, Color icolor)
    {
        // Wraps the text in a rich-text color tag, giving text in the form
        // <color=#hex>text</color>.
        return string.Format("<color=#{0}>{1}</color>", ColorConvert.RGBToHex(icolor), itext);
    }

    protected void ChangeText(string newText, ref GameObject obj, bool isWithShadow = false)
    {
        var TeldatiaUIText = obj.GetComponent<TeldatiaUIText>();
        if (TeldatiaUIText != null)
        {
            TeldatiaUIText.GetComponent<TeldatiaUIText>().textMember[0].attentionData = newText;
            TeldatiaUIText.SetTextColorAndContent();
        }

        if (isWithShadow)
        {
            // The shadow copy is a child named shadow, and it is updated without a shadow pass of
            // its own.
            var shadowObj = obj.transform.Find("shadow").gameObject;
            if (shadowObj != null)
            {
                ChangeText(newText, ref shadowObj);
            }
        }
    }

    protected void ChangeTextList(string[] newTextList, ref GameObject obj)
    {
        var TeldatiaUIText = obj.GetComponent<TeldatiaUIText>();
        if (TeldatiaUIText != null)
        {
            // Entry i of the list goes to textMember[i], so the list must not be longer than the
            // component's textMember array.
            for (int i = 0; i < newTextList.Length; i++)
            {
                TeldatiaUIText.GetComponent<TeldatiaUIText>().textMember[i].attentionData = newTextList[i];
            }

            TeldatiaUIText.SetTextColorAndContent();
        }
    }

    public void AddBtnHandler(ref GameObject tempO, Action tempA)
    {
        // Reuses an existing handler component, so repeated calls replace the action instead of
        // stacking components.
        if (tempO.GetComponent<OnButtonUpDelegateBtnLogic>())
        {
            tempO.GetComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = tempA;
        }
        else
        {
            tempO.AddComponent<OnButtonUpDelegateBtnLogic>().OnButtonUpHandle = tempA;
        }
    }
}
