/*
 * Plays the game end to end through Game: each test starts a fresh host, sometimes with saved
 * PlayerPrefs values, walks the scenes with ToCars and ToRun, and feeds frames, swipes, keys,
 * contacts and button presses. It then checks what the host prints, the buttons of the last frame
 * with their colours, object lines, saved values and static fields read by reflection. UpgradeAll
 * serves the skill test; EndScreen plays a run to the crash screen.
 */
using System.Collections;
using System.Linq;
using Xunit;

// One test a job of the game, played from the host's scenes with its commands.
public class JobTests
{
    /// <summary>
    /// Colours as Color32 prints them. Red marks a price the gold doesn't cover and the upgrade
    /// button at the top level, and Green marks a price the gold covers.
    /// </summary>
    private const string Lit = "RGBA(0, 175, 125, 255)";
    private const string Red = "RGBA(255, 0, 0, 255)";
    private const string Green = "RGBA(0, 255, 0, 255)";

    /// <summary>
    /// Button texts only, with the colour after the bar dropped; an untitled button gives an empty
    /// string.
    /// </summary>
    private static string[] Texts(Game game) => game.Buttons.Select(b => b.Split('|')[0]).ToArray();

    // Opens a skill and buys each level up to the top; the pips light one a purchase.
    internal static void UpgradeAll(Game game, string skill, int[] prices, int firstAchievement)
    {
        // Buttons reads what the last frame drew, so a frame is run after each press before the
        // buttons or objects are checked.
        game.Press(skill);
        game.Do("frames 1");
        for (int i = 0; i < 4; i++)
        {
            game.Press("Upgrade");
            game.Do("frames 2");
            Assert.Contains("$ " + prices[i] + "|" + Green, game.Buttons);
            // Buying level i reports achievement firstAchievement + i in two digits: for star, 1
            // gives achievement_01 up to achievement_04.
            Assert.Contains($"social: achievement achievement_{firstAchievement + i:00} 100%", game.Press("$ " + prices[i]));
            game.Do("frames 2");
            // After the purchase with index i, exactly i + 1 of pips 1 to 4 end in the lit colour.
            Assert.Equal(i + 1, Enumerable.Range(1, 4).Count(p => game.Object("SkillsTable(Clone)/pip" + p).EndsWith(Lit)));
        }
        Assert.EndsWith(Red, game.Object("SkillsTable(Clone)/update"));
    }

    [Fact]
    public void Menu_LogoShowsPlayAndRatingAndPlayOpensCarSelection()
    {
        var game = new Game();
        game.Do("frames 2");
        // The logo screen draws an untitled button, which ToCars presses, and Rating.
        Assert.Equal(new[] { "", "Rating" }, Texts(game));
        game.Press("");
        game.Do("frames 3");
        // With no saved gold, car selection shows "$ 0", Play and the four skills.
        Assert.Equal(new[] { "$ 0", "Play", "star", "magnet", "rip", "x2" }, Texts(game));
        Assert.NotNull(game.Object("SkillsTable(Clone)"));
        Assert.Null(game.Object("RangButton(Clone)"));
    }

    [Fact]
    public void CarSelection_SwipesThroughFiveCarsWithLocks()
    {
        // Activ_2_car=1 unlocks car 2, so car 0 and car 2 show no lock and car 1 does.
        var game = new Game("Activ_2_car=1").ToCars();
        Assert.Null(game.Object("CarTable(Clone)/lock"));
        game.Do("swipe left");
        Assert.Contains("car1", game.Object("CarTable(Clone)/car"));
        Assert.NotNull(game.Object("CarTable(Clone)/lock"));
        game.Do("swipe left");
        Assert.Contains("car2", game.Object("CarTable(Clone)/car"));
        Assert.Null(game.Object("CarTable(Clone)/lock"));
        // From car2, three lefts and one right land on car3, so swiping left past the last car
        // keeps car 4.
        game.Do("swipe left\nswipe left\nswipe left\nswipe right");
        Assert.Contains("car3", game.Object("CarTable(Clone)/car"));
    }

