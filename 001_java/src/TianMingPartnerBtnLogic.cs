/*
 * Stores this button's story and resets the progress keys. If TiamMain is still listed in player
 * prefs, it sends message 99 and removes that entry, so the message goes out only while the entry
 * exists.
 */
#pragma warning disable 219

using UnityEngine;




public class TianMingPartnerBtnLogic : ButtonCustomLogic
{
    public int tianMingLastStoryID;

    public sbyte storyState;
       
  
    public override void CustomLogic(params object[] iArgs)
    {
        IDataForGUI DC = DataModule.GetDataCenterForGUI();

        // 設置上次故事編號
		SafeManager.Instance.Set("TianMing_LastStoryID", tianMingLastStoryID);

        // 重置故事為第一章的第一節
        SafeManager.Instance.Set("TianMing_LastChapter", 0);
        SafeManager.Instance.Set("TianMing_LastSection", -1);

        if (DC.homePageService.isSubFunctionInPlayerPrefs(eSubFunction.TiamMain))
        {
            TeldatiaModuleManager.Instance.SendMessage(string.Empty, 99, (byte)10, false); // 取消GUI New Mark
            DC.homePageService.removeSubFunctionListInPlayerPrefs(eSubFunction.TiamMain);
        }

    }

 
}
