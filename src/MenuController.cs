/*
 * Runs the main menu. It loads the player's save from a JSON string in PlayerPrefs, shows the
 * currency totals, and opens and closes panels while switching the uiMenu animator between its on
 * and off states. It also drives the menu part of the tutorial, a three-day gold boost paid with a
 * diamond or a reward video, and a one-time rating prompt. Each save first re-reads the stored
 * JSON into myData, changes only its own fields and writes it back, so values stored by other code
 * are kept. OnEnable loads the data before Start checks the boost and rating state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    private static MenuController _menu;
    /// <summary>
    /// Finds the scene's MenuController on first use and caches it; the result is null if none
    /// exists.
    /// </summary>
    public static MenuController mc
    {
        get
        {
            if (_menu == null)
            {
                _menu = GameObject.FindObjectOfType<MenuController>();
            }
            return _menu;
        }
    }

    /// <summary>
    /// Working copy of the save record. Most writes refresh it from PlayerPrefs first, so between
    /// saves it can differ from the fields below.
    /// </summary>
    private Data myData = new Data();
    public Animator uiMenu;
    public GameObject blackPanel;
    [SerializeField]
    public GameObject loadingPanel, recipesPanel, startPanel, popupGoals, buyGemPanel, upgradesPanel, iapPanel, boostPanel;
    /// <summary>
    /// Current day number. It starts at 1 when no save exists and drives both boost expiry and the
    /// rating prompt.
    /// </summary>
    [SerializeField]
    public int dayMission1;
    [SerializeField]
    public Text txtDay;
    [SerializeField]
    public int allTotalGuest;
    [SerializeField]
    public Text txtAllTotalGuest;
    [SerializeField]
    public Slider progressDay;
    [SerializeField]
    public float allTotalGold;
    [SerializeField]
    public Text txtAllTotalGold;
    /// <summary>
    /// Which shop tab was opened: 0 for gold, 1 for diamonds.
    /// </summary>
    [HideInInspector]
    public int typeShop;
    public float totalGold, totalDiamond;
    public Text txtTotalGold, txtTotalDiamond;
    public List<GameObject> levelSilder;
    /// <summary>
    /// Static, so it keeps its value across scene loads. It stays 0 until the start button is
    /// pressed, so the start panel appears only on the first menu visit.
    /// </summary>
    public static int outGamePlay;
    public GameObject settingPanel;
    public Slider slGoal1, slGoal2, slGoal3, slGoal4, slGoal5;
    public GameObject particle;
    [SerializeField]
    public bool checkRate;
    [SerializeField]
    public GameObject ratePanel, rateLink, tutoMain1, tutoMain2, tutoMain3;
    [SerializeField]
    public Button btnChoiceMap1;
    /// <summary>
    /// x2goldIngame is 2 while a boost runs and 1 once it ends; totalDayBoost is the day the boost
    /// ends, or 0 when none is pending.
    /// </summary>
    public int x2goldIngame, totalDayBoost;
    [SerializeField]
    public Button btnBoost;
    [SerializeField]
    public GameObject imgBuble;
    [SerializeField]
    public Text txtLab;
    public GameObject moreCoinPanel, moreGemPanel;
    /// <summary>
    /// tuto holds the saved tutorial step; checkFirtStart mirrors the firstSession counter in
    /// PlayerPrefs.
    /// </summary>
    public int tuto, checkFirtStart;
    /// <summary>
    /// Step 25 shows the first menu hint. Step 27 is finished here: hints 1 and 3 are hidden and
    /// step 28 is saved.
    /// </summary>
    private void OnEnable()
    {

        LoadDataMenu();
        if (tuto == 25)
        {
            tutoMain1.SetActive(true);
        }
        if (tuto == 27)
        {
            tuto = 28;
            tutoMain1.SetActive(false);
            tutoMain3.SetActive(false);
            if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
            {
                SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
                myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
            }
            myData.tutorial = tuto;
            SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
            PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
        }
    }
    /// <summary>
    /// CheckFirstStart and InitMainmenu run after OnEnable has loaded the save, so they see the
    /// stored day and boost values.
    /// </summary>
    private void Start()
    {
        
        CheckFirstStart();
        InitMainmenu();
        if (outGamePlay == 0)
        {
            startPanel.SetActive(true);
        }
        else
        {
            startPanel.SetActive(false);
        }
        TrackingForm.instance.TrackingSession("session_action", "MainMenu");
    }
    public void CheckFirstStart()
    {
        if (PlayerPrefs.HasKey("firstSession"))
        {
            checkFirtStart = PlayerPrefs.GetInt("firstSession");
        }
    }
    public void InitMainmenu()
    {
        // The rating prompt appears on day 11 only after returning from gameplay, and only if the
        // player has not already answered it.
        if (dayMission1 == 11 && outGamePlay == 1 && !checkRate)
        {
            blackPanel.SetActive(true);
            ratePanel.SetActive(true);
            uiMenu.Play("OffUIMenu");
        }
        // Once the current day reaches the stored end day, the boost has expired: gold returns to
        // x1, the button is enabled again and the reset is saved. For example, boosting on day 4
        // stores 7, so days 4 to 6 keep the button disabled and day 7 re-enables it. With no
        // pending boost (0), neither branch runs.
        if (totalDayBoost == dayMission1)
        {
            imgBuble.SetActive(true);
            btnBoost.transform.GetChild(0).gameObject.SetActive(true);
            btnBoost.interactable = true;
            x2goldIngame = 1;
            totalDayBoost = 0;
            SaveDiamond();
        }
        else if (totalDayBoost > 0 && totalDayBoost != dayMission1)
        {
            imgBuble.SetActive(false);
            btnBoost.interactable = false;
            btnBoost.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    private void Update()
    {
        // Totals are rounded for display only; 1234.6 gold shows as 1235.
        txtTotalGold.text = string.Empty + Mathf.Round(totalGold);
        txtTotalDiamond.text = string.Empty + Mathf.Round(totalDiamond);
        // The first map button stays locked for tutorial steps 25 to 27 and unlocks from step 28
        // on.
        if (tuto >= 25 && tuto < 28 && btnChoiceMap1.interactable)
        {
            btnChoiceMap1.interactable = false;
        }
        if (tuto >= 28 && !btnChoiceMap1.interactable)
        {
            btnChoiceMap1.interactable = true;
        }
    }
    /// <summary>
    /// Copies the saved totals, day, boost, tutorial step and rating flag into the fields, then
    /// calls SaveMainMenu. Without a save it starts on day 1.
    /// </summary>
    public void LoadDataMenu()
    {
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
            totalGold = myData.totalGold;
            totalDiamond = myData.totalDiamond;
            allTotalGold = myData.allTotalGold;
            allTotalGuest = myData.allTotalGuest;
            dayMission1 = myData.dayMission1;

            totalDayBoost = myData.totalDayBoost;
            tuto = myData.tutorial;
            checkRate = myData.checkRate;
            SaveData.dataSave.SaveMainMenu();
        }
        else
        {
            dayMission1 = 1;
            SaveData.dataSave.SaveMainMenu();
        }
    }
    //======================================================
    #region UPGRADES PANEL
    public void btnOnUpgrades()
    {
        // What the upgrades panel shows depends on the tutorial step. Before 25 every upgrade
        // button is hidden, at 25 a one-time reward is granted, at 26 visibility is left as it is,
        // and after 26 every button is shown.
        SoundManager.sound.PlayClickButton();
        TrackingForm.instance.TrackingSession("session_action", "Upgrades");
        blackPanel.SetActive(true);
        popupGoals.SetActive(false);
        if (uiMenu.name != "OffUIMenu")
        {
            uiMenu.Play("OffUIMenu");
        }

        if (tuto < 25)
        {
            for (int i = 0; i < UpgradesControl.upgrades.allBtnUpgrades.Count; i++)
            {
                UpgradesControl.upgrades.allBtnUpgrades[i].SetActive(false);
            }
        }

        else if (tuto == 25)
        {
            // The reward adds 500 gold and 1 diamond, and the 500 also counts toward the lifetime
            // gold total stored in the save.
            totalGold += 500f;
            totalDiamond += 1f;
            if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
            {
                SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
                myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
            }
            myData.totalDiamond = totalDiamond;
            myData.totalGold = totalGold;
            myData.allTotalGold += 500f;
            // The step is saved with the reward, so the reward is not granted again.
            myData.tutorial = 26;
            SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
            PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
            tuto = 26;
            tutoMain2.SetActive(true);
            // During this step, only upgrade buttons from index 10 onward are visible.
            for (int i = 0; i < UpgradesControl.upgrades.allBtnUpgrades.Count; i++)
            {
                if (i < 10)
                {
                    UpgradesControl.upgrades.allBtnUpgrades[i].SetActive(false);
                }
                else
                {
                    UpgradesControl.upgrades.allBtnUpgrades[i].SetActive(true);
                }
            }
        }

        else if (tuto > 26)
        {
            for (int i = 0; i < UpgradesControl.upgrades.allBtnUpgrades.Count; i++)
            {
                UpgradesControl.upgrades.allBtnUpgrades[i].SetActive(true);
            }
        }

        upgradesPanel.SetActive(true);
        // Steps up to 26 call AllBtnUpgrades(6) and set indexUpgrades to 27. Later steps run
        // CheckAllUpgrades(0) and AllBtnUpgrades(0), set indexUpgrades to 21 and call
        // IndexParentSlider.
        if (tuto <= 26)
        {
            UpgradesControl.upgrades.AllBtnUpgrades(6);
            UpgradesControl.upgrades.indexUpgrades = 27;
        }
        else
        {
            UpgradesControl.upgrades.CheckAllUpgrades(0);
            UpgradesControl.upgrades.AllBtnUpgrades(0);
            UpgradesControl.upgrades.indexUpgrades = 21;
            UpgradesControl.upgrades.IndexParentSlider();
        }


        // The integer addition happens before the string join, so mixing cup level 2 displays as
        // 3x.
        UpgradesControl.upgrades.txtTotalCup.text = UpgradesControl.upgrades.allLevelProduct.levelMixingCup + 1 + "x";

    }
    public void btnOffUpgrades()
    {
        SoundManager.sound.PlayClickExit();
        // Closing the upgrades panel during step 27 finishes that step and saves 28, the same as
        // OnEnable does.
        if (tuto == 27)
        {
            tuto = 28;
            tutoMain1.SetActive(false);
            tutoMain3.SetActive(false);
            if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
            {
                SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
                myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
            }
            myData.tutorial = tuto;
            SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
            PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
        }
        upgradesPanel.SetActive(false);
        blackPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    #endregion
    //======================================================
    #region GOAL PANEL
    public void OnPopupGoad()
    {
        SoundManager.sound.PlayClickButton();
        // The goal sliders read from myData as last loaded or saved, while the text labels use the
        // current fields. The fourth slider is always set to 0.
        slGoal1.value = myData.allTotalGold;
        slGoal2.value = myData.allTotalGuest;
        slGoal3.value = myData.totalTip;
        slGoal4.value = 0f;
        slGoal5.value = myData.dayMission1;
        txtAllTotalGold.text = string.Empty + allTotalGold;
        txtAllTotalGuest.text = string.Empty + allTotalGuest;
        progressDay.value = dayMission1;
        txtDay.text = string.Empty + dayMission1;
        blackPanel.SetActive(true);
        popupGoals.SetActive(true);
        uiMenu.Play("OffUIMenu");
    }
    public void OffPopupGoad()
    {
        SoundManager.sound.PlayClickExit();
        blackPanel.SetActive(false);
        popupGoals.SetActive(false);
        blackPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    #endregion
    //======================================================
    #region IAP PANEL
    public void OnGoldIap()
    {
        SoundManager.sound.PlayClickButton();
        // Step 27 also advances to 28 here, but this method does not write the step to the save.
        if (tuto == 27)
        {
            tuto = 28;
            tutoMain1.SetActive(false);
            tutoMain3.SetActive(false);
        }
        TrackingForm.instance.TrackingSession("session_action", "Shop");
        moreCoinPanel.SetActive(false);
        particle.SetActive(false);
        blackPanel.SetActive(true);
        typeShop = 0;
        iapPanel.SetActive(true);
        uiMenu.Play("OffUIMenu");
    }
    public void OnDiamondIap()
    {
        SoundManager.sound.PlayClickButton();
        TrackingForm.instance.TrackingSession("session_action", "Shop");
        moreGemPanel.SetActive(false);
        particle.SetActive(false);
        blackPanel.SetActive(true);
        typeShop = 1;
        iapPanel.SetActive(true);
        uiMenu.Play("OffUIMenu");
    }
    /// <summary>
    /// Closing the shop also hides both IapPanel tabs and turns the menu particle effect back on.
    /// </summary>
    public void OffIapPanel()
    {
        SoundManager.sound.PlayClickExit();
        particle.SetActive(true);
        IapPanel._iap.goldPanel.SetActive(false);
        IapPanel._iap.diamondPanel.SetActive(false);
        iapPanel.SetActive(false);
        blackPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    #endregion
    //======================================================
    #region RECIPES PANEL
    public void BtnOnRecipesPanel()
    {
        SoundManager.sound.PlayClickButton();
        TrackingForm.instance.TrackingSession("session_action", "Recipes");
        settingPanel.SetActive(false);
        recipesPanel.SetActive(true);
    }
    public void BtnOffRecipesPanel()
    {
        SoundManager.sound.PlayClickExit();
        recipesPanel.SetActive(false);
        blackPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    #endregion
    //======================================================
    #region SETTING
    public void BtnOnSetting()
    {
        SoundManager.sound.PlayClickButton();
        TrackingForm.instance.TrackingSession("session_action", "Setting");
        blackPanel.SetActive(true);
        settingPanel.SetActive(true);
        uiMenu.Play("OffUIMenu");
    }
    public void BtnOffSetting()
    {
        SoundManager.sound.PlayClickExit();
        blackPanel.SetActive(false);
        settingPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    #endregion
    //======================================================
    #region START
    public void BtnStartPanel()
    {
        SoundManager.sound.PlayClickButton();
        outGamePlay = 1;
        startPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
        // Covers the day-11 rating prompt when InitMainmenu skipped it because outGamePlay was
        // still 0. The activeSelf check avoids reopening a prompt that is already shown.
        if (dayMission1 == 11 && !ratePanel.activeSelf && !checkRate)
        {
            blackPanel.SetActive(true);
            ratePanel.SetActive(true);
            uiMenu.Play("OffUIMenu");
        }
    }
    #endregion
    //======================================================
    #region BOOST PANEL
    public void OnBoostPanel()
    {
        SoundManager.sound.PlayClickButton();
        TrackingForm.instance.TrackingSession("session_action", "Boost");
        blackPanel.SetActive(true);
        boostPanel.SetActive(true);
        uiMenu.Play("OffUIMenu");
    }
    public void OffBoostPanel()
    {
        SoundManager.sound.PlayClickExit();
        blackPanel.SetActive(false);
        boostPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    public void OnBuyGemPanel()
    {
        SoundManager.sound.PlayClickButton();
        boostPanel.SetActive(false);
        buyGemPanel.SetActive(true);
    }
    public void OffBuyGemPanel()
    {
        SoundManager.sound.PlayClickExit();
        blackPanel.SetActive(false);
        buyGemPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    #endregion
    //======================================================
    #region MORE GOLD/GEM PANEL
    public void OffMoreGold()
    {
        SoundManager.sound.PlayClickExit();
        // As in OnGoldIap, step 27 ends in memory only.
        if (tuto == 27)
        {
            tuto = 28;
            tutoMain1.SetActive(false);
            tutoMain3.SetActive(false);
        }
        blackPanel.SetActive(false);
        moreCoinPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    public void OffMoreGem()
    {
        SoundManager.sound.PlayClickExit();
        blackPanel.SetActive(false);
        moreGemPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    #endregion
    //==========BUY GEM FOR BOOST===========
    public void UseGemBoost()
    {
        // A boost costs 1 diamond and doubles in-game gold until three days later; bought on day
        // 4, it sets totalDayBoost to 7.
        if (totalDiamond >= 1f)
        {
            imgBuble.SetActive(false);
            btnBoost.interactable = false;
            btnBoost.transform.GetChild(0).gameObject.SetActive(false);
            totalDayBoost = dayMission1 + 3;
            totalDiamond -= 1f;
            x2goldIngame = 2;
            SaveDiamond();
            txtLab.text = "You have successfully boosted\n starluck Village for 3 days";
            txtLab.gameObject.SetActive(true);
            blackPanel.SetActive(false);
            buyGemPanel.SetActive(false);
            uiMenu.Play("OnUIMenu");
        }
        else
        {
            // Without a diamond, the boost and purchase panels close and the more-gems panel opens
            // instead.
            buyGemPanel.SetActive(false);
            moreGemPanel.SetActive(true);
            boostPanel.SetActive(false);
        }
    }
    public void LoadingScene()
    {
        loadingPanel.SetActive(true);
        // The first-session event is sent only while the stored counter is 0 or below. The counter
        // is then raised, and PlayerPrefs.Save writes it to disk at once.
        if (checkFirtStart <= 0)
        {
            TrackingForm.instance.TrackingSession("session_action", "yes");
            checkFirtStart++;
            PlayerPrefs.SetInt("firstSession", checkFirtStart);
            PlayerPrefs.Save();
        }
    }
    public void CheckLoadVideoBoost()
    {
        if (AdManager.IsReady())
        {
            // WatchVideoBoost is handed to AdManager as the reward callback for the boost video.
            AdManager.ShowRewardVideo(WatchVideoBoost, null, "boost");
        }
        else
        {
            txtLab.text = "No available ads at the moment";
            txtLab.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Grants the same three-day boost as UseGemBoost without spending a diamond. The incremented
    /// ad count is both stored and reported, so the two values match.
    /// </summary>
    public void WatchVideoBoost()
    {
        int tmp = TrackingForm.instance.AdsBoostCount;
        TrackingForm.instance.AdsBoostCount = tmp + 1;
        TrackingForm.instance.TrackAds("AdsBoost", tmp + 1);
        imgBuble.SetActive(false);
        boostPanel.SetActive(false);
        btnBoost.interactable = false;
        btnBoost.transform.GetChild(0).gameObject.SetActive(false);
        totalDayBoost = dayMission1 + 3;
        x2goldIngame = 2;
        SaveDiamond();
        txtLab.text = "You have successfully boosted\n starluck Village for 3 days";
        txtLab.gameObject.SetActive(true);
        blackPanel.SetActive(false);
        buyGemPanel.SetActive(false);
        uiMenu.Play("OnUIMenu");
    }
    #region RATE
    /// <summary>
    /// Swaps the rating prompt for the rating-link panel; checkRate is set only by BtnExitRate or
    /// BtnRateLink.
    /// </summary>
    public void BtnRate()
    {
        ratePanel.SetActive(false);
        rateLink.SetActive(true);
    }
    public void BtnExitRate()
    {
        TrackingForm.instance.TrackRate("rate", "later");
        blackPanel.SetActive(false);
        ratePanel.SetActive(false);
        rateLink.SetActive(false);
        uiMenu.Play("OnUIMenu");
        // Either answer saves checkRate as true, so the day-11 prompt does not appear again.
        checkRate = true;
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
        }
        myData.checkRate = checkRate;
        SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
    }
    public void BtnRateLink()
    {
        TrackingForm.instance.TrackRate("rate", "5star");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.cookingcrazecat.tomcat.restaurant");
        blackPanel.SetActive(false);
        rateLink.SetActive(false);
        uiMenu.Play("OnUIMenu");
        checkRate = true;
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
        }
        myData.checkRate = checkRate;
        SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
    }
    #endregion
    /// <summary>
    /// Saves the boost multiplier, the diamond total and the boost end day into the stored JSON,
    /// and keeps every other saved field as it was read.
    /// </summary>
    public void SaveDiamond()
    {
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
        }
        myData.x2GoldIngame = x2goldIngame;
        myData.totalDiamond = totalDiamond;
        myData.totalDayBoost = totalDayBoost;
        SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
    }
}
