/*
 * Removes the stored TianMing_Record when executed.
 */
#pragma warning disable 219

using UnityEngine;
using System.Collections.Generic;




public class TianMingChapterbackBtn : ICommand
{
    public TianMingChapterbackBtn()
    {
    }

    public void Execute(params object[] iArgs)
    {
		SafeManager.Instance.Remove("TianMing_Record");
    }
}
