// The "Mainmenu" scene, built in code as the scene file would hold it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using static Kit;

public static partial class Scenes
{
    public static void Register()
    {
        // Scenes are found by these names, so LoadScene calls must spell them the same.
        Engine.RegisterScene("Mainmenu", Mainmenu);
        Engine.RegisterScene("GamePlay", GamePlay);
        Engine.Physics = Contacts;
        ResetContacts();
    }

    /// <summary>Objects every scene has: the camera, the save holder (kept across loads), music and sound.</summary>
    static Transform Common(string scene)
    {
        Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        // Added only when none exists yet, so the one kept across loads is not doubled.
        if (Object.FindObjectOfType<SaveData>() == null) Add<SaveData>("SaveData");
        var music = Add<MusicController>("MusicController");
        music.backGoundMusic = music.gameObject.AddComponent<AudioSource>();
        var sound = Add<SoundManager>("SoundManager");
        sound.au = Add<AudioSource>("Effects");
        Add<AudioSource>("Ambience", sound.transform);
        return Obj(scene + "Blanks").transform;
    }

    static void Mainmenu()
    {
        var blanks = Common("Mainmenu");
        var music = Object.FindObjectsOfType<MusicController>().Last();
        var sound = Object.FindObjectsOfType<SoundManager>().Last();
        var ui = Obj("MenuCanvas").transform;
        music.btMusicOn = Obj("BtnMusicOn", ui);
        music.btMusicOff = Obj("BtnMusicOff", ui);
        sound.btSoundOn = Obj("BtnSoundOn", ui);
        sound.btSoundOff = Obj("BtnSoundOff", ui);
        Add<Purchase>("Purchase");

        var menu = ui.gameObject.AddComponent<MenuController>();
        menu.uiMenu = Anim("UIMenu", ui, 0.5f, 0.5f);
        menu.btnBoost = Add<Button>("BtnBoost", ui);
        Obj("BoostIcon", menu.btnBoost.transform);
        menu.progressDay = Add<Slider>("ProgressDay", ui);
        menu.progressDay.maxValue = 50;
        // Maxima of slGoal1 to slGoal5 in order: 100000, 1000, 1000, 1 and 50.
        var goals = new[] { 100000f, 1000f, 1000f, 1f, 50f };
        var sliders = goals.Select((max, i) => { var s = Add<Slider>("SlGoal" + (i + 1), ui); s.maxValue = max; return s; }).ToList();
        (menu.slGoal1, menu.slGoal2, menu.slGoal3, menu.slGoal4, menu.slGoal5) = (sliders[0], sliders[1], sliders[2], sliders[3], sliders[4]);
        menu.loadingPanel = Obj("LoadingPanel", ui, active: false);
        menu.loadingPanel.AddComponent<LoadingSecene>();
        menu.startPanel = Obj("StartPanel", ui, active: false);
        var logo = Add<LogoContrl>("Logo", menu.startPanel.transform);
        logo.allAnim = Add<SkeletonAnimation>("LogoSkeleton", logo.transform);
        menu.particle = Obj("Particle", ui);

        // The upgrades panel and its controller, which sits on the always-active canvas.
        var up = ui.gameObject.AddComponent<UpgradesControl>();
        menu.upgradesPanel = Obj("UpgradesPanel", ui, active: false);
        var panel = menu.upgradesPanel.transform;
        var data = new Data();
        up.allLevelProduct = new UpgradesControl.AllLevelProduct
        {
            levelRedDispender = data.levelRedDispender, levelYellowDispender = data.levelYellowDispender,
            levelBlueDispender = data.levelBlueDispender, levelCornDog = data.levelCornDog, levelStraw = data.levelStraw,
            levelFurniture = data.levelFurniture, levelMixingCup = data.levelMixingCup
        };
        up.allPriceInitial = new UpgradesControl.InitialPrice
        {
            priceRedDispender = data.priceRedDispender, priceyellowDispender = data.priceyellowDispender,
            priceBlueDispender = data.priceBlueDispender, priceCornDog = data.priceCornDog, priceStraw = data.priceStraw,
            priceFurniture = data.priceFurniture, priceMixingCup = data.priceMixingCup
        };
        up.cornDogImg = Obj("CornDogImg", panel);
        Add<Image>("Grill2", up.cornDogImg.transform);
        Add<Image>("Grill3", up.cornDogImg.transform);
        up.showProductChoice = Obj("ShowProductChoice", panel);
        for (int i = 0; i < 7; i++)
        {
            Obj("Product" + i, up.showProductChoice.transform, active: false);
            up.arrow.Add(Obj("Arrow" + i, panel));
            up.sliderParent.Add(Add<Slider>("ParentSlider" + i, panel));
            // Products 0 to 2 get a maximum of 20, 3 to 5 get 15, and product 6 gets 5.
            up.sliderParent[i].maxValue = i < 3 ? 20 : i < 6 ? 15 : 5;
        }
        for (int i = 0; i < 4; i++) up.panelIndex.Add(Obj("Row" + i, panel));
        for (int i = 0; i < 21; i++) up.allBtnUpgrades.Add(Obj("BtnUpgrade" + i, panel));
        // 22 level bars against 21 upgrade buttons; each bar tops out at 5.
        for (int i = 0; i < 22; i++)
        {
            var bar = Obj("LevelSlider" + i, panel);
            var ctrl = bar.AddComponent<SliderUpgradeCtrl>();
            ctrl.levelProduct = bar.AddComponent<Slider>();
            ctrl.levelProduct.maxValue = 5;
            menu.levelSilder.Add(bar);
        }
        foreach (var s in new[] { "slTitle1", "slTitle2", "slTitle3", "slTitle4" })
            Set(up, s, Add<Slider>(s, panel));
        // slTitle1 keeps the default maximum of 1.
        up.slTitle2.maxValue = up.slTitle3.maxValue = up.slTitle4.maxValue = 5;

        // The shop.
        menu.iapPanel = Obj("IapPanel", ui, active: false);
        var iap = menu.iapPanel.AddComponent<IapPanel>();
        iap.goldPanel = Obj("GoldPanel", menu.iapPanel.transform, active: false);
        iap.diamondPanel = Obj("DiamondPanel", menu.iapPanel.transform, active: false);
        var prices = new[] { 0.99f, 2.99f, 9.99f, 29.99f, 49.99f };
        for (int i = 0; i < 10; i++)
        {
            // Packs 0 to 4 go in the gold panel and 5 to 9 in the diamond panel; pointIndex keeps
            // running 0 to 9 across both.
            var label = Add<BouderIAP>("Pack" + i, (i < 5 ? iap.goldPanel : iap.diamondPanel).transform);
            label.pointIndex = i;
            // i % 5 repeats the price list: packs 0 and 5 both cost 0.99, packs 4 and 9 both
            // 49.99.
            label.price = prices[i % 5];
            label.txtPrice = label.gameObject.AddComponent<Text>();
        }

        Fill(blanks, menu, up, iap, music, sound);
        // blackPanel is set nowhere above, so it must be non-null once Fill returns, or this
        // throws.
        menu.blackPanel.SetActive(false);
    }
}
