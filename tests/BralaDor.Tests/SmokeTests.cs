using BralaDor.Controllers;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void LevelStarts()
	{
		PlayLevel();
		Assert.Equal(GameState.Game, State);
		Fire();
		Do("hit Enemy1");
		Assert.Equal(1, Game.GetAims());
	}
}
