// Stand-in for the Unity player: plays the game's first scene ("ToGameManagerScene", then "GameManager").
using System;

namespace UnityPlayer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// The scene's behaviour is looked up by name: until it is built, there is nothing to play.
			Type gameManager = Type.GetType("GameManager, Game");
			if (gameManager == null)
			{
				Console.WriteLine("UnityPlayer: scene GameManager: class GameManager is not built yet; nothing to play.");
				return 0;
			}
			Console.WriteLine("UnityPlayer: scene GameManager found.");
			return 0;
		}
	}
}
