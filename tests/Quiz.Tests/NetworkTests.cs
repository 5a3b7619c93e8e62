using System.Reflection;
using Xunit;

public class NetworkTests
{
    static void Reply(string text)
    {
        // Get_Data parses the private static data_return, so each test writes its reply text there
        // by reflection.
        typeof(network).GetField("data_return", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, text);
    }

    [Fact]
    public void Get_Data_takes_the_first_part_that_holds_the_key()
    {
        Reply("ok=1&user_id=17&count=2");
        Assert.Equal("1", network.Get_Data("ok="));
        Assert.Equal("17", network.Get_Data("user_id="));
        Assert.Equal("", network.Get_Data("error="));
        // a longer key that ends in the searched one comes first: it wins
        Reply("max_gameday=9&gameday=3");
        Assert.Equal("9", network.Get_Data("gameday="));
    }
}
