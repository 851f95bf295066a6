/*
 * On press, sends message 101 with no arguments to the stage module.
 */
using UnityEngine;

public class UI_Story_SetNPCContent : ButtonCustomLogic
{

	public UI_Story_SetNPCContent()
	{
	}

	public override void CustomLogic(params object[] iArgs)
	{
        TeldatiaModuleManager.Instance.SendMessage(typeof(StageModule).ToString(), 101);
	}
}
