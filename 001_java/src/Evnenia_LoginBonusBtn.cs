/*
 * Stores this box's index and a click flag in SafeManager, then disables its collider so it cannot
 * be tapped again.
 */
using UnityEngine;

public class Evnenia_LoginBonusBtn : ButtonCustomLogic
{
	public int boxNum ;

	public override void CustomLogic(params object[] iArgs)
	{
		SafeManager.Instance.Set("LoginBonus_ClickBoxNum", boxNum);
		SafeManager.Instance.Set("LoginBonus_Click", true);
		if(gameObject.GetComponent<Collider>()!=null)
			gameObject.GetComponent<Collider>().enabled = false ;
	}
}
