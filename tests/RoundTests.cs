using System;
using UnityEngine;
using Xunit;

public class RoundTests
{
    static GameManager Game => Play.Game;

    static void Frames(float seconds, Func<bool> until)
    {
        // 60 frames of 0.0167 s per second, stopping early once until holds.
        for (int i = 0; i < seconds * 60 && !until(); i++) Play.Do("wait 0.0167");
    }

    [Fact]
    public void TutorialWaitsForThreeClicksThenThreeRightKeysStartTheLetter()
    {
        Play.Boot();
        Play.ToGame();
        Assert.Contains("sprite TutorialImage: granny_tut_01", Play.Look());
        float y = Game.grannyHand.transform.position.y;
        Play.Do("wait 1");
        // The hand does not fall while the tutorial is showing.
        Assert.Equal(y, Game.grannyHand.transform.position.y);
        Play.Do("click TutorialImage");
        Assert.Contains("sprite TutorialImage: granny_tut_02", Play.Look());
        Play.Do("click TutorialImage");
        Play.Do("click TutorialImage");
        Assert.Contains("buttons: pause\n", Play.Look());

        Play.Do("wait 0.5");
        float x = Game.grannyHand.transform.position.x;
        Play.Do("wait 0.0167");
        bool goingLeft = Game.grannyHand.transform.position.x < x;
        Play.Do("tap");
        // The message names the way the hand turns, the opposite of its swing before the tap.
        Assert.Equal(goingLeft ? "Tap once to go LEFT!" : "Tap once to go RIGHT!", Game.text.text);

        Play.PressKey(true);
        Assert.Equal("Nice! Almost there.", Game.text.text);
        Play.PressKey(true);
        Assert.Equal("I'm ready to type the letter!", Game.text.text);
        Play.PressKey(true);
        Assert.Equal("_", Game.text.text);
        Assert.Equal("0", Game.text2.text);
    }

    [Fact]
    public void TapAndSpaceTurnTheHandThatFallsBouncesAndSwingsBetweenTheMargins()
    {
        Play.Boot(1);
        Play.ToGame();
        Transform hand = Game.grannyHand.transform;
        float Step() { float x = hand.position.x; Play.Do("wait 0.0167"); return hand.position.x - x; }
        Play.Do("wait 0.3");
        float before = Step();
        Play.Do("tap");
        Play.Do("wait 0.2");
        Assert.Equal(-Math.Sign(before), Math.Sign(Step()));
        before = Step();
        Play.Do("space");
        Play.Do("wait 0.2");
        Assert.Equal(-Math.Sign(before), Math.Sign(Step()));
        Assert.NotEqual(180f, MovingSide.inst.transform.eulerAngles.z);

        // A finger's lift is also a mouse release, yet the tap acts once: after one key it speeds
        // the falling hand by the charge, 1.017, once.
        Play.PressKey(true);
        float y = hand.position.y, fall = 0;
        // Waits until the hand falls faster than 2.5 a frame and is below y 100. A tap then speeds
        // the next frame's fall by 1.017, so -3 becomes -3.051.
        for (; fall > -2.5f || y > 100; y = hand.position.y) { Play.Do("wait 0.0167"); fall = hand.position.y - y; }
        Play.Do("tap");
        Assert.Equal(fall * 1.017f, hand.position.y - y, 0.03f);

        float lowest = 0, wind = 0, minX = 0, maxX = 0;
        for (int i = 0; i < 60 * 8; i++)
        {
            Play.Do("wait 0.0167");
            lowest = Math.Min(lowest, hand.position.y);
            minX = Math.Min(minX, hand.position.x);
            maxX = Math.Max(maxX, hand.position.x);
            wind = Math.Max(wind, SoundManager.instanc.sfx_wind.volume);
        }
        // The lowest point of the bounce, and the margins the swing turns at.
        Assert.InRange(lowest, -275f, -250f);
        Assert.InRange(minX, -600f, -500f);
        Assert.InRange(maxX, 500f, 600f);
        Assert.True(wind > 0.2f);
        // Parallax: the key row moves a quarter of the hand's offset from y 100, and the
        // background a sixteenth. A hand at -200 puts the row at -225 and the background at
        // -18.75.
        Assert.Equal((hand.position.y - 100) / 4, Game.keyrow0.localPosition.y + 150, 2);
        Assert.Equal((hand.position.y - 100) / 16, Game.backGround.localPosition.y, 2);
    }

