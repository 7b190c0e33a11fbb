/*
 * Starts the game from scene 0 and checks the title it reaches: exactly one object for each named
 * manager, the first ambient track at full music volume, immersive mode on and notifications
 * cancelled. It then checks that RestartGame lands on the title again without creating a second
 * DataManager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void PreloaderOpensTheTitleWithOneOfEachManagerAndMusic()
    {
        Play.Start();
        Assert.Contains("screen: TitleScreen", Play.Do("show"));
        foreach (var manager in new[] { "DataManager", "LocalDataManager", "SoundManager", "MobileManager", "TransitionManager", "WebManager" })
            Assert.Single(Host.AllObjects, o => o.name == manager);
        Assert.Equal("AmbianceMusic1", AudioController.CurrentMusic);
        Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
        Assert.True(ImmersiveMode.IsEnabled);
        Assert.True(UM_NotificationController.CancelCount > 0);

        Play.Do("click RestartGame", "wait 3");
        Assert.Contains("screen: TitleScreen", Play.Do("show"));
        Assert.Single(Host.AllObjects, o => o.name == "DataManager");
        Assert.Equal(0, Host.ExceptionCount);
    }
}
