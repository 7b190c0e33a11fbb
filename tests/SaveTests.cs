/*
 * Checks that the choices of one run (everything unlocked, music off, a steering sensitivity and a
 * free store reward) are saved and read back when Play.Start is given the same data folder, and
 * that the title's coin label shows the saved diamonds.
 */
using Xunit;

public class SaveTests
{
    [Fact]
    public void ProgressSurvivesQuittingAndStartingAgain()
    {
        string data = Play.Start();
        Assert.True(DataManager.Instance.persistentObject.isFirstSession);
        Play.Do("click UnlockEverything", "click Settings", "click MusicToggle", "slide Sensitivity 0.8", "click Back",
                "click Store", "click StoreItem_0", "quit");

        Play.Start(data);
        var saved = DataManager.Instance.persistentObject;
        Assert.False(saved.isFirstSession);
        Assert.True(saved.unlockLevels[20] && saved.boughtCars[3]);
        Assert.Equal(0f, saved.musicVolume);
        Assert.Equal(0.8f, saved.steerSensitivity, 3);
        Assert.Equal(100, saved.diamonds);
        Assert.Equal("100$", Play.Text("TitleCoins"));
    }
}
