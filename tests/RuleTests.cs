/*
 * Tests drive a Game harness through typed commands, button presses, reflective reads and writes
 * of named component fields, and its saved values, checking the rules the jobs rest on: car
 * bonuses to skill rolls, skill upgrade steps and prices, buying while a locked car is shown,
 * score rate, road layout after starts and relays, road colour stepping, and the revive timeout.
 * Each test builds a fresh Game, so no state passes between tests.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The rules the jobs rest on.
public class RuleTests
{
    // Level 8 triggers 8 times in 9; the car's bonus makes it 9, always.
    [Theory]
    [InlineData(0, "")]
    [InlineData(1, "star magnet")]
    [InlineData(2, "magnet rip")]
    [InlineData(3, "star rip")]
    [InlineData(4, "rip x2")]
    public void CarBonus_RaisesTwoBufsForTheRollOnly(int car, string bonus)
    {
        // All four cars start unlocked and every skill sits at level 8.
        var game = new Game("Activ_1_car=1", "Activ_2_car=1", "Activ_3_car=1", "Activ_4_car=1",
            "ListStarBuy=8", "ListMagniteBuy=8", "ListRipBuy=8", "ListDoubleBuy=8").ToCars();
        // Each left swipe moves the shown car one place, so car 2 needs two swipes.
        for (int i = 0; i < car; i++) game.Do("swipe left");
        game.Press("Play");
        // Each entry pairs a label with the component and field read to see whether that buf
        // fired.
        var bufs = new[] { ("star", "Move", "FirstStarBuf"), ("magnet", "Magnite", "IsStarted"), ("rip", "Move", "ThirdRepicBuf"), ("x2", "Move", "FourthDoubleBuf") };
        bool[] always = { true, true, true, true };
        // AND-ing over 200 rolls leaves a flag true only if the buf fired on every roll; at 8 in 9
        // that chance is about (8/9)^200, near zero.
        for (int roll = 0; roll < 200; roll++)
        {
            game.Call("Move", "SetPropertyCurrentCar");
            for (int b = 0; b < 4; b++) always[b] &= (bool)game.Get(bufs[b].Item2, bufs[b].Item3);
        }
        // Car 0 keeps no flag, and joining nothing gives the empty string.
        Assert.Equal(bonus, string.Join(" ", bufs.Where((b, i) => always[i]).Select(b => b.Item1)));
        // Every stored level is still 8, so the bonus touches only the roll.
        Assert.All(((IList)game.Get("Move", "buflist")).Cast<object>(), b => Assert.Equal(8, b.GetType().GetField("Level").GetValue(b)));
    }

    [Theory]
    [InlineData("magnet", "ListMagniteBuy", new[] { 15, 30, 60, 120 }, 5)]
    [InlineData("rip", "ListRipBuy", new[] { 20, 40, 80, 160 }, 9)]
    [InlineData("x2", "ListDoubleBuy", new[] { 25, 50, 100, 200 }, 13)]
    public void SkillLevels_StepAndReportTheirOwnAchievements(string skill, string level, int[] prices, int firstAchievement)
    {
        var game = new Game("Gold=1000").ToCars();
        JobTests.UpgradeAll(game, skill, prices, firstAchievement);
        // Four purchases leave the saved level at 6 and take their sum from the gold, e.g. 1000 -
        // 225 = 775 for magnet.
        Assert.Equal(6, game.Saved(level));
        Assert.Equal(1000 - prices.Sum(), game.Saved("Gold"));
    }

    [Fact]
    public void SkillBoughtWithALockedCarShown_ChargesOnceAndLeavesTheCar()
    {
        var game = new Game("Gold=200").ToCars();
        game.Do("swipe left");
        game.Press("star");
        game.Do("frames 1");
        game.Press("Upgrade");
        game.Do("frames 2");
        // With car 1 shown and still locked, the $10 star upgrade reports no achievement_13, takes
        // 10 gold once and keeps the car at 0.
        Assert.DoesNotContain("achievement_13", game.Press("$ 10"));
        Assert.Equal(190, game.Saved("Gold"));
        Assert.Equal(0, game.Saved("Activ_1_car"));
    }

    [Fact]
    public void Score_RisesEveryQuarterSecondAndGivesNoStarsWithoutTheStarBuf()
    {
        var game = new Game().ToCars().ToRun();
        float score = (float)game.Get("Coll", "score");
        game.Do("frames 60");
        // Sixty frames add four points, one per 15 frames.
        Assert.Equal(score + 4, (float)game.Get("Coll", "score"));
        game.Do("frames 1500");
        Assert.StartsWith("Star 0|", game.Buttons[0]);
    }

    /// <summary>
    /// Takes road pieces from..to, keeps those at x 0 (laid) or not, and returns their rounded y
    /// offsets sorted, so shuffled order does not matter.
    /// </summary>
    private static float[] Ys(Game game, float road, int from, int to, bool laid) =>
        Enumerable.Range(from, to - from + 1).Select(i => game.Position("collection/road" + i)).Where(p => (p[0] == 0) == laid)
            .Select(p => (float)Math.Round(p[1] - road)).OrderBy(y => y).ToArray();

    [Fact]
    public void Roads_TwoShuffledHalvesThenTenOfFourteen()
    {
        var game = new Game().ToCars().ToRun();
        float road = game.Position("collection")[1];
        Assert.Equal(0, Math.Round(game.Position("collection/start")[1] - road));
        // Pieces are 13 apart: 1 to 5 fill 13..65 and 6 to 10 fill 78..130, while 11 to 14 stay
        // unlaid and the end lands at 11 × 13 = 143.
        Assert.Equal(new float[] { 13, 26, 39, 52, 65 }, Ys(game, road, 1, 5, true));
        Assert.Equal(new float[] { 78, 91, 104, 117, 130 }, Ys(game, road, 6, 10, true));
        Assert.Empty(Ys(game, road, 11, 14, true));
        Assert.Equal(143, Math.Round(game.Position("collection/end")[1] - road));
        game.Do("contact player/car OnTriggerEnter2D enemy");
        // Laid again where the road now is: the start under the car's world origin.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i * 13f), Ys(game, 0, 1, 14, true));
        Assert.Equal(143, Math.Round(game.Position("collection/end")[1]));
    }

    [Fact]
    public void RoadColour_StepsOneAChannelTowardTheTarget()
    {
        var game = new Game().ToCars().ToRun();
        int[] Rgb(string s) => Regex.Match(s, @"RGBA\((\d+), (\d+), (\d+)").Groups.Values.Skip(1).Select(g => int.Parse(g.Value)).ToArray();
        // Halfway between the colours, so every channel moves.
        object colour = game.Get("GetTexture", "CurrentColor");
        // The channels are set on the fetched object, then written back by Set.
        foreach (string channel in new[] { "r", "g", "b" }) colour.GetType().GetField(channel).SetValue(colour, (byte)128);
        game.Set("GetTexture", "CurrentColor", colour);
        int[] before = { 128, 128, 128 };
        game.Do("frames 1");
        int[] after = Rgb(game.Object("texture"));
        int[] target = Rgb(game.Get("GetTexture", "TargetColor").ToString());
        // Each channel moves one toward the target, e.g. 128 toward 200 gives 129, and a channel
        // already on target stays.
        Assert.Equal(before.Select((c, i) => c + Math.Sign(target[i] - c)), after);
    }

    [Fact]
    public void ReviveOffer_EndsTheRunWhenNotTakenInSixSeconds()
    {
        var game = new Game("ListRipBuy=9").ToCars().ToRun();
        game.Do("contact player/car OnCollisionEnter2D");
        // The scene change comes between 340 and 400 frames after the crash, which brackets 360.
        Assert.DoesNotContain("scene 2", game.Do("frames 340"));
        Assert.Contains("scene 2", game.Do("frames 60"));
    }
}
