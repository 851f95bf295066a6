/// <summary>
/// Commands registered by name and run by name; CommandSystem is the implementation.
/// </summary>
public interface ICommandSystem
{
	void Add(string name, ICommand command);
	void Execute(string cmd, params object[] iArgs);
	bool isNotExistCMD(string cmd);
}
