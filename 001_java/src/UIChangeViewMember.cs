/*
 * Holds the data for one view change. Its string fields start empty rather than null, and both
 * flags start false.
 */
using UnityEngine;

public class UIChangeViewMember
{
    public string tagName = string.Empty;
    public bool isMask;
    public bool enforceChangeView;

    public string targetXml = string.Empty;
    public string targetView = string.Empty;

    public GameObject escapeObject;

    public string changingXml = string.Empty;
    public string changingView = string.Empty;
}
