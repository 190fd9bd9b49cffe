using Xunit;
public class SmokeTests : GameTest
{
    [Fact]
    public void Start() { ToMenu(); Assert.Equal("GameMenu", UnityEngine.Application.loadedLevelName); }
}
