using UnityEngine;
using Xunit;

public class MenuTests
{

    [Fact]
    public void StartGameLoadsTheGameSceneWithTheClickSound()
    {
        Play.Boot();
        Play.ToMenu();
        Play.Do("click StartGame");
        // The click sound starts at once, and the scene changes within 0.1 s.
        Assert.True(SoundManager.instanc.sfx_mouseclick1.isPlaying);
        Play.Do("wait 0.1");
        Assert.Equal("mainScene", Engine.scene);
    }

    [Fact]
    public void MenuPanelsOpenInTheWindowAndExitInappClosesIt()
    {
        Play.Boot();
        Play.ToMenu();
        Play.Do("click besttext");
        Play.Do("wait 0.3");
        // With empty prefs the best text reads "No score yet."
        Assert.Contains("label textfield [ffffff]: [000000]No score yet.[-]\n", Play.Look());
        Assert.Contains("window: besttext\n", Play.Look());
        // By 0.3 s the window has been scaled up past 800.
        Assert.True(WinDoOpen.instOpen.transform.localScale.x > 800);
        Play.Do("click exitInapp");
        Play.Do("wait 0.3");
        Assert.DoesNotContain("window:", Play.Look());
        foreach (string panel in new[] { "misc", "credits" })
        {
            Play.Do("click " + panel);
            Play.Do("wait 0.3");
            Assert.Contains("window: " + panel + "\nbuttons", Play.Look());
        }
    }

    [Fact]
    public void FacebookOpensThePagesAddress()
    {
        Play.Boot();
        Play.ToMenu();
        Assert.Contains("[Application] opens https://www.facebook.com/norvinorgames", Play.Printed(() => Play.Do("click Facebook")));
    }

    [Fact]
    public void LeaderboardSignsInPostsTheSavedBestAndShowsTheBoard()
    {
        Play.Boot();
        // Set after Boot, which clears prefs, so the menu posts 12 as the saved best.
        PlayerPrefs.SetInt("charnumber", 12);
        Play.ToMenu();
        string printed = Play.Printed(() => Play.Do("click Leaderboard"));
        Assert.Contains("[Play Games] signed in", printed);
        Assert.Contains("YOUR_LEADERBOARD_ID: 12", printed);
        // A second click posts again without signing in again.
        printed = Play.Printed(() => Play.Do("click Leaderboard"));
        Assert.DoesNotContain("signed in", printed);
        Assert.Contains("YOUR_LEADERBOARD_ID: 12", printed);
    }

    [Fact]
    public void LogoutShowsTheDialogAndSignsOutAndLogoutOKHidesIt()
    {
        Play.Boot();
        Play.ToMenu();
        // Logout before any sign-in throws, yet the dialog still shows.
        Assert.Contains("NullReferenceException", Play.Printed(() => Play.Do("click logout")));
        Assert.Contains("sprite logoutDialog: logout_dialog", Play.Look());
        Play.Do("click logoutOK");
        Play.Do("click Leaderboard");
        Assert.Contains("[Play Games] signed out", Play.Printed(() => Play.Do("click logout")));
        Assert.Contains("logoutOK", Play.Look());
        Play.Do("click logoutOK");
        Assert.DoesNotContain("logoutDialog", Play.Look());
        Assert.Contains("signed in", Play.Printed(() => Play.Do("click Leaderboard")));
    }

    [Fact]
    public void MoreGameShowsMoreGames()
    {
        Play.Boot();
        Play.ToMenu();
        Assert.Contains("[Chartboost] more games at Main Menu", Play.Printed(() => Play.Do("click MoreGame")));
    }

    [Fact]
    public void AdRemoveMeetsTheUnpaidStoreBehindABlockedDialogOrNotInitializedBeforeItAnswered()
    {
        Play.Boot();
        Play.ToMenu();
        Play.Do("click AdRemove");
        // Within the first 2 seconds the store has not answered yet.
        Assert.Equal("NOT_INITIALIZED", Play.Dialog());
        Play.Do("wait 2");
        Play.Do("click AdRemove");
        Assert.Equal("Connectiong to Google Play store.", Play.Dialog());
        // While it is connecting, a click on the dialog leaves it open.
        Play.Do("click Dialog");
        Assert.Equal("Connectiong to Google Play store.", Play.Dialog());
        Play.Do("wait 1.1");
        Assert.Equal("There was an error while trying to remove ads.", Play.Dialog());
        Play.Do("click Dialog");
        Assert.DoesNotContain("DialogText", Play.Look());
        // A failed removal leaves the ads on.
        Assert.True(AppStore.AdsAllowed());
    }

    [Fact]
    public void RestorepurchasesFailsWithNothingOwned()
    {
        Play.Boot();
        Play.ToMenu();
        Play.Do("wait 2");
        Play.Do("click Restorepurchases");
        Assert.Equal("Restorte finish fail", Play.Dialog());
        Assert.True(AppStore.AdsAllowed());
    }

