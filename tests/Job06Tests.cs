using UnityEngine;
using Xunit;

public class Job06Tests
{
	[Fact]
	public void Job06_PlayLoadsTheGameAndStartsAQuest()
	{
		Harness.StartGame();
		Assert.Contains("AssassinScene", EngineHost.LoadedScenes);
		Assert.Equal("Quest : Kill", Harness.Get<Quest>("Quest").AnimalQuestTitleLabel.text);
		Assert.False(Harness.Get<MenuMainLoop>("MenuMainLoop").MenuScreen);
	}
}
