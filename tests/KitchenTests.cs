/*
 * Drives the kitchen level with text commands and checks the screen each command returns, a string
 * of parts joined by " | ", each opening with its name, such as "orders", "player", "at", "holds",
 * "clock" or "score". Play reopens the level and runs commands, Walk and Use bring the player to a
 * station and press e, and Mix and Brew chain those into whole recipes. Every test reaches the
 * same static state through Kitchen and PlayerControlsScript.Player, so each starts with Play and
 * none run in parallel.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens the kitchen level through the start and plays it with typed commands. The orders
/// come from the stand-in's fixed seed: Forest Draught, Storm Elixir, Forest Draught, Fire Tonic.
/// </summary>
public class KitchenTests
{
    /// <summary>
    /// The whole card as the orders part shows it: the name, then the icons in brackets.
    /// </summary>
    private const string forest_draught = "Forest Draught [Green Essence Icon, Blue Essence Icon, Mushroom Icon]";
    /// <summary>
    /// The colour each test expects of a Triple Flask slot that holds no essence.
    /// </summary>
    private static readonly Color grey = new Color(0.5f, 0.5f, 0.5f);

    private static string Play(params string[] commands)
    {
        // Reopening first means that no test sees another test's state.
        Kitchen.Open();
        // ToArray runs every command, in order, before the last screen is taken; with no commands
        // the result is null.
        return commands.Select(Kitchen.Command).ToArray().LastOrDefault();
    }

    private static string Part(string screen, string name)
    {
        // Matching the name plus a space picks whole names, e.g. "holds" yields "holds Blue
        // Essence #3366FF"; First throws if no part has that name.
        return screen.Split(" | ").First(part => part.StartsWith(name + " "));
    }

    private static string[] Orders(string screen)
    {
        // Drops "orders ", splits the cards on "; " and keeps what comes before " [", so
        // forest_draught becomes "Forest Draught".
        return Part(screen, "orders").Substring("orders ".Length).Split("; ").Select(card => card.Split(" [")[0]).ToArray();
    }

    private static GameObject Station(string name) => Kitchen.stations.First(station => station.name == name);

    /// <summary>
    /// From the start or the front of a station, to the front of the named one, facing it.
    /// </summary>
    private static string Walk(string station)
    {
        // A z beyond 1 means the player stands at a station front, so it first steps half a unit
        // back toward the middle.
        Vector3 from = PlayerControlsScript.Player.transform.position;
        Vector3 to = Station(station).transform.position;
        if (Math.Abs(from.z) > 1)
        {
            Kitchen.Command(from.z > 0 ? "s 0.5" : "w 0.5");
        }
        // The 0.01 tolerance skips the sideways step when the player is already lined up with the
        // station.
        if (Math.Abs(to.x - from.x) > 0.01f)
        {
            // The sideways amount is the x gap divided by 4, so a station 8 units to the right
            // gives "d 2".
            Kitchen.Command((to.x > from.x ? "d " : "a ") + Math.Abs(to.x - from.x) / 4);
        }
        // One second toward the station stops against it, facing it, as "w 1" from the start ends
        // at z 2.20 facing (0, 1).
        return Kitchen.Command(to.z > 0 ? "w 1" : "s 1");
    }

    private static string Use(string station)
    {
        Walk(station);
        return Kitchen.Command("e");
    }

    /// <summary>
    /// Needs empty hands; each essence is fetched and poured in turn, f starts the brew, 5 seconds
    /// finish it and e takes the mixture.
    /// </summary>
    private static void Mix(params string[] essences)
    {
        foreach (string essence in essences)
        {
            Use(essence + " Shelf");
            Use("Triple Flask");
        }
        Kitchen.Command("f");
        Kitchen.Command("wait 5");
        Kitchen.Command("e");
    }

    /// <summary>
    /// The apparatus takes the mixture, then the mushroom, then brews for the same 5 seconds before
    /// e picks up the potion.
    /// </summary>
    private static void Brew(params string[] essences)
    {
        Mix(essences);
        Use("Apparatus");
        Use("Mushroom Shelf");
        Use("Apparatus");
        Kitchen.Command("f");
        Kitchen.Command("wait 5");
        Kitchen.Command("e");
    }

    private static Color[] SlotColours()
    {
        // Reads the flask's slots in child order, taking the first colour when GetColors reports a
        // count of 1 and the default colour otherwise.
        return Station("Triple Flask").transform.Cast<Transform>().Select(slot => slot.GetComponent<ColorManager>()).Where(slot => slot != null)
            .Select(slot => slot.GetColors()).Select(colours => colours.Key == 1 ? colours.Value[0] : default).ToArray();
    }

    [Fact]
    public void PlayBeginsWithAnOrderAndPostsOneEverySevenSecondsUpToFour()
    {
        // One order is posted at once; 7 seconds later the second follows.
        Assert.Equal("orders " + forest_draught, Part(Play("wait"), "orders"));
        Assert.Equal("orders " + forest_draught + "; Storm Elixir [Red Essence Icon, Green Essence Icon, Blue Essence Icon, Mushroom Icon]",
            Part(Kitchen.Command("wait 7"), "orders"));
        // Thirty more seconds would allow more, but the list stops at four.
        Assert.Equal(new[] { "Forest Draught", "Storm Elixir", "Forest Draught", "Fire Tonic" }, Orders(Kitchen.Command("wait 30")));
    }

    [Fact]
    public void WalkingIsBlockedByStationsAndWallsSlidesAlongThemAndTurnsToTheMotion()
    {
        // The Blue Essence Shelf stops the walk at z 2.20.
        Assert.Equal("player (0.00, 2.20) facing (0.00, 1.00) walking", Part(Play("w 1"), "player"));
        // The wall stops x at 5.73 and the player turns toward +x.
        Assert.Equal("player (5.73, 2.20) facing (1.00, 0.00) walking", Part(Kitchen.Command("d 2"), "player"));
        // Pressed against the wall, x stays while z still moves, and facing takes the diagonal.
        Assert.Equal("player (5.73, 3.20) facing (0.71, 0.71) walking", Part(Kitchen.Command("dw 0.25"), "player"));
        // With no keys the state turns to still and the last facing is kept.
        Assert.Equal("player (5.73, 3.20) facing (0.71, 0.71) still", Part(Kitchen.Command("wait"), "player"));
        Assert.Equal("player (4.32, 1.79) facing (-0.71, -0.71) walking", Part(Kitchen.Command("as 0.5"), "player"));
    }

    [Fact]
    public void OnlyTheFacedStationHighlightsAndTakesTheKeys()
    {
        Play("w 1");
        Assert.Equal(new[] { "Blue Essence Shelf" }, Kitchen.stations.Where(station => station.GetComponent<Renderer>().material.GetFloat("_Heighlights") != 0).Select(station => station.name));
        // Stepping back 0.2 leaves no faced station, and the highlight goes with it.
        Assert.Equal("at nothing", Part(Kitchen.Command("s 0.2"), "at"));
        Assert.DoesNotContain(Kitchen.stations, station => station.GetComponent<Renderer>().material.GetFloat("_Heighlights") != 0);
        // With nothing faced, e changes nothing.
        Assert.Equal("holds nothing", Part(Kitchen.Command("e"), "holds"));
        Assert.Equal("at Blue Essence Shelf", Part(Kitchen.Command("w 0.3"), "at"));
        Assert.Equal("holds Blue Essence", Part(Kitchen.Command("e"), "holds"));
    }

    [Fact]
    public void EssenceShelfGivesItsEssenceInItsColourToEmptyHandsOnly()
    {
        Assert.Equal("holds Blue Essence #3366FF", Part(Play("w 1", "e", "wait"), "holds"));
        // A shelf gives nothing to hands that already hold something.
        Assert.Equal("holds Blue Essence #3366FF", Part(Use("Green Essence Shelf"), "holds"));
    }

    [Fact]
    public void MushroomShelfGivesTheModifier()
    {
        Play();
        Assert.Equal("holds Mushroom", Part(Use("Mushroom Shelf"), "holds"));
    }

    [Fact]
    public void TripleFlaskBrewsPouredEssencesIntoAMixtureAndEmptiesItsSlots()
    {
        Play();
        Use("Blue Essence Shelf");
        Use("Triple Flask");
        // The first poured essence fills the first slot; the others stay grey.
        Assert.Equal(new[] { new Color(0.2f, 0.4f, 1), grey, grey }, SlotColours());
        Use("Green Essence Shelf");
        Use("Triple Flask");
        Kitchen.Command("f");
        // Halfway through the 5-second brew the progress shows 0.50.
        Assert.Equal("Triple Flask 0.50", Part(Kitchen.Command("wait 2.5"), "Triple Flask"));
        Kitchen.Command("wait 2.5");
        Kitchen.Command("e");
        // The mixture lists its essences and their colours in pour order.
        Assert.Equal("holds Elemental Mixture (Blue Essence, Green Essence) #3366FF #33CC4C", Part(Kitchen.Command("wait"), "holds"));
        Assert.Equal(new[] { grey, grey, grey }, SlotColours());
        // A second e while holding the mixture keeps it.
        Assert.Equal("holds Elemental Mixture (Blue Essence, Green Essence) #3366FF #33CC4C", Part(Kitchen.Command("e"), "holds"));
    }

    [Fact]
    public void ApparatusBrewsTheMixtureAndTheMushroomIntoAPotion()
    {
        Play();
        Mix("Blue Essence", "Green Essence");
        Use("Apparatus");
        Use("Mushroom Shelf");
        Use("Apparatus");
        Transform mushroom_spawn = Station("Apparatus").transform.Cast<Transform>().First(child => child.gameObject.name == "Mushroom Spawn");
        // The placed mushroom shows as the only child of Mushroom Spawn.
        Assert.True(mushroom_spawn.Cast<Transform>().Single().gameObject.activeInHierarchy);
        Kitchen.Command("f");
        Assert.Equal("Apparatus 0.50", Part(Kitchen.Command("wait 2.5"), "Apparatus"));
        Kitchen.Command("wait 2.5");
        Kitchen.Command("e");
        Assert.Equal("holds Complete Potion (Blue Essence, Green Essence, Mushroom) #3366FF #33CC4C", Part(Kitchen.Command("wait"), "holds"));
    }

    [Fact]
    public void FireplaceEmptiesTheHands()
    {
        Play("w 1", "e");
        Assert.Equal("holds nothing", Part(Use("Fireplace"), "holds"));
    }

    [Fact]
    public void PortalSellsAPotionForTheFirstMatchingOrder()
    {
        Play();
        Brew("Blue Essence", "Green Essence");
        string screen = Use("Selling Portal");
        // Selling the potion scores one point, shown in five digits, and removes the first Forest
        // Draught while the later one stays.
        Assert.Equal("score 00001", Part(screen, "score"));
        Assert.Equal("holds nothing", Part(screen, "holds"));
        Assert.Equal(new[] { "Storm Elixir", "Forest Draught", "Fire Tonic" }, Orders(screen));
    }

    [Fact]
    public void PortalKeepsAPotionWhoseCountOrIngredientsMatchNoOrder()
    {
        Play();
        Brew("Red Essence", "Blue Essence");
        // Red and Blue match no order's ingredients, so the potion stays in hand.
        Assert.StartsWith("holds Complete Potion (Red Essence, Blue Essence, Mushroom)", Part(Use("Selling Portal"), "holds"));
        Use("Fireplace");
        Brew("Blue Essence");
        string screen = Use("Selling Portal");
        // A single essence plus the mushroom matches no order's count either.
        Assert.StartsWith("holds Complete Potion (Blue Essence, Mushroom)", Part(screen, "holds"));
        Assert.Equal("score 00000", Part(screen, "score"));
    }

    [Fact]
    public void ClockRunsDownToGameOverWithTheScoreAndNoMoreOrders()
    {
        // The clock shows the time left as a fraction, half after 90 seconds.
        Assert.Equal("clock 0.50", Part(Play("wait 90"), "clock"));
        Kitchen.Command("wait 60");
        Brew("Blue Essence", "Green Essence");
        Use("Selling Portal");
        string screen = Kitchen.Command("wait 10");
        Assert.Equal("clock 0.00", Part(screen, "clock"));
        Assert.EndsWith(" | Score : 1", screen);
        // At game over the final score is appended and no order is posted after the sale.
        Assert.Equal(3, Orders(screen).Length);
    }

    [Fact]
    public void AfterGameOverKeysDoNothingAndNoBrewStarts()
    {
        Play();
        Use("Blue Essence Shelf");
        Use("Triple Flask");
        Use("Green Essence Shelf");
        Walk("Triple Flask");
        // The time runs out here, while the player holds Green Essence in front of the flask.
        string over = Kitchen.Command("wait 180");
        // Movement, e and f no longer act: the position stays and no brew progress appears.
        Assert.Equal(Part(over, "player"), Part(Kitchen.Command("s 0.5"), "player"));
        Assert.Equal("holds Green Essence #33CC4C", Part(Kitchen.Command("e"), "holds"));
        Assert.DoesNotContain("| Triple Flask ", Kitchen.Command("f"));
    }

    [Fact]
    public void RestartLoadsTheLevelAnewWithANewPlayer()
    {
        Play("wait 181");
        PlayerControlsScript old_player = PlayerControlsScript.Player;
        string screen = Kitchen.Command("restart");
        // Restart brings a new player, a full clock, the first order alone and no score line.
        Assert.NotSame(old_player, PlayerControlsScript.Player);
        Assert.Equal("clock 1.00", Part(screen, "clock"));
        Assert.Equal("orders " + forest_draught, Part(screen, "orders"));
        Assert.DoesNotContain("Score :", screen);
        Assert.Equal("at Blue Essence Shelf", Part(Kitchen.Command("w 1"), "at"));
    }

    [Fact]
    public void TripleFlaskRefusesRepeatsAndNonEssencesAndGivesTheMixtureToEmptyHands()
    {
        Play();
        Walk("Triple Flask");
        // f on an empty flask starts no brew.
        Assert.DoesNotContain("| Triple Flask ", Kitchen.Command("f"));
        Use("Blue Essence Shelf");
        Use("Triple Flask");
        Use("Blue Essence Shelf");
        // An essence already in the flask is refused and stays in hand.
        Assert.Equal("holds Blue Essence #3366FF", Part(Use("Triple Flask"), "holds"));
        Use("Fireplace");
        Use("Mushroom Shelf");
        Assert.Equal("holds Mushroom", Part(Use("Triple Flask"), "holds"));
        Kitchen.Command("f");
        Kitchen.Command("wait 5");
        // A brew of one essence still runs, but e gives nothing to hands holding the mushroom.
        Assert.Equal("holds Mushroom", Part(Kitchen.Command("e"), "holds"));
        Use("Fireplace");
        Assert.Equal("holds Elemental Mixture (Blue Essence)", Part(Use("Triple Flask"), "holds"));
    }

    [Fact]
    public void ApparatusTakesAMixtureThenTheMushroomAndBrewsOnlyWithBoth()
    {
        Play();
        Use("Mushroom Shelf");
        // The apparatus refuses the mushroom before a mixture is placed.
        Assert.Equal("holds Mushroom", Part(Use("Apparatus"), "holds"));
        Use("Fireplace");
        Use("Blue Essence Shelf");
        Assert.Equal("holds Blue Essence #3366FF", Part(Use("Mushroom Shelf"), "holds"));
        // The mushroom shelf and the apparatus both leave a raw essence in hand.
        Assert.Equal("holds Blue Essence #3366FF", Part(Use("Apparatus"), "holds"));
        Use("Fireplace");
        Mix("Blue Essence");
        Use("Apparatus");
        // A mixture without the mushroom is not enough for f to start a brew.
        Assert.DoesNotContain("| Apparatus ", Kitchen.Command("f"));
    }
}
