using Xunit;

public class HomeTests : PlayerTest
{
    [Fact]
    public void StartShowsTheHomeScreen()
    {
        Assert.True(Shown("Canvas/baseHome"));
        Assert.True(Shown("baseHome/bbTop"));
        Assert.False(Shown("baseHome/bbGame"));
        Assert.False(Shown("baseHome/bbRule"));
        Assert.False(Shown("Canvas/baseRule"));
        Assert.False(Shown("Canvas/baseJsk"));
        Assert.False(Shown("Canvas/baseKana"));
        Assert.Equal("00_home", Channels[0].clip.name);
        Assert.Contains("bgm: 00_home", p.Do("show"));
    }
}
