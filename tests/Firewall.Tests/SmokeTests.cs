using Xunit;

public class SmokeTests
{
	[Fact]
	public void GameStarts()
	{
		Play.Game();
		Assert.Equal("GameScene", UnityEngine.Engine.SceneName);
		Assert.Equal(19, Play.Team(TeamNumber.LeftTeam).HexCount);
	}
}