    [Fact]
    public void TheGreenKeyTypesTheNextLetterRaisesTheCountAndMovesTheTarget()
    {
        Play.Boot(1);
        Play.ToGame();
        int green = Play.Green();
        Assert.Contains(Game.button[green].name + "=key_green", Play.Look());
        float limit = MovingSide.inst.angleLeft_limit;
        Play.PressKey(true);
        Assert.Equal("D_", Game.text.text);
        Assert.Equal("1", Game.text2.text);
        Assert.True(Game.text2.transform.localScale.x > 1);
        Assert.NotEqual(green, Play.Green());
        // Each right key widens the angle limit.
        Assert.True(MovingSide.inst.angleLeft_limit > limit);
        Play.PressKey(true);
        Assert.Equal("De_", Game.text.text);
    }

    [Fact]
    public void AWrongKeyTypesRedBlinksShakesAndARightKeyTakesItBack()
    {
        Play.Boot(1);
        Play.ToGame();
        Vector3 camera = Game.MainCamera.transform.position;
        // The key PressKey(false) aims at.
        int aimed = (Play.Green() + 2) % 5;
        Play.PressKey(false);
        Assert.Equal(1, Game.error_count);
        // The wrong letter is typed in red ahead of the cursor.
        Assert.Matches(@"^\[ff0000\].\[-\]_$", Game.text.text);
        Assert.Contains(Game.button[aimed].name + "=key_red", Play.Look());
        Assert.Equal(Color.red, Game.text.color);
        Assert.Equal(Color.red, Game.text2.color);
        Assert.Contains(SoundManager.instanc.sfx_fails, s => s.isPlaying);
        Assert.NotEqual(camera, Game.MainCamera.transform.position);
        Play.Do("wait 1");
        // After a second the red is gone.
        Assert.Equal(Color.black, Game.text.color);
        Assert.DoesNotContain("key_red", Play.Look());
        Play.PressKey(true);
        // A right key takes the one mistake back.
        Assert.Equal(0, Game.error_count);
    }

    [Fact]
    public void FourErrorsGiveUpSaveTheRoundPostTheCountAndShowTheEndScreenWithItsAd()
    {
        Play.Boot(1);
        Play.ToMenu();
        Play.Do("click Leaderboard");
        Play.Do("click StartGame");
        Play.Do("wait 0.1");
        Play.PressKey(true);
        while (Game.error_count < 3) Play.PressKey(false);
        Play.PressKey(false);
        Assert.Equal("I GIVE UP :(", Game.text.text);
        Assert.Equal("Tip: tap once to turn the hand.", Game.text4.text);
        // One right key at 10, less four errors at 5, gives -10, shown as "< 0" and saved as the
        // last score.
        Assert.Equal("Score: [77e003]1x10[-]-[ff0000]4x5[-] < 0", Game.text3.text);
        Assert.StartsWith("[000000]D[-][ff0000]", Game.read_text.text);
        Assert.Equal(1, PlayerPrefs.GetInt("charnumber"));
        Assert.Equal(Game.read_text.text, PlayerPrefs.GetString("longesttext"));
        Assert.Equal(-10, PlayerPrefs.GetInt("lastGameScore"));
        // The end screen waits for the hand to stop.
        Assert.False(Game.gameOverScreen.activeSelf);

        string printed = Play.Printed(() => Frames(5, () => Game.gameOverScreen.activeSelf));
        Assert.Contains("[Chartboost] interstitial ad at Game Over", printed);
        Assert.False(SoundManager.instanc.sfx_wind.isPlaying);
        Frames(5, () => Game.gameOverButtonIsActive);
        Assert.Contains("buttons: replay home sharefacebook adremove endreadtext\n", Play.Look());
        Play.Do("click home");
        Play.Do("wait 0.1");
        Assert.Contains("YOUR_LEADERBOARD_ID: 1", Play.Printed(() => Play.Do("click Leaderboard")));
    }

