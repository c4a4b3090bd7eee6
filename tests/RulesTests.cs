/*
 * Unit tests of the game rules that call the logic directly, without loading scenes. They cover
 * the User level, challenge and failure counts, the JB board layout and time limit, and
 * Card.WhenDrop matching. They also cover the MilaDor geometry helpers and LocalData storage. JB
 * keeps its settings in static fields, so tests set fields such as maxDots and numberCardShow
 * before calling its calculations.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using App;
using JBApp;
using JBData;
using MilaDor;
using PhantomFactory;

public class RulesTests
{
    public RulesTests()
    {
        Host.Fresh();
    }

    [Fact]
    public void TheChallengeFollowsTheLevel()
    {
        // At 3 dots the challenge is 1 to 4 ascending; at 5 dots it is 6 down to 3.
        User user = new User { maxDots = 3 };
        user.GetChallenge();
        Assert.Equal(new List<int> { 1, 2, 3, 4 }, user.challenge);
        user.maxDots = 5;
        user.GetChallenge();
        Assert.Equal(new List<int> { 6, 5, 4, 3 }, user.challenge);
    }

    [Fact]
    public void AWonRoundRaisesTheLevelAndKeepsTheTime()
    {
        User user = Host.Player(2, 2);
        // EndGame returns true for a win. The level rises from 2 to 3, failures reset, and the
        // time is stored as the string "12.5".
        Assert.True(User.EndGame(12.5, false));
        Assert.Equal(3, User.GetUserLastAccess().maxDots);
        Assert.Equal(0, user.numberFailed);
        Assert.Equal(12.5f, user.timeIntervalLast);
        Assert.Equal("12.5", LocalData.GetString(User.KEY_TIME_INTERVAL_STORAGE));
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void AWrongMatchOrTimeOverLosesTheRound(bool matchWrong, bool timeOver)
    {
        // Either way the round is lost: failures go from 0 to 1, the level stays at 2, and the
        // wrong-match count is reset.
        User user = Host.Player(2, 0);
        if (matchWrong)
        {
            User.MatchWrong();
        }
        Assert.False(User.EndGame(5, timeOver));
        Assert.Equal(1, user.numberFailed);
        Assert.Equal(2, user.maxDots);
        Assert.Equal(0, user.numberMatchWrong);
    }

    [Fact]
    public void TheThirdFailureInARowCostsADotAndPopsTheTimeHistory()
    {
        // Two wins take the level from 2 to 4 and record times 3.1 and 2.5. The third time-out in
        // a row drops it to 3, marks the lost dot, and restores the earlier time 3.1.
        User user = Host.Player(2, 0);
        User.EndGame(3.1, false);
        User.EndGame(2.5, false);
        User.EndGame(1, true);
        User.EndGame(1, true);
        Assert.False(user.hasLostDot);
        User.EndGame(1, true);
        Assert.Equal(3, user.maxDots);
        Assert.True(user.hasLostDot);
        Assert.Equal(3.1f, user.timeIntervalLast);
        Assert.Equal("3.1", LocalData.GetString(User.KEY_TIME_INTERVAL_STORAGE));

        // At level 0 a third failure leaves the level at 0 and marks no lost dot.
        User beginner = Host.Player(0, 2);
        User.EndGame(1, true);
        Assert.Equal(0, beginner.maxDots);
        Assert.False(beginner.hasLostDot);
    }

    [Fact]
    public void TheMapHoldsThreeCellsAcrossTheShorterSide()
    {
        // 10 dots give a 3 by 5 grid of 180 by 192 cells and a 152 card. Dot classes are 1, 4 and
        // 5, and each dot is 152 / 5 * 0.97 ≈ 29.488 wide.
        JB.maxDots = 10;
        JB.CalculateMap();
        Assert.Equal(3, JB.areaGrid["cols"]);
        Assert.Equal(5, JB.areaGrid["rows"]);
        Assert.Equal(180, JB.cellWidth);
        Assert.Equal(192, JB.cellHeight);
        Assert.Equal(152, JB.cardDiameter);
        Assert.Equal(new List<int> { 1, 4, 5 }, JB.numberClassDots);
        Assert.Equal(152f / 5 * 0.97f, JB.dotDiameter, 3);
    }

    [Fact]
    public void FromTheSecondRingAFullRingLosesADot()
    {
        // With 5 classes set first, 7 dots are split as 1 and 5 rather than 1 and 6.
        JB.CalculateNumberClasses(5);
        Assert.Equal(new List<int> { 1, 5 }, JB.CalculateNumberClassDots(7));
    }

    [Theory]
    [InlineData(10, 72)]
    [InlineData(25, 32)]
    [InlineData(50, 13)]
    [InlineData(90, 5)]
    public void TheTimeLimitFallsAsDotsIncrease(int maxDots, int seconds)
    {
        JB.maxDots = maxDots;
        // The limit in seconds drops from 72 at 10 dots to 5 at 90.
        Assert.Equal(seconds, JB.CalculateGameTimeInterval());
    }

    /// <summary>
    /// Each empty child stands for one dot, because matching compares child counts.
    /// </summary>
    static GameObject CardWithDots(int dots, float x)
    {
        GameObject card = new GameObject("card");
        card.transform.position = new Vector2(x, 0);
        for (int i = 0; i < dots; i++)
        {
            new GameObject("dot").transform.SetParent(card.transform, false);
        }
        return card;
    }

    [Fact]
    public void ADropMatchesOnlyNearTheTwin()
    {
        JB.maxDots = 3;
        JB.CalculateMap();
        JB.numberCardShow = 2;
        GameObject drop = CardWithDots(2, 100);
        // A twin dropped half a card diameter away does not match, so both cards stay shown.
        Card.WhenDrop(CardWithDots(2, 100 + JB.cardDiameter / 2), drop);
        Assert.Equal(2, JB.numberCardShow);

        // A near card with the wrong dot count counts a wrong match and hides nothing.
        Card.WhenDrop(CardWithDots(3, 110), drop);
        Assert.Equal(1, User.GetUserActive().numberMatchWrong);
        Assert.Null(drop.GetComponent<Hidden>());

        // A twin 10 units away matches: both cards are hidden and the shown count drops from 2 to
        // 1.
        GameObject drag = CardWithDots(2, 110);
        Card.WhenDrop(drag, drop);
        Assert.Equal(1, JB.numberCardShow);
        Assert.NotNull(drag.GetComponent<Hidden>());
        Assert.NotNull(drop.GetComponent<Hidden>());
    }

    [Fact]
    public void MilaDorIntersectsRotatesAndMoves()
    {
        Shape circle = new Shape(Shape.TYPE_CIRCLE, new Vector2(0, 0), new ShapeData(4));
        // Sizes 4 and 6 with centres 5 apart count as intersecting, but 5.1 apart do not; a circle
        // against a polygon gives false.
        Assert.True(Oxy.intersect(circle, new Shape(Shape.TYPE_CIRCLE, new Vector2(5, 0), new ShapeData(6))));
        Assert.False(Oxy.intersect(circle, new Shape(Shape.TYPE_CIRCLE, new Vector2(5.1f, 0), new ShapeData(6))));
        Assert.False(Oxy.intersect(circle, new Shape(Shape.TYPE_POLYGON, new Vector2(0, 0), new ShapeData(6))));

        // (1,0) turned a quarter turn counterclockwise about (1,1) lands on (2,1).
        Vector2 turned = Oxy.rotate(new Vector2(1, 1), new Vector2(1, 0), Mathf.PI / 2);
        Assert.Equal(2, turned.x, 4);
        Assert.Equal(1, turned.y, 4);

        // A step of 2 toward (3,-4), which is 5 away, gives (1.2,-1.6); a step of 10 overshoots
        // and stops at the target.
        Vector2 step = Oxy.move(new Vector2(0, 0), new Vector2(3, -4), 2);
        Assert.Equal(1.2f, step.x, 4);
        Assert.Equal(-1.6f, step.y, 4);
        Assert.Equal(new Vector2(3, -4), Oxy.move(new Vector2(0, 0), new Vector2(3, -4), 10));

        Polar polar = new Polar();
        Assert.Throws<MilaDorExceptions>(() => polar.r = -1);
    }

    [Fact]
    public void LocalDataKeepsObjectsAndReadsMissingKeysAsEmpty()
    {
        LocalData.Set("user", (object)new User { maxDots = 4, challenge = new List<int> { 5, 4 } });
        User user = (User)LocalData.Get("user", typeof(User));
        Assert.Equal(4, user.maxDots);
        Assert.Equal(new List<int> { 5, 4 }, user.challenge);
        LocalData.Set("text", (object)"plain");
        Assert.Equal("plain", LocalData.GetString("text"));

        // Missing keys read as null for a typed object, 0 by default, the given default, or "" for
        // a string.
        Assert.Null(LocalData.Get("missing", typeof(User)));
        Assert.Equal(0, LocalData.Get("missing"));
        Assert.Equal(-1, LocalData.Get("missing", -1));
        Assert.Equal("", LocalData.GetString("missing"));
    }
}
