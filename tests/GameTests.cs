/*
 * End-to-end tests that load scenes through Program and drive them by typing text commands (wait,
 * click, drag, press, key, scene) into Host.Run. They then check the named scene objects, the
 * printed output and the active User. Host.Player seeds a player's level and failures before a
 * scene loads. The helpers find objects by name or by Card.TAG, and PlayRound pairs each draggable
 * card with the droppable card that has the same child count. Engine and script state is static,
 * so tests run one at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using App;
using JBApp;
using JBUtilities;
using PhantomFactory;

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this clears prefs and starts a new user
    /// before each one.
    /// </summary>
    public GameTests()
    {
        Host.Fresh();
    }

    /// <summary>
    /// The tests read 1 as a shown element and 0 as a collapsed one.
    /// </summary>
    static float Scale(string name)
    {
        return GameObject.Find(name).transform.localScale.x;
    }

    static GameObject[] Cards()
    {
        return GameObject.FindGameObjectsWithTag(Card.TAG);
    }

    static void Drag(GameObject from, GameObject to)
    {
        // Positions are rounded to whole numbers by the 0 format, e.g. a target at (412.6, 98.2)
        // gives "drag <id> 413 98".
        Host.Run($"drag {from.GetInstanceID()} {to.transform.position.x:0} {to.transform.position.y:0}");
    }

    /// <summary>Drags each card onto its twin, the first one onto another card before that if asked.</summary>
    static void PlayRound(bool wrongMatchFirst)
    {
        // Targets are collected once, before any drag, and are matched by child count, which is
        // the number of dots on a card.
        GameObject[] dests = Cards().Where(c => c.GetComponent<Droppable>() != null).ToArray();
        foreach (GameObject from in Cards().Where(c => c.GetComponent<Draggable>() != null))
        {
            if (wrongMatchFirst)
            {
                // This deliberately wrong target is a card with a different dot count, and only
                // the first dragged card gets it because the flag is cleared right after.
                Drag(from, dests.First(d => d.transform.childCount != from.transform.childCount));
                wrongMatchFirst = false;
            }
            Drag(from, dests.First(d => d.transform.childCount == from.transform.childCount));
        }
    }

    /// <summary>
    /// Seeds a player at the given level with no failures, and waits briefly so the Game scene has
    /// laid out its cards.
    /// </summary>
    static void StartRound(int maxDots)
    {
        Host.Player(maxDots, 0);
        Program.Load("Game");
        Host.Run("wait 0.1");
    }

    static string ClockText()
    {
        // The label reads as minutes and seconds, e.g. "1 : 30".
        return GameObject.Find("Clock").transform.Find("Text").GetComponent<Text>().text;
    }

    [Fact]
    public void TheSplashReachesStart()
    {
        Program.Load("Splash");
        // This waits long enough for the splash to hand over to the Start scene on its own.
        Host.Run("wait 6.5");
        Assert.NotNull(GameObject.Find("StartMain"));
        Assert.Null(GameObject.Find("ScreenSplash"));
    }

    [Fact]
    public void StartShowsPlayForANewPlayer()
    {
        Program.Load("Start");
        Host.Run("wait 0.1");
        Assert.Equal(1, Scale("ButtonPlay"));
        Assert.Equal(0, Scale("ButtonNext"));
        Assert.Null(GameObject.Find("TimeCard"));
    }

    [Theory]
    [InlineData(0, typeof(Zoom))]
    [InlineData(1, typeof(Pant))]
    [InlineData(2, typeof(Blinking))]
    public void StartShowsTheBestCardWithTheLastOutcome(int numberFailed, Type animation)
    {
        // A player with a recorded time of 2.5 and 0, 1 or 2 failures; the third child of the
        // single card carries Zoom, Pant or Blinking respectively.
        Host.Player(3, numberFailed);
        Program.Load("Start");
        Host.Run("wait 0.1");
        Assert.Equal(1, Scale("ButtonNext"));
        Assert.Equal("2.5 s", GameObject.Find("TimeCard").GetComponent<Text>().text);
        Transform card = Cards().Single().transform;
        Assert.Equal(3, card.childCount);
        Assert.Contains(card.GetChild(2).gameObject.GetComponents<MonoBehaviour>(), c => c.GetType() == animation);
    }

    [Fact]
    public void AfterALostDotTheExtraDotPopsAndTheAdShowsOnceItLeaves()
    {
        // A player at 2 dots who has lost a dot still shows three children; the third is the
        // popped dot, and the ad appears only after it has left the screen.
        User user = Host.Player(2, 0);
        user.hasLostDot = true;
        Program.Load("Start");
        Assert.DoesNotContain("ad shown", Host.Run("wait 0.1"));
        Transform card = Cards().Single().transform;
        Assert.Equal(3, card.childCount);
        Assert.Same(card.GetChild(2).gameObject, JB.GetDotPopped());
        Assert.Contains("ad shown", Host.Run("wait 1.5"));
        Assert.False(Geometry.CheckPositionInnerScreen(JB.GetDotPopped().transform.position));
    }

    [Theory]
    [InlineData("ButtonNext", "1 : 24", 8)]
    [InlineData("ButtonNewGame", "1 : 30", 2)]
    public void PlayAndNewGameLeadThroughTheNoticeToTheGame(string button, string clock, int cards)
    {
        // Next keeps the 3-dot level (1 : 24, 8 cards), while New Game starts over (1 : 30, 2
        // cards); the clock is read while the notice is still shown.
        Host.Player(3, 0);
        Program.Load("Start");
        Host.Run("wait 0.1", "click " + button, "wait 0.1");
        Assert.NotNull(GameObject.Find("MainNotifyStart"));
        Assert.Equal(clock, ClockText());
        Host.Run("wait 1");
        Assert.NotNull(GameObject.Find("GameMain"));
        Assert.Equal(cards, Cards().Length);
    }

    [Fact]
    public void MatchingEveryCardWinsAndReturnsToStart()
    {
        StartRound(1);
        PlayRound(false);
        Assert.Equal(1, Scale("GoodJob"));
        // A won round at 1 dot raises the level to 2, and about two seconds later play returns to
        // Start.
        Assert.Equal(2, User.GetUserActive().maxDots);
        Host.Run("wait 2.1");
        Assert.NotNull(GameObject.Find("StartMain"));
    }

    [Fact]
    public void AWrongMatchFailsTheRound()
    {
        StartRound(1);
        PlayRound(true);
        Assert.Equal(1, Scale("Failed"));
        Assert.Equal(1, User.GetUserActive().numberFailed);
    }

    [Fact]
    public void TimeOverHidesTheCardsAndFails()
    {
        // A level of 69 dots gives a 9-second limit, so waiting 9 seconds runs the clock out.
        StartRound(69);
        Assert.Equal("0 : 09", ClockText());
        Host.Run("wait 9");
        Assert.Empty(Cards());
        Assert.Equal(1, Scale("Failed"));
    }

    [Fact]
    public void TheSoundButtonTurnsSoundOffAndOnAndIsRemembered()
    {
        Program.Load("Start");
        // The first click still plays its sound and then turns sound off; the setting survives the
        // reload, so the next click is silent and turns it back on.
        Assert.Contains("sound SoundClick", Host.Run("wait 0.1", "click ButtonSound"));
        Program.Load("Start");
        Assert.DoesNotContain("sound", Host.Run("wait 0.1", "click ButtonSound"));
        Assert.Contains("sound SoundClick", Host.Run("click ButtonSound"));
        // Loaded again as the fade loads it, with no handler cleared before.
        SceneManager.LoadScene("Start");
        Assert.DoesNotContain("sound", Host.Run("wait 0.1", "click ButtonSound"));
    }

    [Fact]
    public void APressedButtonShowsItsFocusSpriteAndIsFittedToTheScreen()
    {
        Program.Load("Start");
        Host.Run("wait 0.1");
        GameObject button = GameObject.Find("ButtonNewGame");
        // 120 is the button width once it has been fitted to the screen.
        Assert.Equal(120, ((RectTransform)button.transform).sizeDelta.x);
        // The press is placed over the button itself; OnPointerDown and OnPointerUp are called
        // with null event data.
        Input.mousePosition = button.transform.position;
        button.GetComponent<SetFocus>().OnPointerDown(null);
        Assert.Equal("focus", button.GetComponent<Image>().overrideSprite.name);
        button.GetComponent<SetFocus>().OnPointerUp(null);
        Assert.Equal("button", button.GetComponent<Image>().overrideSprite.name);
    }

    [Fact]
    public void ExitStopsTheHost()
    {
        Program.Load("Start");
        string output = Host.Run("wait 0.1", "click ButtonExit", "click ButtonNewGame");
        // ButtonExit stops the host, so the later click never runs; splitting on the sound line
        // and skipping the first piece leaves exactly one piece per click that played.
        Assert.Single(output.Split("sound SoundClick").Skip(1));
    }

    [Fact]
    public void LoadSceneWithAFadeDrawsTheQuadLoadsAndFadesBack()
    {
        Program.Load("Start");
        // After 0.25 s the fade quad is about half opaque and Start is still loaded; by 0.75 s
        // Sandbox has loaded, and by 1.25 s the quad is gone.
        Host.Run("scene Sandbox", "wait 0.25");
        Assert.InRange(GL.quadColor.Value.a, 0.4f, 0.6f);
        Assert.NotNull(GameObject.Find("StartMain"));
        Host.Run("wait 0.5");
        Assert.NotNull(GameObject.Find("Rotate"));
        Assert.InRange(GL.quadColor.Value.a, 0.3f, 0.9f);
        Host.Run("wait 0.5");
        Assert.Null(GL.quadColor);
    }

    static Vector2 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    [Fact]
    public void EachSandboxScriptMovesItsObject()
    {
        Program.Load("Sandbox");
        Host.Run("wait 0.1");
        Vector2 arrow = Position("MoveWithArrow");
        Vector2 rotating = Position("Rotating");
        Vector2 rotate = Position("Rotate");
        // After half a second, MoveToMouse sits on the press point and MoveWithArrow has moved 150
        // units right. Rotating and Rotate stay 100 units, to two decimals, from their centres: a
        // point 200 below Canvas for Rotating, and RootObj for Rotate.
        Host.Run("press 400 100 0.5", "key RightArrow 0.5");
        Assert.Equal(new Vector2(400, 100), Position("MoveToMouse"));
        Assert.Equal(arrow + new Vector2(150, 0), Position("MoveWithArrow"));
        Assert.NotEqual(rotating, Position("Rotating"));
        Assert.Equal(100, Vector2.Distance(Position("Rotating"), Position("Canvas") + new Vector2(0, -200)), 2);
        Assert.NotEqual(rotate, Position("Rotate"));
        Assert.Equal(100, Vector2.Distance(Position("Rotate"), Position("RootObj")), 2);
    }
}
