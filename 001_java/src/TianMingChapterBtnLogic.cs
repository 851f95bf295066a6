/*
 * Records the chosen chapter, section and chapter id, but only after a story has been picked, that
 * is, once TianMing_LastStoryID is stored.
 */
#pragma warning disable 219

using UnityEngine;




public class TianMingChapterBtnLogic : ButtonCustomLogic
{
    public int lastSection = -1;
    public int nowChapter = -1;
    public int nowChapterID = -1;

    public override void CustomLogic(params object[] iArgs)
    {
        if (SafeManager.Instance.ContainsKey("TianMing_LastStoryID"))
        {
            if (nowChapter == -1)
            {
                // With no preset chapter, it is derived at four per page: page 2 with item num 1
                // gives (2-1)*4+1 = 5. The result stays in the field for later clicks.
                nowChapter = ((int)SafeManager.Instance.Get("TianMing_Page") - 1) * 4 + GetComponent<TeldatiaExtenGameItemBase>().num;
            }

            SafeManager.Instance.Set("TianMing_LastChapter", nowChapter);
            SafeManager.Instance.Set("TianMing_LastSection", lastSection);
            SafeManager.Instance.Set("TianMing_LastChapterID", nowChapterID);
        }
    }
}
