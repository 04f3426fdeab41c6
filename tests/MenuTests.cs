/*
 * Drive the main menu through MenuController.mc and its panels: a first launch writing a day-1
 * save, upgrades bought with gold or gems, the goals popup, in-app purchases and reward videos,
 * the gold boost, the rate prompt, sound settings, the menu tutorial and the load into GamePlay.
 * Most tests start from a save written by Saved or Menu, open the scene and press the buttons a
 * player would. They then check both the shown texts and what Save() reads back from PlayerPrefs,
 * so a change that updates the screen but not the save fails.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// First a launch with no save at all, since Play's constructor deleted the prefs file, then a
    /// returning player with day 7, 1234 gold and 5 gems.
    /// </summary>
    [Fact]
    public void M1_NewGameStartsOnDayOneAndSaves_ExistingSaveShows()
    {
        Open("Mainmenu");
        var menu = MenuController.mc;
        Assert.Equal(1, menu.dayMission1);
        // No save existed, so this day 1 can only come from a save the menu wrote while opening.
        Assert.Equal(1, Save().dayMission1);
        Assert.True(menu.startPanel.activeSelf);
        menu.BtnStartPanel();
        Assert.False(menu.startPanel.activeSelf);

        // Overwrites jsonData in the same prefs file, so the second Open reads it as a returning
        // player's save.
        Saved(d => { d.dayMission1 = 7; d.totalGold = 1234; d.totalDiamond = 5; });
        Open("Mainmenu");
        menu = MenuController.mc;
        Assert.Equal(7, menu.dayMission1);
        Assert.Equal("1234", menu.txtTotalGold.text);
        Assert.Equal("5", menu.txtTotalDiamond.text);
        // With a save present the start panel is not shown at all, so BtnStartPanel is not needed
        // here.
        Assert.False(menu.startPanel.activeSelf);
    }
}

public class UpgradeTests : Play
{
    /// <summary>
    /// Starts with 1000 gold and the menu tutorial done; track 1 of the red dispenser costs 440
    /// gold at level 1 and no gem.
    /// </summary>
    [Fact]
    public void M2_BuyingAnUpgradeTakesGold_RaisesTheLevel_ScalesThePrice_Saves()
    {
        var menu = Menu(d => d.totalGold = 1000);
        menu.btnOnUpgrades();
        var up = UpgradesControl.upgrades;
        Assert.True(menu.upgradesPanel.activeSelf);
        Assert.Equal("Red Dispenser", up.txtTitleProduct.text);
        up.ListBtnUpgrade(1);
        Assert.Equal("440", up.txtPriceUpgrades.text);
        Assert.False(up.priceDiamond.activeSelf);

        up.BtnPurchaseUp();
        Assert.Equal(560, menu.totalGold);
        Assert.Equal(2, up.allLevelProduct.levelRedDispender[1]);
        // The next price is 440 × 1.93 = 849.2; the text drops the fraction, while the save keeps
        // 849.2, as the two-decimal check below shows.
        Assert.Equal("849", up.txtPriceUpgrades.text);
        var save = Save();
        Assert.Equal(2, save.levelRedDispender[1]);
        Assert.Equal(440 * 1.93f, save.priceRedDispender[1], 2);
        // Track 1 is the red dispenser's capacity: level 2 saves 15, where level 1 gives the 10
        // seen in the next test's save.
        Assert.Equal(15, save.capaRed);
        Assert.Equal(560, save.totalGold);
        Engine.Run(2f);
        Assert.Equal(2, menu.levelSilder[1].GetComponent<SliderUpgradeCtrl>().levelProduct.value);
        Assert.Equal(5, up.sliderParent[0].value);
    }

    /// <summary>
    /// Plenty of gold but no gems, so each refusal in the first half comes from the gem price; the
    /// levels written into the save put some tracks on a gem step or at their cap.
    /// </summary>
    [Fact]
    public void M2_GemSteps_Caps_Max_AndWhichPanelAShortfallOpens()
    {
        var menu = Menu(d =>
        {
            d.totalGold = 100000;
            d.levelRedDispender = new() { 1, 1, 4, 1, 1 };
            d.levelCornDog = new() { 2, 4, 1 };
            d.levelStraw = new() { 5, 1, 1 };
            d.priceStraw = new() { 0, 550, 330 };
        });
        menu.btnOnUpgrades();
        var up = UpgradesControl.upgrades;
        up.ListBtnUpgrade(2);                      // dispenser track at 4: its last step costs 1 gem
        Assert.True(up.priceDiamond.activeSelf);
        Assert.Equal("1", up.txtPriceDiamondUpgrades.text);
        up.BtnPurchaseUp();                        // gold enough, no gem
        // A gem shortfall swaps the upgrades panel for the more-gem panel and leaves the level
        // where it was.
        Assert.True(menu.moreGemPanel.activeSelf);
        Assert.False(menu.upgradesPanel.activeSelf);
        Assert.Equal(4, up.allLevelProduct.levelRedDispender[2]);

        up.ListBtnUpgrade(12);                     // grill space: cap 3, gem step (5) at 2
        Assert.Equal(3, up.slTitle1.maxValue);
        Assert.Equal(5, up.diamondUpgrades);
        up.ListBtnUpgrade(15);                     // straw quantity at its cap
        Assert.Equal("Max", up.txtPriceUpgrades.text);

        menu.totalDiamond = 10;
        up.AllBtnUpgrades(3);                      // the whole corn-dog product: 5 + 5 gems
        Assert.Equal("10", up.txtPriceDiamondUpgrades.text);
        // One purchase raises every corn-dog track by a level, from 2, 4, 1 to 3, 5, 2, and spends
        // all 10 gems.
        up.BtnPurchaseUp();
        Assert.Equal(new[] { 3, 5, 2 }, up.allLevelProduct.levelCornDog);
        Assert.Equal(0, up.allPriceInitial.priceCornDog[0]);
        Assert.Equal(0, menu.totalDiamond);
        // The save holds derived stats as well as levels; the straw and red-dispenser values here
        // come from the levels written by Saved at the start, not from a purchase in this test.
        var save = Save();
        Assert.Equal((3, 6), (save.quantityCornDog, save.durationCornDog));
        Assert.Equal((25, 7f), (save.quantityStraw, save.durationStraw));
        Assert.Equal((10, 2f, 4.5f), (save.capaRed, save.restockRed, save.fillRed));

        // With 10 gold the gold-priced track 0 falls short, which opens the more-coin panel and
        // takes nothing.
        menu.totalGold = 10;
        up.ListBtnUpgrade(0);
        up.BtnPurchaseUp();
        Assert.True(menu.moreCoinPanel.activeSelf);
        Assert.Equal(10, menu.totalGold);
    }
}

public class MenuPanelTests : Play
{
    [Fact]
    public void M3_GoalsPopupShowsLifetimeTotals()
    {
        // The popup reads lifetime totals, not the current gold: allTotalGold, allTotalGuest,
        // totalTip and the day feed the texts and the four goal sliders.
        var menu = Menu(d => { d.allTotalGold = 500; d.allTotalGuest = 12; d.totalTip = 3; d.dayMission1 = 5; });
        menu.OnPopupGoad();
        Assert.True(menu.popupGoals.activeSelf);
        Assert.Equal(("500", "12", "5"), (menu.txtAllTotalGold.text, menu.txtAllTotalGuest.text, menu.txtDay.text));
        Assert.Equal((500f, 12f, 3f, 5f), (menu.slGoal1.value, menu.slGoal2.value, menu.slGoal3.value, menu.slGoal5.value));
        menu.OffPopupGoad();
        Assert.False(menu.popupGoals.activeSelf);
        // Closing the popup also returns uiMenu to its OnUIMenu state.
        Assert.Equal("OnUIMenu", menu.uiMenu.state);
    }

    [Fact]
    public void M4_ShopAnswersUnpaid_AnApprovedPurchaseAddsThePackAndSaves()
    {
        // The gold panel shows after half a second of frames; its first pack shows $ 0.99 even
        // though the store reports no localized price for gold_pack1.
        var menu = Menu(d => d.totalGold = 10);
        menu.OnGoldIap();
        Engine.Run(0.5f);
        var iap = IapPanel._iap;
        Assert.True(iap.goldPanel.activeSelf);
        Assert.Equal("$ 0.99", iap.goldPanel.transform.GetChild(0).GetComponent<BouderIAP>().txtPrice.text);
        Assert.Null(Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack1));

        // Without ApproveNextPurchase the purchase is not paid and gold stays at 10.
        iap.BuyGold(0);
        Assert.Equal(10, menu.totalGold);
        // Approves one purchase only: pack 2 adds 32500 to the 10 gold, and the same pack bought
        // again afterwards adds nothing.
        UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchase();
        iap.BuyGold(2);
        Assert.Equal(32510, menu.totalGold);
        Assert.Equal(32510, Save().totalGold);
        iap.BuyGold(2);
        Assert.Equal(32510, menu.totalGold);
        // Only has to run without logging an error; Dispose fails the test if Engine.Errors is not
        // empty.
        Purchase.instance.RestorePurchases();
        menu.OffIapPanel();
        Assert.False(menu.iapPanel.activeSelf);

        menu.OnDiamondIap();
        Assert.True(iap.diamondPanel.activeSelf);
        UnityEngine.Purchasing.UnityPurchasing.ApproveNextPurchase();
        // Index 4 is the fifth diamond pack: it saves 2000 gems from none and logs
        // diamond_pakage5:1 to the tracking form.
        iap.BuyDiamond(4);
        Assert.Equal(2000, Save().totalDiamond);
        Assert.Contains("diamond_pakage5:1", TrackingForm.instance.log);
    }

    [Fact]
    public void M5_RewardVideoGivesGoldAndGems_NoVideoSaysSo()
    {
        // Video rewards pay without a purchase: one free gold video adds 100 to the 10 gold and
        // one free gem video adds 2 to none, and both are saved at once.
        var menu = Menu(d => d.totalGold = 10);
        menu.OnGoldIap();
        IapPanel._iap.BtnFreeGold();
        IapPanel._iap.BtnFreeDiamond();
        Assert.Equal((110f, 2f), (menu.totalGold, menu.totalDiamond));
        Assert.Equal((110f, 2f), (Save().totalGold, Save().totalDiamond));

        // With no video ready the button only shows the no-ads message and pays nothing.
        AdManager.videoReady = false;
        IapPanel._iap.BtnFreeGold();
        Assert.Equal("No available ads at the moment", menu.txtLab.text);
        Assert.Equal(110, menu.totalGold);
    }

    [Fact]
    public void M6_BoostDoublesGoldForThreeDays_AndEndsOnItsDay()
    {
        // Day 5 with one gem: UseGemBoost spends it, sets x2GoldIngame to 2 and saves
        // totalDayBoost 8, which is day 5 plus three days, then disables the boost button.
        var menu = Menu(d => { d.dayMission1 = 5; d.totalDiamond = 1; });
        menu.OnBoostPanel();
        Assert.True(menu.boostPanel.activeSelf);
        menu.OnBuyGemPanel();
        menu.UseGemBoost();
        Assert.Equal((2, 8, 0f), (Save().x2GoldIngame, Save().totalDayBoost, Save().totalDiamond));
        Assert.False(menu.btnBoost.interactable);

        menu.OnBuyGemPanel();
        menu.UseGemBoost();                        // no gem left
        Assert.True(menu.moreGemPanel.activeSelf);

        AdManager.videoReady = false;
        menu.CheckLoadVideoBoost();
        Assert.Equal("No available ads at the moment", menu.txtLab.text);

        // On day 8 the saved end day of 8 is reached, so opening the menu ends the boost:
        // x2GoldIngame goes back to 1, totalDayBoost to 0, and the button is enabled again.
        Saved(d => { d.dayMission1 = 8; d.totalDayBoost = 8; d.x2GoldIngame = 2; d.tutorial = 28; });
        Open("Mainmenu");
        Assert.Equal((1, 0), (Save().x2GoldIngame, Save().totalDayBoost));
        Assert.True(MenuController.mc.btnBoost.interactable);

        // A watched video also starts the boost, ending on day 8 + 3 = 11.
        AdManager.videoReady = true;
        MenuController.mc.CheckLoadVideoBoost();
        Assert.Equal((2, 11), (Save().x2GoldIngame, Save().totalDayBoost));
    }

    [Fact]
    public void M7_RatePromptOnDay11AfterPlay_AnswerIsKept()
    {
        // With outGamePlay at 1 as on a return from play, day 10 shows no rate prompt and day 11
        // does.
        Saved(d => { d.dayMission1 = 10; d.tutorial = 28; });
        MenuController.outGamePlay = 1;
        Open("Mainmenu");
        Assert.False(MenuController.mc.ratePanel.activeSelf);

        Saved(d => { d.dayMission1 = 11; d.tutorial = 28; });
        Open("Mainmenu");
        var menu = MenuController.mc;
        Assert.True(menu.ratePanel.activeSelf);
        // BtnRate leads to the link panel; following the link opens the Play store page and saves
        // checkRate.
        menu.BtnRate();
        Assert.True(menu.rateLink.activeSelf);
        menu.BtnRateLink();
        Assert.StartsWith("https://play.google.com/store/apps/details", Application.openedURL);
        Assert.True(Save().checkRate);

        // Once checkRate is saved, neither opening the menu nor closing the start panel brings the
        // prompt back.
        Open("Mainmenu");
        Assert.False(MenuController.mc.ratePanel.activeSelf);
        MenuController.mc.BtnStartPanel();
        Assert.False(MenuController.mc.ratePanel.activeSelf);

        // A new save has checkRate false, so the prompt shows again; declining it with BtnExitRate
        // saves checkRate as well.
        Saved(d => { d.dayMission1 = 11; d.tutorial = 28; });
        Open("Mainmenu");
        MenuController.mc.BtnExitRate();
        Assert.False(MenuController.mc.ratePanel.activeSelf);
        Assert.True(Save().checkRate);
    }

    [Fact]
    public void M8_RecipesAndSettingsPanelsOpenAndClose()
    {
        var menu = Menu();
        // Settings opens over the black panel; recipes replaces settings, and closing recipes
        // hides the black panel too.
        menu.BtnOnSetting();
        Assert.True(menu.settingPanel.activeSelf && menu.blackPanel.activeSelf);
        menu.BtnOnRecipesPanel();
        Assert.True(menu.recipesPanel.activeSelf);
        Assert.False(menu.settingPanel.activeSelf);
        menu.BtnOffRecipesPanel();
        Assert.False(menu.recipesPanel.activeSelf || menu.blackPanel.activeSelf);
        menu.BtnOnSetting();
        menu.BtnOffSetting();
        Assert.False(menu.settingPanel.activeSelf);
        menu.moreCoinPanel.SetActive(true);
        menu.moreGemPanel.SetActive(true);
        // The more-gold and more-gem panels are opened by hand here only to check that their close
        // buttons hide them.
        menu.OffMoreGold();
        menu.OffMoreGem();
        Assert.False(menu.moreCoinPanel.activeSelf || menu.moreGemPanel.activeSelf);
    }

    [Fact]
    public void M9_MusicAndSoundStatesAreKeptAcrossRuns()
    {
        // OffMusic and OffSound set the two sources to volume 0 at once.
        Menu();
        MusicController.music.OffMusic();
        SoundManager.sound.OffSound();
        Assert.Equal(0, MusicController.music.backGoundMusic.volume);
        Assert.Equal(0, SoundManager.sound.au.volume);
        Assert.True(SoundManager.sound.au.played.Count > 0);

        // Reload drops the prefs held in memory, so this Open reads only what was written to the
        // file: the off states must have been saved.
        PlayerPrefs.Reload();
        Open("Mainmenu");
        Assert.Equal(0, MusicController.music.backGoundMusic.volume);
        Assert.True(MusicController.music.btMusicOn.activeSelf && !MusicController.music.btMusicOff.activeSelf);
        Assert.Equal(0, SoundManager.sound.au.volume);
        // Only au is muted; the AudioSource on SoundManager's first child keeps volume 1.
        Assert.Equal(1, SoundManager.sound.transform.GetChild(0).GetComponent<AudioSource>().volume);

        MusicController.music.OnMusic();
        SoundManager.sound.OnSound();
        // Turning both back on and reloading again gives volume 1 on both sources.
        PlayerPrefs.Reload();
        Open("Mainmenu");
        Assert.Equal((1f, 1f), (MusicController.music.backGoundMusic.volume, SoundManager.sound.au.volume));
    }

    [Fact]
    public void M10_MenuTutorial_Steps25To28()
    {
        // Tutorial 25 is the menu stretch: the start panel gives way to tutoMain1, and the map
        // button stays locked until the save reaches 28.
        Saved(d => { d.tutorial = 25; d.totalGold = 100; });
        Open("Mainmenu");
        var menu = MenuController.mc;
        menu.BtnStartPanel();
        Assert.True(menu.tutoMain1.activeSelf);
        Assert.False(menu.btnChoiceMap1.interactable);

        // Opening upgrades at this step grants 500 gold and a gem (100 to 600, 0 to 1), saves at
        // once and offers only track 10.
        menu.btnOnUpgrades();
        Assert.Equal((600f, 1f, 26), (menu.totalGold, menu.totalDiamond, menu.tuto));
        Assert.Equal(600f, Save().totalGold);
        Assert.False(UpgradesControl.upgrades.allBtnUpgrades[0].activeSelf);
        Assert.True(UpgradesControl.upgrades.allBtnUpgrades[10].activeSelf);

        // Buying track 10 moves the save to 27 and shows tutoMain3; closing upgrades saves 28, and
        // the map button is enabled a frame later.
        UpgradesControl.upgrades.ListBtnUpgrade(10);
        UpgradesControl.upgrades.BtnPurchaseUp();
        Assert.Equal(27, Save().tutorial);
        Assert.True(menu.tutoMain3.activeSelf);
        menu.btnOffUpgrades();
        Assert.Equal(28, Save().tutorial);
        Engine.Step();
        Assert.True(menu.btnChoiceMap1.interactable);
    }

    [Fact]
    public void M11_PlayLoadsGamePlay_FirstSessionEventOnce()
    {
        // Pressing play twice logs session_action:yes only once and sets firstSession to 1;
        // GamePlay is not loaded after 2.5 s but is after 3.5 s.
        var menu = Menu();
        menu.LoadingScene();
        menu.LoadingScene();
        Assert.True(menu.loadingPanel.activeSelf);
        Assert.Single(TrackingForm.instance.log, "session_action:yes");
        Assert.Equal(1, PlayerPrefs.GetInt("firstSession"));
        Engine.Run(2.5f);
        Assert.Equal("Mainmenu", Engine.SceneName);
        Engine.Run(1f);
        Assert.Equal("GamePlay", Engine.SceneName);
    }
}
