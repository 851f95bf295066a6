/// <summary>
/// Gives logic modules the network module, the data center and typed LogicBaseModule registration.
/// </summary>
public interface ILogicCommandRegisterModule
{
    INetworkModule GetNetworkModule();

    IDataForLogic GetDataCenter();

    T AddModule<T>() where T : LogicBaseModule;
}
