using Xunit;

public class BootTests
{
    [Fact]
    public void BootLoadsTheTablesAndShowsTheTitleScreen()
    {
        GameHost.Boot();
        GameHost.RunUntil(() => GameHost.Scene == "Cover");
        Assert.Equal(4, GameData.goldData.Count);
        Assert.Equal(GameData.heroData.Count, GameBean.heroBean.Count);
        Assert.NotNull(StartHUD.Instance);
    }
}
