/// <summary>
/// A command that CommandSystem runs by its registered name.
/// </summary>
public interface ICommand
{
	void Execute(params object[] iArgs);
}