    [Fact]
    public void TheTipAndScoreLineFollowTheCount()
    {
        Play.Boot(1);
        Play.ToGame();
        // 4×10-20 = 20 and 10×10-20 = 80, so replay starts the count from zero.
        foreach (var (right, tip, score) in new[] { (4, "Tip: turn early, the hand keeps swinging.", "= 20"), (10, "Tip: a right key takes one mistake back.", "= 80") })
        {
            for (int i = 0; i < right; i++) Play.PressKey(true);
            Play.LoseRound();
            Assert.Equal(tip, Game.text4.text);
            Assert.EndsWith("[ff0000]4x5[-] " + score, Game.text3.text);
            Play.Do("click replay");
            Play.Do("wait 0.1");
        }
    }

    [Fact]
    public void ReplayWaitsForTheHandToStopAndComesAtOnceFromPause()
    {
        Play.Boot(1);
        Play.ToGame();
        for (int i = 0; i < 3; i++) Play.PressKey(true);
        while (Game.error_count < 4) Play.PressKey(false);
        Frames(5, () => Game.gameover);
        Play.Do("click replay");
        // Replay and space do nothing until the end buttons are active.
        Play.Do("space");
        Assert.Equal("I GIVE UP :(", Game.text.text);
        Frames(5, () => Game.gameOverButtonIsActive);
        Play.Do("space");
        Play.Do("wait 0.1");
        Assert.Equal("_", Game.text.text);
        Assert.False(Game.TutorialGroup.activeSelf);

        Play.PressKey(true);
        Play.Do("click pause");
        Play.Do("click replay");
        Play.Do("wait 0.1");
        Assert.Equal("_", Game.text.text);
        Assert.Contains("buttons: pause\n", Play.Look());
    }

    [Fact]
    public void PauseHoldsTheRoundAndResumeBringsTouchBackAfterAMoment()
    {
        Play.Boot();
        Play.ToGame();
        for (int i = 0; i < 3; i++) Play.Do("click TutorialImage");
        Play.Do("click pause");
        Assert.Contains("buttons: resume replay home\n", Play.Look());
        Play.Do("click resume");
        Play.PressKey(true);
        Play.PressKey(true);
        Play.PressKey(true);

        Play.Do("click pause");
        Assert.Contains("buttons: resume replay home endreadtext\n", Play.Look());
        // Touch stays off while paused, and comes back between 0.05 and 0.15 s after resume.
        Assert.False(Game.touchInput.activeSelf);
        Vector3 hand = Game.grannyHand.transform.position;
        Play.Do("wait 1");
        Assert.Equal(hand, Game.grannyHand.transform.position);
        Play.Do("click resume");
        Play.Do("wait 0.05");
        Assert.False(Game.touchInput.activeSelf);
        Play.Do("wait 0.1");
        Assert.True(Game.touchInput.activeSelf);
        Assert.NotEqual(hand, Game.grannyHand.transform.position);
    }

    [Fact]
    public void ReadTextOpensTheWindowOnTheTextTypedSoFar()
    {
        Play.Boot(1);
        Play.ToGame();
        Play.PressKey(true);
        Play.Do("click pause");
        Play.Do("click endreadtext");
        Play.Do("wait 0.3");
        Assert.Contains("label read_text [ffffff]: [000000]D[-]\nsprite", Play.Look());
        Assert.Contains("window: endreadtext", Play.Look());
        Play.Do("click close");
        Play.Do("wait 0.3");
        Assert.DoesNotContain("window:", Play.Look());
    }

    [Fact]
    public void HomeShowsTheMainMenuAdThenTheStartMenu()
    {
        Play.Boot(1);
        Play.ToGame();
        Play.Do("wait 1");
        Play.Do("click pause");
        string printed = Play.Printed(() => { Play.Do("click home"); Play.Do("wait 0.1"); });
        Assert.Contains("[Chartboost] interstitial ad at Main Menu", printed);
        Assert.Equal("StartMenu", Engine.scene);
        // Wind is silent once back on the menu.
        Assert.Contains("wind 0.00", Play.Look());
    }

    [Fact]
    public void RemoveAdsFromTheEndScreenMeetsTheUnpaidStore()
    {
        Play.Boot(1);
        Play.ToGame();
        Play.LoseRound();
        Play.Do("click adremove");
        Assert.Contains("label DialogText [ffffff]: Connectiong to Google Play store.", Play.Look());
        Play.Do("wait 1.1");
        Assert.Contains("label DialogText [ffffff]: There was an error while trying to remove ads.", Play.Look());
        Assert.True(AppStore.AdsAllowed());
    }
}
