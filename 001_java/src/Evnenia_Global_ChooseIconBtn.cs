/*
 * Icon choice click: sets the NowChooseIconConfirm flag, then runs GUIChangeIcon_ChooseIcon with
 * the attached attentionData parsed as an int, unless it is empty.
 */
using UnityEngine;

/// <summary>
/// AttentionData : 换头像选择按钮
/// </summary>
public class Evnenia_Global_ChooseIconBtn : ButtonCustomLogic 
{
	private string pack_id = string.Empty;

	public override void CustomLogic( params object[] iArgs ){
		SafeManager.Instance.Set( "NowChooseIconConfirm", true );

		pack_id = gameObject.GetComponent<TeldatiaAdhesives>().attentionData;
		if( pack_id != string.Empty ){
			TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof( GUIChangeIcon_ChooseIcon ).ToString(), int.Parse( pack_id ));
		}
	}
}
