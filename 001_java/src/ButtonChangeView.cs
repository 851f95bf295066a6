/*
 * Switches GUI views on press through TeldatiaGUIManager.ChangeView, using the tag, target and
 * changing names set on the component, with isFadeEffect as the fade flag. When isUseEscape is
 * set, the same names are registered as an escape entry while the object is enabled, and removed
 * when it is disabled. With isCycle, each press swaps the target and changing pairs, so successive
 * presses alternate between two views.
 */
using UnityEngine;

public class ButtonChangeView : ButtonCustomLogic
{
    public bool isCycle = false;            //切换界面后，是否是循环切换
    public bool isCover = false; //是否覆盖显示物体，为了防止数据因为被掩盖而不获取
    public bool isFadeEffect = false;

    public bool isUseEscape = false;

    public string tagName = string.Empty, targetXml = string.Empty, targetView = string.Empty, changingXml = string.Empty, changingView = string.Empty;

    /// <summary>
    /// Escape entry built in CustomStart; CustomDisable hands this same instance back to
    /// RemoveEscapeView.
    /// </summary>
    UIChangeViewMember tempV;
    public override void CustomStart()
    {
        base.CustomStart();
        if (isUseEscape)
        {
            // Registration requires a tag or target XML plus a changing XML; CustomDisable repeats
            // the same test before removing.
            if (tagName != string.Empty || targetXml != string.Empty)
            {
                if (changingXml != string.Empty)
                {
                    tempV = new UIChangeViewMember();
                    tempV.tagName = this.tagName;
                    tempV.targetXml = this.targetXml;
                    tempV.targetView = this.targetView;
                    tempV.changingXml = this.changingXml;
                    tempV.changingView = this.changingView;
                    tempV.isMask = isFadeEffect;
                    tempV.escapeObject = this.gameObject;
                    TeldatiaGUIManager.Instance.AddEscapeView(tempV);
                }
            }
        }
    }

    public override void CustomDisable()
    {
        base.CustomDisable();
        if (isUseEscape)
        {
            if (tagName != string.Empty || targetXml != string.Empty)
            {
                if (changingXml != string.Empty)
                {
                    TeldatiaGUIManager.Instance.RemoveEscapeView(tempV);
                }
            }
        }
    }

    public override void CustomLogic(params object[] iArgs)
    {
        if (tagName != string.Empty || targetXml != string.Empty)
        {
            if (changingXml != string.Empty)
            {
                TeldatiaGUIManager.Instance.ChangeView(tagName, targetXml, targetView, changingXml, changingView,this.isFadeEffect,false);
                // The swap happens after the call, so the next press goes back: target A with
                // changing B becomes target B with changing A.
                if (isCycle)
                {
                    string tempXml = changingXml;
                    string tempView = changingView;
                    changingXml = targetXml;
                    changingView = targetView;
                    targetXml = tempXml;
                    targetView = tempView;
                }
                return;
            }
        }

        // Reached when neither tagName nor targetXml is set, or changingXml is empty; no view
        // change is made.
        Debug.Log("tagName or targetXml or changingXml == null ");
    }



}
