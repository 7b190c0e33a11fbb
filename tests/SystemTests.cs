/*
 * Exercises the game's systems through both menu clicks and direct calls on their instances. It
 * covers settings and saved preferences, the radio and sound pausing, the store's free video,
 * unpaid and paid packs, the UserInterface panel stack, and native pop-ups and rating prompts.
 * Saved reads DataManager's persistent object on every use, so it follows whatever Play.Start has
 * just loaded. Pop-ups are answered with typed "answer" commands, which reach the callbacks of the
 * pop-ups in the order they were opened.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SystemTests
{
    /// <summary>
    /// This is a property rather than a stored field, so each read sees the current persistent
    /// object.
    /// </summary>
    static PersistentObjectData Saved { get { return DataManager.Instance.persistentObject; } }
    /// <summary>
    /// Store buttons are named by position. Index 0 is the free video button, and index i ≥ 1 is
    /// diamond pack i − 1: StoreItem_1 shows packs[0]'s price.
    /// </summary>
    static ItemButtonStore Item(int i) { return Play.Find<ItemButtonStore>("StoreItem_" + i); }

    // Settings.
    [Fact]
    public void SettingsSetVolumesSteeringSideSensitivityAndResetProgress()
    {
        Play.Start();
        // Both toggles switch off, which drops each category's volume to 0.
        Play.Do("click UnlockEverything", "click Settings", "click MusicToggle", "click SoundToggle");
        Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
        Assert.Equal(0f, AudioController.GetCategoryVolume("Sound"));
        // Music is stopped here so that the AmbianceMusic1 check below shows the track was started
        // again, not left playing.
        AudioController.StopMusic();
        Play.Do("click MusicToggle", "click SteerRight", "click SteerRight");   // the one on stays on
        Assert.True(Play.Find<Toggle>("SteerRight").isOn && !Play.Find<Toggle>("SteerLeft").isOn);
        // ResetProgress clears the unlocks made at the start. The music volume and the 0.3
        // sensitivity are expected to survive it.
        Play.Do("slide Sensitivity 0.3", "click ResetProgress", "click Back");
        Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
        Assert.Equal("AmbianceMusic1", AudioController.CurrentMusic);
        Assert.Equal(0.3f, Saved.steerSensitivity, 3);
        Assert.False(Saved.unlockLevels[5] || Saved.boughtCars[3]);

        // Right-hand steering chosen above means only the right control set exists in the level.
        Play.EnterCareerLevel();
        Assert.NotNull(Host.Find("RightControls"));
        Assert.Null(Host.Find("LeftControls"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    // The radio and pausing all sound.
    [Fact]
    public void RadioCyclesTracksAndPauseSilencesBothCategories()
    {
        Play.Start();
        Play.EnterCareerLevel();
        var radio = Play.Find<Image>("Radio");
        // Three clicks from track 1 reach track 4, the last one, shown by the RadioLast sprite. A
        // fourth click wraps round to track 1 and RadioOn.
        Play.Do("click Radio", "click Radio", "click Radio");
        Assert.Equal("AmbianceMusic4", AudioController.CurrentMusic);
        Assert.Equal("RadioLast", radio.sprite.name);
        Play.Do("click Radio");
        Assert.Equal("AmbianceMusic1", AudioController.CurrentMusic);
        Assert.Equal("RadioOn", radio.sprite.name);

        SoundManager.Instance.pauseAllMusic();
        // Pausing sets both categories to 0. A sum of 2 after restoring means each category is
        // back at 1.
        Assert.Equal(0f, AudioController.GetCategoryVolume("Music") + AudioController.GetCategoryVolume("Sound"));
        SoundManager.Instance.restoreMusic();
        Assert.Equal(2f, AudioController.GetCategoryVolume("Music") + AudioController.GetCategoryVolume("Sound"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    // The store as a player sees it.
    [Fact]
    public void StoreListsPacksAtDefaultPricesAndAnUnpaidPurchaseFails()
    {
        Play.Start();
        Play.Do("click Store");
        var packs = LocalDataManager.Instance.localData.storeSettings.diamondPacks;
        // The table has one row per diamond pack plus one for the free video, so n packs give n +
        // 1 elements.
        Assert.Equal(packs.Length + 1, Play.Find<UIDynamicTable>("DiamondsTable").elementsList.Count);
        // Pack prices are written with a space before the dollar sign, unlike coin labels such as
        // "0$".
        Assert.Equal(packs[0].defaultPrice + " $", Item(1).localPriceLabel.text);
        Assert.Equal("FREE", Item(0).localPriceLabel.text);

        // With no paid answer from the purchase manager, the purchase fails and no diamonds are
        // added.
        Play.Do("click StoreItem_1");
        Assert.NotNull(Host.Find("PurchaseFailed"));
        Assert.Null(Host.Find("PurchaseSuccess"));
        Assert.Equal(0, Saved.diamonds);
        Play.Do("click Close", "click RestorePurchases");
        Assert.True(Play.Logged("restore purchases"));
        Assert.Equal("0$", Play.Text("StoreCoins"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void ThreeVideosRewardEachAndLockTheFreeButtonForTenMinutes()
    {
        Play.Start();
        int reward = LocalDataManager.Instance.localData.storeSettings.videoAdsRewardDiamonds;
        // Two videos pay 2 × reward and leave the button FREE.
        Play.Do("click Store", "click StoreItem_0", "click StoreItem_0");
        Assert.Equal(2 * reward, Saved.diamonds);
        Assert.Equal("FREE", Item(0).localPriceLabel.text);
        // The third video pays and locks the button, so the fourth click adds nothing and the
        // total stays at 3 × reward.
        Play.Do("click StoreItem_0", "click StoreItem_0", "wait 1");
        Assert.Equal(3 * reward, Saved.diamonds);
        // One second has passed since the lock, so the countdown may read 10:00 or anything from
        // 09:50 to 09:59.
        Assert.Matches("^WAIT FOR: (10:00|09:5[0-9])$", Item(0).localPriceLabel.text);
        Assert.Equal("VideoWaitIcon", Item(0).icon.image.sprite.name);
        Assert.Equal(3 * reward + "$", Play.Text("StoreCoins"));
    }

    [Fact]
    public void PaidPackAddsDiamondsAndSendsTheSpenderEventOnce()
    {
        Play.Start();
        // From here on, purchases are answered as paid.
        UM_InAppPurchaseManager.AnswerPaidForTests(true);
        var packs = LocalDataManager.Instance.localData.storeSettings.diamondPacks;
        // Buying pack 1, closing the success panel and buying pack 2 adds both packs' values.
        // Assert.Single then proves that two purchases send only one Spender event.
        Play.Do("click Store", "click StoreItem_1", "click Close", "click StoreItem_2");
        Assert.Equal(packs[0].value + packs[1].value, Saved.diamonds);
        Assert.NotNull(Host.Find("PurchaseSuccess"));
        Assert.Null(Host.Find("PurchaseFailed"));
        Assert.Single(AnalyticsManager.Events, e => e.StartsWith("Spender"));
    }

    // The panel stack of UserInterface.
    [Fact]
    public void PanelStackPushesPopsAndKeepsTheBase()
    {
        Play.Start();
        var ui = UserInterface.Instance;
        GameObject menu = Host.Find("MenuPanel"), settings = Host.AllObjects.First(o => o.name == "SettingsPanel");
        // Going back from the base panel must leave the menu showing; the stack keeps its bottom
        // panel.
        ui.backToPanel();
        Host.Frame();
        Assert.True(menu.activeSelf && ui.isPanelActive(menu));

        // Pushing settings and then the store shows only the top panel and hides the rest.
        ui.goToPanel(settings);
        ui.goToPanel(ui.storePanel);
        Host.Frame();
        Assert.True(ui.isPanelActive(ui.storePanel));
        Assert.True(ui.storePanel.activeSelf && !settings.activeSelf && !menu.activeSelf);
        // A pop returns to settings and hides the store.
        ui.backToPanel();
        Assert.True(settings.activeSelf && !ui.storePanel.activeSelf && ui.isPanelActive(settings));
        ui.goToPanel(ui.storePanel);
        // backToStart drops straight to the menu. A further backToPanel keeps the menu and leaves
        // the other two hidden.
        ui.backToStart();
        Assert.True(ui.isPanelActive(menu));
        ui.backToPanel();
        Assert.True(menu.activeSelf && !settings.activeSelf && !ui.storePanel.activeSelf);

        // Escape on the menu opens the exit panel in its place, and a second Escape closes it
        // again.
        Play.Do("key Escape");
        Assert.True(ui.exitPanel.activeSelf && !menu.activeSelf);
        Play.Do("key Escape");
        Assert.True(menu.activeSelf && !ui.exitPanel.activeSelf);
    }

    // Native pop-ups act on the answer given.
    [Fact]
    public void NativeMessageDialogAndPreloaderActOnTheAnswer()
    {
        Play.Start();
        var mobile = PersistentLocalSingleton<MobileManager>.Instance;
        string said = "";
        // A message and two dialogs are opened at once. The message shows first, so the first YES
        // closes it.
        mobile.nativeMessage("Note", "Hello", () => said += "closed ");
        mobile.nativeDialog("Sure?", "Go on", () => said += "close ", () => said += "no ", () => said += "yes ");
        mobile.nativeDialog("Again?", "Go on", null, () => said += "no ", () => said += "yes ");
        Assert.Equal("Note", NativePopups.Open);
        // The second YES answers "Sure?" with its close and yes callbacks. NO answers "Again?",
        // whose close callback is null, so only "no " is added.
        Play.Do("answer YES", "answer YES", "answer NO");
        Assert.Equal("closed close yes no ", said);
        Assert.Null(NativePopups.Open);

        mobile.showPreloader();
        Assert.True(MNP.PreloaderShown);
        mobile.hidePreloader();
        Assert.False(MNP.PreloaderShown);
    }

    [Fact]
    public void RateAnswersSendEventsAndOnlyRatedStopsTheAsking()
    {
        Play.Start();
        var mobile = PersistentLocalSingleton<MobileManager>.Instance;
        foreach (var answer in new[] { "REMIND", "DECLINED", "RATED" })
        {
            // Each loop opens the rating prompt afresh, because REMIND and DECLINED do not stop
            // the asking.
            mobile.rateThisApp();
            Assert.Equal("Like this game?", NativePopups.Open);
            Play.Do("answer " + answer);
        }
        Assert.Equal(new[] { "remind", "declined", "rated" },
            AnalyticsManager.Events.Where(e => e.StartsWith("RateThisApp")).Select(e => e.Split('=')[1]));
        Assert.True(Saved.hasRatedApp);
        // Once rated, the prompt no longer opens.
        mobile.rateThisApp();
        Assert.Null(NativePopups.Open);
    }
}
