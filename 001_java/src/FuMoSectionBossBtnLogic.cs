/*
 * When pressed, stores this button's selectNumber in SafeManager under FuMo_SelectBoss.
 */
using UnityEngine;

public class FuMoSectionBossBtnLogic : ButtonCustomLogic
{
    public int selectNumber;

    public FuMoSectionBossBtnLogic() { }

    public override void CustomLogic(params object[] iArgs)
    {
        SafeManager.Instance.Set("FuMo_SelectBoss", selectNumber);
    }
}
