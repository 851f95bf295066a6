/// <summary>
/// Abstract base for GUI commands: it keeps the register module given at construction, and on each
/// access it fetches that module's data center or adds a GUIBaseModule subtype, while subclasses
/// implement Execute.
/// </summary>
public abstract class GUICommandBase : ICommand
{
    private IGUICommandRegisterModule mCommandRegisterModule;

    public GUICommandBase(IGUICommandRegisterModule iCommandRegisterModule)
    {
        this.mCommandRegisterModule = iCommandRegisterModule;
    }

    public abstract void Execute(params object[] iArgs);

    protected IDataForGUI dataCenter
    {
        get
        {
            return mCommandRegisterModule.GetDataCenter();
        }
    }

    protected T AddModule<T>() where T : GUIBaseModule
    {
        return mCommandRegisterModule.AddModule<T>();
    }
}
