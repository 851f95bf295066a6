/// <summary>
/// Base for the logic commands: it keeps the ILogicCommandRegisterModule given at construction and
/// resolves netManager, dataCenter and AddModule through it on every access, so subclasses always
/// see what that module currently returns.
/// </summary>
public abstract class LogicCommandBase : ICommand {
    private ILogicCommandRegisterModule mCommandRegisterModule;

    public LogicCommandBase(ILogicCommandRegisterModule iCommandRegisterModule) {
        mCommandRegisterModule = iCommandRegisterModule;
    }

    protected INetworkModule netManager {
        get {
            return mCommandRegisterModule.GetNetworkModule();
        }
    }

    protected IDataForLogic dataCenter {
        get {
            return mCommandRegisterModule.GetDataCenter();
        }
    }

    protected T AddModule<T>() where T : LogicBaseModule {
        return mCommandRegisterModule.AddModule<T>();
    }

    abstract public void Execute(params object[] iArgs);
}
