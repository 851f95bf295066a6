using UnityEngine;

/// <summary>
/// Quits the game.
/// </summary>
public class ExitGame : ICommand
{
	public ExitGame()
	{
	}

	public void Execute(params object[] iArgs)
	{
		Application.Quit();
	}
}
