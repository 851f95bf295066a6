/*
 * Starts a TianMing battle. It blocks touch input, runs the click action, shows a loading tip, and
 * records on the data center the mode, partner index, chapter and section for the stored story. It
 * then runs the PVE command, or the force-attack one when Set_isMultiForce(true) was called.
 * TianMing_LastStoryID, TianMing_LastChapter and TianMing_LastSection must be stored beforehand.
 */
#pragma warning disable 219

using UnityEngine;
using System;




public class TianMingEnterBtnLogic : ButtonCustomLogic
{
    private Action clickEvent;

    private bool isMultiForceBtn;

    public override void CustomLogic(params object[] iArgs)
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(false);

        if (clickEvent != null)
            clickEvent();

        IDataForGUI DC = DataModule.GetDataCenterForGUI();

        var tempNpcStruct = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)1);
        string tipsText = (tempNpcStruct == null) ? string.Empty : tempNpcStruct.context;
        DC.GetDialogController().ShowLoading(tipsText);

        int lastStoryID = (int)SafeManager.Instance.Get("TianMing_LastStoryID");
        StoryData theStory = DC.GetStoryData(lastStoryID);

        // Mission types 3, 2 and 4 map to modes 1, 2 and 3. Any other type gives mode 0 and also
        // sets the partner index.
        if (theStory.misstionType.misstionTypeID == 3)
        {
            DC.tianMingLastMode = 1;
        }
        else if(theStory.misstionType.misstionTypeID == 2)
        {
            DC.tianMingLastMode = 2;
        }
        else if (theStory.misstionType.misstionTypeID == 4)
        {
            DC.tianMingLastMode = 3;
        }
        else
        {
            DC.tianMingLastMode = 0;

            // The partner index becomes the story's position among enabledStoryIDs; with no match
            // it keeps its previous value.
            for (int i = 0; i < DC.enabledStoryIDs.Length; i++)
            {
                if (lastStoryID == DC.enabledStoryIDs[i].storyID)
                {
                    DC.tianMingLastPartner = i;
                    break;
                }
            }
        }



        DC.tianMingLastChapter = (int)SafeManager.Instance.Get("TianMing_LastChapter");
        DC.tianMingLastSection = (int)SafeManager.Instance.Get("TianMing_LastSection");


        if (isMultiForceBtn)
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Fighting_PVE_ForceAttack).ToString(), new object[] { });
        }
        else
        {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Fighting_PVE).ToString(), new object[] { });
        }
    }

    public void Set_isMultiForce(bool ilsMultiForce)
    {
        isMultiForceBtn = ilsMultiForce;
    }

    public void OnClick(Action action)
    {
        clickEvent = action;
    }

    public void OnFinish(Action action)
    {
    }
}