    [Fact]
    public void BuyCar_UnlocksAndChargesOnceOrLeavesThePanelOpen()
    {
        // Gold 150 buys car 1 for 100 once: the coin sound plays, achievement 13 is reported, gold
        // drops to 50 and Activ_1_car is saved as 1.
        var game = new Game("Gold=150").ToCars();
        game.Do("swipe left");
        game.Press("Play");
        game.Do("frames 2");
        string said = game.Press("$ 100");
        Assert.Contains("sound: coin", said);
        Assert.Contains("social: achievement achievement_13 100%", said);
        Assert.Equal(50, game.Saved("Gold"));
        Assert.Equal(1, game.Saved("Activ_1_car"));
        game.Do("frames 2");
        Assert.Null(game.Object("CarTable(Clone)/lock"));
        Assert.Null(game.Object("BuyTable(Clone)"));

        // Car 2 costs 200, more than the 50 left, so its price is red and pressing it does
        // nothing: there is no sound, the gold is unchanged and the panel stays open until Escape
        // closes it.
        game.Do("swipe left");
        game.Press("Play");
        game.Do("frames 2");
        Assert.Contains("$ 200|" + Red, game.Buttons);
        Assert.DoesNotContain("sound", game.Press("$ 200"));
        game.Do("frames 2");
        Assert.Equal(50, game.Saved("Gold"));
        Assert.NotNull(game.Object("BuyTable(Clone)"));
        game.Do("key esc\nframes 2");
        Assert.Null(game.Object("BuyTable(Clone)"));
        Assert.Contains("Play", Texts(game));
    }

    [Fact]
    public void Skills_UpgradeStarToTheTop()
    {
        var game = new Game("Gold=1000").ToCars();
        UpgradeAll(game, "star", new[] { 10, 20, 40, 80 }, 1);
        // Four purchases leave ListStarBuy at 6 and gold at 1000 - (10 + 20 + 40 + 80) = 850.
        Assert.Equal(6, game.Saved("ListStarBuy"));
        Assert.Equal(850, game.Saved("Gold"));
        // Each skill keeps its own level: magnet shows no lit pip and no red button, while star
        // reopens at the top.
        game.Do("key esc");
        game.Press("magnet");
        game.Do("frames 1");
        Assert.DoesNotContain(Lit, game.Object("SkillsTable(Clone)/pip1"));
        Assert.DoesNotContain(Red, game.Object("SkillsTable(Clone)/update"));
        game.Do("key esc");
        game.Press("star");
        game.Do("frames 1");
        Assert.EndsWith(Lit, game.Object("SkillsTable(Clone)/pip4"));
        Assert.EndsWith(Red, game.Object("SkillsTable(Clone)/update"));
    }

    [Fact]
    public void Escape_ClosesSkillThenLeavesCarSelectionThenQuits()
    {
        var game = new Game().ToCars();
        // Escape steps back one level each time: from an open skill to car selection, then to the
        // logo, with the car table gone after two frames, then out of the app.
        game.Press("magnet");
        game.Do("frames 1");
        Assert.Equal(new[] { "$ 0", "Upgrade" }, Texts(game));
        game.Do("key esc");
        Assert.Contains("magnet", Texts(game));
        game.Do("key esc\nframes 2");
        Assert.Equal(new[] { "", "Rating" }, Texts(game));
        Assert.Null(game.Object("CarTable(Clone)"));
        Assert.Contains("quit", game.Do("key esc"));
    }

    [Fact]
    public void StartRun_RollsTheBufsWithTheCarBonus()
    {
        // With car 1 unlocked and chosen and star and magnet both at 8, the run starts with the
        // star buf and the magnet on.
        var game = new Game("Activ_1_car=1", "ListStarBuy=8", "ListMagniteBuy=8").ToCars();
        game.Do("swipe left");
        // Last holds the output of ToRun's 30 frames, in which scene 1 loads.
        Assert.Contains("scene 1", game.ToRun().Last);
        Assert.True((bool)game.Get("Move", "FirstStarBuf"));
        Assert.True((bool)game.Get("Magnite", "IsStarted"));
        Assert.Contains("car1", game.Object("player/car"));
        Assert.Equal(4, game.Buttons.Length);
    }

