/*
 * On press, logs the pack id and stores it under "Bag_Use_Item_PackID". The unset default of -1 is
 * stored without a check.
 */
using UnityEngine;

public class UseBagItemBtnLogic : ButtonCustomLogic
{
	public int pack_id = -1;
	public int PACK_ID
	{
		set
		{
			pack_id=value;
		}
	}
	
	public UseBagItemBtnLogic()
	{
	}

	public override void CustomLogic(params object[] iArgs)
	{
		TeldatiaDebug.LogWarning("Click UseBagItemBtnLogic "+pack_id);
		SafeManager.Instance.Set("Bag_Use_Item_PackID",pack_id);
	}
}
