/*
 * Splits an anchor value into two alignments: bits 0–1 give the first, bits 2–3 the second, so 6
 * yields 2 and 1.
 */
using UnityEngine;

public static class TeldatiaPlaneUtility
{
    public static TeldatiaAlignment[] GetAlignment(TeldatiaAnchor iTeldatiaAnchor)
    {
        TeldatiaAlignment[] newAlignments = new TeldatiaAlignment[2];
        int anchorValue = (int)iTeldatiaAnchor;
        newAlignments[0] = (TeldatiaAlignment)((anchorValue) & 0x3);
        newAlignments[1] = (TeldatiaAlignment)((anchorValue >> 2) & 0x3);
        return newAlignments;
    }
}