    [Fact]
    public void Drive_RoadIsColouredSteeringStaysInsideAndEscapePauses()
    {
        var game = new Game().ToCars().ToRun();
        // The road takes the shifting colour this frame or the last, whichever script runs first.
        string Colour(string path) => game.Object(path).Split(" RGBA").Last();
        string before = Colour("texture");
        game.Do("frames 1");
        Assert.Contains(Colour("collection/start"), new[] { before, Colour("texture") });
        Assert.NotEqual("RGBA(255, 255, 255, 255)", before);
        // Holding left for 60 frames leaves the player near x = -3.
        game.Do("hold left 60");
        Assert.InRange(game.Position("player")[0], -3.1f, -2.9f);
        // While paused, the score in the second button stays the same over 60 frames; pressing
        // Pause resumes play and the score changes.
        game.Do("key esc");
        string score = game.Buttons[1];
        Assert.Equal("Pause", Texts(game)[2]);
        game.Do("frames 60");
        Assert.Equal(score, game.Buttons[1]);
        game.Press("Pause");
        game.Do("frames 60");
        Assert.NotEqual(score, game.Buttons[1]);
    }

    [Fact]
    public void ScoreAndStars_DoubledScoreStarsAndStarBuf()
    {
        var game = new Game("ListDoubleBuy=9", "ListStarBuy=9").ToCars().ToRun();
        // Splitting on " star " gives one part more than there are star lines, so a drop of one
        // after the s1 contact means that star is gone.
        int stars = game.Do("objects").Split(" star ").Length;
        game.Do("contact player/car OnTriggerEnter2D s1");
        Assert.Equal(stars - 1, game.Do("objects").Split(" star ").Length);
        Assert.StartsWith("Star 1|", game.Buttons[0]);
        // 800 more frames bring the count from 1 to 51 and the score to between 100 and 110.
        game.Do("frames 800");
        Assert.StartsWith("Star 51|", game.Buttons[0]);
        Assert.InRange((float)game.Get("Coll", "score"), 100, 110);
    }

    [Fact]
    public void Enemy_SpeedsUpAndLaysTenPieces()
    {
        var game = new Game().ToCars().ToRun();
        // An enemy contact sets Move.speed to 7.5 and places four of road1 to road14 at x = -20.
        game.Do("contact player/car OnTriggerEnter2D enemy");
        Assert.Equal(7.5f, (float)game.Get("Move", "speed"));
        Assert.Equal(4, Enumerable.Range(1, 14).Count(i => game.Object("collection/road" + i).StartsWith("(-20.0")));
    }

    [Fact]
    public void Magnet_PullsStarsAndTheNextRoadPutsThemBack()
    {
        var game = new Game("ListMagniteBuy=9").ToCars().ToRun();
        // A star line whose z reads 0.0 is a pulled star; after 120 frames with magnet at 9 there
        // is at least one.
        game.Do("frames 120");
        Assert.Contains(", 0.0) star", game.Do("objects"));
        // Each entry of starts1 keeps the pulled star and, in vector, the local position it is
        // checked against.
        var pulled = ((IList)game.Get("Magnite", "starts1")).Cast<object>().ToList();
        // An enemy contact must clear every pulled star from z = 0 and give each its vector back
        // as localPosition.
        game.Do("contact player/car OnTriggerEnter2D enemy");
        Assert.DoesNotContain(", 0.0) star", game.Do("objects"));
        object Field(object o, string name) => o.GetType().GetField(name).GetValue(o);
        object Transform(object star) => Field(star, "star").GetType().GetProperty("transform").GetValue(Field(star, "star"));
        Assert.All(pulled, star => Assert.Equal(Field(star, "vector"), Field(Transform(star), "localPosition")));
    }

    [Fact]
    public void Crash_SavesBestShowsAdAndEndScreen()
    {
        var game = new Game().ToCars().ToRun();
        game.Do("frames 120");
        // The crash prints the interstitial call and saves Best as the score truncated to an int,
        // above zero after 120 frames; 30 frames later scene 2 loads.
        Assert.Contains("java: ad.Interstitial.showInterstitial()", game.Do("contact player/car OnCollisionEnter2D"));
        Assert.Equal((int)(float)game.Get("Coll", "score"), game.Saved("Best"));
        Assert.True(game.Saved("Best") > 0);
        Assert.Contains("scene 2", game.Do("frames 30"));
    }

