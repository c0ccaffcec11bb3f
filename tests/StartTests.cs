/*
 * Boots the game, then checks that the first scene gives way to StartMenu at three seconds, with
 * its expected objects and StartGame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstSceneLoadsStartMenuAfterThreeSeconds()
    {
        Play.Boot();
        // The 2.9 and 0.2 waits place the checks at 2.9 and 3.1 seconds, on either side of the
        // switch.
        Play.Do("wait 2.9");
        Assert.Equal(Scenes.First, Engine.scene);
        Play.Do("wait 0.2");
        Assert.Equal("StartMenu", Engine.scene);
        Assert.Contains(Engine.Objects, o => o.name == "AppStore");
        Assert.Contains(Engine.Objects, o => o.name == "SoundManager");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "FirstIntro");
        Assert.Contains("StartGame", Play.Do("look"));
    }
}
