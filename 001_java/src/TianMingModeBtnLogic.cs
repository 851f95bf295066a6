using UnityEngine;

/// <summary>
/// Records which mode button was pressed, taken from the item component on the same object.
/// </summary>
public class TianMingModeBtnLogic : ButtonCustomLogic
{
    public TianMingModeBtnLogic()
    {
    }

	public override void CustomLogic(params object[] iArgs)
	{
        IDataForGUI dataCenterForGUI = DataModule.GetDataCenterForGUI();
		// Requires a TeldatiaExtenGameItemBase on this object; without one this line throws.
		dataCenterForGUI.tianMingLastMode = base.GetComponent<TeldatiaExtenGameItemBase>().num;
	}
}
