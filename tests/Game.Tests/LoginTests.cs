using Xunit;

public class LoginTests
{
    [Fact]
    public void LoginScreenShowsServerFromServerList()
    {
        GameHost.Boot();
        Assert.Contains("本地服", GameHost.Screen());
    }
}
