/// <summary>
/// GUI store update vip.
/// </summary>
public class GUIStoreUpdateVip : GUICommandBase
{
    public GUIStoreUpdateVip(IGUICommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    #region implemented abstract members of GUICommandBase
    /// <summary>
    /// Ignores iArgs and broadcasts GUIStoreUpdateVip; Evnenia_Store_Title answers that message by
    /// running DisplayDetail.
    /// </summary>
    public override void Execute(params object[] iArgs)
    {
        TeldatiaModuleManager.Instance.SendMessage(typeof(GUIStoreUpdateVip).ToString(), (int)eMsgCode.GUIStoreUpdateVip);
    }
    #endregion

}