    [Fact]
    public void Crash_WithRipBufReviveResumesWithCollidersBackOn()
    {
        // With rip at 9, the crash shows no ad and instead a revive object with a single untitled
        // black button.
        var game = new Game("ListRipBuy=9").ToCars().ToRun();
        Assert.DoesNotContain("java:", game.Do("contact player/car OnCollisionEnter2D"));
        Assert.NotNull(game.Object("revive(Clone)"));
        Assert.Equal("|RGBA(0, 0, 0, 255)", game.Buttons.Single());
        // Pressing it resumes play at once with start's collider off. Two frames later the car is
        // back at (0, -2.5, 0) with rotation w = 1, the collider is on and the revive object is
        // gone.
        game.Press("");
        Assert.True((bool)game.Get("Coll", "IsPlayingGame"));
        Assert.EndsWith("collider off", game.Object("collection/start/colider"));
        game.Do("frames 2");
        // The first 16 characters are the position alone: "(0.0, -2.5, 0.0)".
        Assert.Equal("(0.0, -2.5, 0.0)", game.Object("player/car").Substring(0, 16));
        // The test has no compile-time reference to the game's types, so the car's transform is
        // read through dynamic.
        dynamic car = game.Call("UnityEngine.GameObject", "Find", "player/car");
        Assert.Equal(1f, (float)car.transform.rotation.w);
        Assert.DoesNotContain("collider off", game.Object("collection/start/colider"));
        Assert.Null(game.Object("revive(Clone)"));
    }

    /// <summary>
    /// Plays a run to the end screen: 60 frames, the s1 and s2 contacts, a collision, then 30
    /// frames for scene 2 to load.
    /// </summary>
    private static Game EndScreen(params string[] saved)
    {
        var game = new Game(saved).ToCars().ToRun();
        game.Do("frames 60\ncontact player/car OnTriggerEnter2D s1\ncontact player/car OnTriggerEnter2D s2\ncontact player/car OnCollisionEnter2D\nframes 30");
        return game;
    }

    [Fact]
    public void EndScreen_AddsStarsAndOffersRetryMenuAndLeaderboard()
    {
        var game = EndScreen("Gold=5");
        // The two contacts raise gold from 5 to 7.
        Assert.Equal(7, game.Saved("Gold"));
        Assert.StartsWith("Money ", game.Buttons[0]);
        game.Do("frames 400");
        int best = game.Saved("Best");
        // After 400 frames Best and Score match, followed by three untitled buttons: the fifth
        // signs in and shows the leaderboard, and the third restarts in scene 1.
        Assert.Equal(new[] { "Best " + best, "Score " + best, "", "", "" }, Texts(game));
        string said = game.Do("press 5");
        Assert.Contains("social: signed in", said);
        Assert.Contains("leaderboard leaderboard_best: " + best, said);
        Assert.Contains("scene 1", game.Do("press 3\nframes 30"));
        // The fourth button, pressed on a fresh end screen, returns to car selection, where Play
        // comes after the skills.
        game = EndScreen();
        game.Do("frames 400\npress 4\nframes 30");
        Assert.Equal(new[] { "$ 2", "star", "magnet", "rip", "x2", "Play" }, Texts(game));
    }

    [Fact]
    public void FirstMenu_RatingSignsInOnceAndShowsTheLeaderboard()
    {
        var game = EndScreen();
        // Signing in through the end screen, then going to car selection and back to the logo,
        // keeps the sign-in, so Rating shows the leaderboard without signing in again.
        game.Do("frames 400\npress 5\npress 4\nframes 30\nkey esc\nframes 2");
        string said = game.Press("Rating");
        Assert.DoesNotContain("signed in", said);
        Assert.Contains("leaderboard leaderboard_best: " + game.Saved("Best"), said);
    }

    [Fact]
    public void Scenery_OneBackgroundAndBlocksExtendedFromBlock0()
    {
        Game game = null;
        for (int run = 0; run < 8; run++)
        {
            game = new Game().ToCars().ToRun();
            // Each of eight fresh runs shows exactly one of the three backgrounds.
            Assert.Single(new[] { "bg", "bg1", "bg2" }, b => game.Object("generation/" + b) != null);
        }
        // The y of each block line, taken as the second number of its position.
        string blocks() => string.Join(",", game.Do("objects").Split('\n').Where(l => l.StartsWith("block") || l.StartsWith("Block0")).Select(l => l.Split(", ")[1]));
        // Eleven blocks sit 20 apart, from y 4 to 204.
        Assert.Equal("4.0,24.0,44.0,64.0,84.0,104.0,124.0,144.0,164.0,184.0,204.0", blocks());
        // Entering Block0's trigger adds ten blocks at y 24 to 204 after the existing ones, so the
        // list ends with 204 and then those ten values.
        game.Do("contact Block0(Clone) OnTriggerEnter");
        Assert.EndsWith(",204.0,24.0,44.0,64.0,84.0,104.0,124.0,144.0,164.0,184.0,204.0", blocks());
    }
}
