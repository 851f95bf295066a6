/*
 * Sets the SafeManager flag "TianMing_ChapterDontReload" to true.
 */
using UnityEngine;

public class TianMingSectionbackBtn : ICommand {
    public TianMingSectionbackBtn() {}
    public void Execute(params object[] iArgs) {
		SafeManager.Instance.Set("TianMing_ChapterDontReload",true);
    }
}
