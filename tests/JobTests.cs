using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens the kitchen level through the start and plays it with typed commands.
/// </summary>
public class JobTests
{
    private static string Play(params string[] commands)
    {
        Kitchen.Open();
        return commands.Select(Kitchen.Command).LastOrDefault();
    }

    private static string Part(string screen, string name)
    {
        return screen.Split(" | ").First(part => part.StartsWith(name + " "));
    }

    [Fact]
    public void PlayBeginsWithAnOrderAndPostsOneEverySevenSecondsUpToFour()
    {
        const string forest = "Forest Draught [Green Essence Icon, Blue Essence Icon, Mushroom Icon]";
        Assert.Equal("orders " + forest, Part(Play("wait"), "orders"));
        Assert.Equal("orders " + forest + "; Storm Elixir [Red Essence Icon, Green Essence Icon, Blue Essence Icon, Mushroom Icon]", Part(Kitchen.Command("wait 7"), "orders"));
        Assert.Equal(4, Part(Kitchen.Command("wait 30"), "orders").Split("; ").Length);
    }
}