    [Fact]
    public void RestoringAnOwnedItemStopsTheAds()
    {
        // Boot(1) skips the tutorial, so the pause button is there right away.
        Play.Boot(1);
        // Recorded after Boot, because Boot forgets owned items.
        GoogleIAB.RecordOwned("com.welmelix.grannytap.removeads");
        Play.ToMenu();
        Play.Do("wait 2");
        string printed = Play.Printed(() => Play.Do("click Restorepurchases"));
        Assert.Contains("response: purchase|restored|com.welmelix.grannytap.removeads", printed);
        Assert.Equal("Restorte finish success", Play.Dialog());
        Assert.False(AppStore.AdsAllowed());
        Play.Do("click StartGame");
        Play.Do("wait 0.1");
        Play.Do("click pause");
        // With the ads removed, going home shows no interstitial.
        Assert.DoesNotContain("interstitial", Play.Printed(() => { Play.Do("click home"); Play.Do("wait 0.1"); }));
    }

    [Fact]
    public void ASecondStartKeepsTheBestTextTheSkippedTutorialAndRemovedAds()
    {
        Play.Boot();
        GoogleIAB.RecordOwned("com.welmelix.grannytap.removeads");
        Play.ToMenu();
        Play.Do("wait 2");
        Play.Do("click Restorepurchases");
        Play.Do("click StartGame");
        Play.Do("wait 0.1");
        for (int i = 0; i < 3; i++) Play.Do("click TutorialImage");
        for (int i = 0; i < 6; i++) Play.PressKey(true);
        Play.LoseRound();
        string typed = Play.Game.read_text.text;

        // The store no longer owns the item, and Host.Start keeps the prefs, so removed ads must
        // come from the saved state.
        GoogleIAB.ForgetOwned();
        Host.Start();
        Play.ToMenu();
        Play.Do("click besttext");
        Play.Do("wait 0.3");
        Assert.Contains("label textfield [ffffff]: " + typed + "\n", Play.Look());
        Assert.False(AppStore.AdsAllowed());
        Play.Do("click StartGame");
        Play.Do("wait 0.1");
        Assert.False(Play.Game.TutorialGroup.activeSelf);
    }

    [Fact]
    public void AmbientSoundFadesInOnTheMenu()
    {
        Play.Boot();
        Play.Do("wait 3.1");
        float volume = SoundManager.instanc.sfx_ambient.volume;
        Play.Do("wait 0.5");
        // The volume rises 0.3 in 0.5 s, and two more seconds bring it to full.
        Assert.Equal(volume + 0.3f, SoundManager.instanc.sfx_ambient.volume, 2);
        Play.Do("wait 2");
        Assert.Contains("ambient 1.00", Play.Look());
    }
}

public class StoreAndShareTests
{
    [Fact]
    public void ShareInitialisesFacebookOnceThenPostsAndInviteSendsTheAppRequest()
    {
        Play.Boot(1);
        Play.ToGame();
        Play.PressKey(true);
        Play.LoseRound();
        string printed = Play.Printed(() => Play.Do("click sharefacebook"));
        // The first click only sets Facebook up; the post comes a frame later, and only once.
        Assert.DoesNotContain("[Facebook]", printed);
        printed = Play.Printed(() => Play.Do("wait 0.1"));
        Assert.Contains("[Facebook] feed: I typed 1 letters", printed);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed, @"\[Facebook\] feed"));
        Assert.Contains("[Facebook] feed: I typed 1 letters", Play.Printed(() => Play.Do("click sharefacebook")));
        Play.Game.action = "invite";
        Assert.Contains("[Facebook] app request", Play.Printed(Play.Game.CallFBAction));
    }

    [Fact]
    public void StoreResponsesReachTheDialogsAndABoughtItemStopsTheAds()
    {
        Play.Boot();
        Play.ToMenu();
        AppStore store = AppStore.instance;
        // Each product is title:price:id, and the items are split by semicolons.
        store.StoreResponse("status|productList|Remove ads:1,99 EUR:com.welmelix.grannytap.removeads;");
        Assert.Equal("1,99 EUR", store.GetLocalizedPriceForItem("com.welmelix.grannytap.removeads"));
        store.StoreResponse("status|no internet");
        Assert.Equal("NO_INTERNET", Play.Dialog());
        store.StoreResponse("restore|fail");
        // A failed restore leaves the no-internet dialog in place.
        Assert.Equal("NO_INTERNET", Play.Dialog());
        Assert.True(AppStore.AdsAllowed());
        store.StoreResponse("purchase|success|com.welmelix.grannytap.removeads");
        Assert.StartsWith("No more ads!", Play.Dialog());
        Assert.False(AppStore.AdsAllowed());
    }
}
