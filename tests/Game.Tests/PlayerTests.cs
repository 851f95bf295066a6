using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PlayerTests
	{
		// The start: the player plays ToGameManagerScene, then GameManager, whose licence check refuses here.
		[Fact]
		public void ThePlayersRunEndsAtTheLicenceCheck()
		{
			Engine.Fresh();
			Assert.Equal(0, UnityPlayer.Program.Main(new[] { "--frames", "300" }));
			Assert.True(UnityEngine.StandIn.Player.QuitRequested);
			Assert.Equal(GameManager.FirstSceneName, Application.loadedLevelName);
			Assert.NotNull(Object.FindObjectOfType(typeof(GameManager)));
		}
	}
}
