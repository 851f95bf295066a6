/// <summary>
/// Command base whose netManager is null unless it is given to the constructor or set by a
/// subclass.
/// </summary>
public abstract class PORPGCommand : ICommand {

    protected INetworkModule netManager;

    public PORPGCommand() {
    }

    public PORPGCommand(INetworkModule iNetManager) {
        netManager = iNetManager;
    }

    abstract public void Execute(params object[] iArgs);
}
