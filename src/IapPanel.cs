/*
 * Drives the coin and gem shop panel. Each time it is enabled, it shows the gold or diamond
 * section chosen by MenuController.mc.typeShop. Its buttons forward a pack index to the Purchase
 * singleton, and Purchase calls back into FinishBuyIap once the store confirms a sale. Reward-ad
 * buttons grant fixed amounts through AdManager callbacks. Every credit follows the same order:
 * add to the MenuController totals, reload the saved Data JSON from PlayerPrefs, overwrite only
 * the currency fields, and write it back, so other saved progress is kept.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using System;
public class IapPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and used by Purchase.ProcessPurchase to reach FinishBuyIap, so this panel must
    /// have awakened before a sale is processed.
    /// </summary>
    public static IapPanel _iap;
    [SerializeField] public GameObject goldPanel, diamondPanel;
    [SerializeField] Text txtTitleShop;
    /// <summary>
    /// Fallback record used when no save exists yet; in that case the fresh defaults of Data are
    /// written out along with the new totals.
    /// </summary>
    Data myData = new Data();
    void Awake()
    {
        _iap = this;
    }
    /// <summary>
    /// Runs on every activation, so the title and section follow whatever typeShop holds at that
    /// moment.
    /// </summary>
    void OnEnable()
    {
        InitIap();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void InitIap()
    {
        // typeShop 0 selects the gold section; any other value selects the gem section.
        if (MenuController.mc.typeShop == 0)
        {
            txtTitleShop.text = "Get more coins!";
            goldPanel.SetActive(true);
        }
        else
        {
            txtTitleShop.text = "Get more gems!";
            diamondPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Index 0 to 4 maps to pack1 to pack5, and any other index is ignored. Only the store request
    /// starts here; crediting happens later in FinishBuyIap.
    /// </summary>
    public void BuyGold(int index)
    {
        switch (index)
        {
            case 0:
                Purchase.instance.BuyGold_pack1();
                break;
            case 1:
                Purchase.instance.BuyGold_pack2();
                break;
            case 2:
                Purchase.instance.BuyGold_pack3();
                break;
            case 3:
                Purchase.instance.BuyGold_pack4();
                break;
            case 4:
                Purchase.instance.BuyGold_pack5();
                break;
        }
    }
    public void BuyDiamond(int index)
    {
        switch (index)
        {
            case 0:
                Purchase.instance.BuyDiamond_pack1();
                break;
            case 1:
                Purchase.instance.BuyDiamond_pack2();
                break;
            case 2:
                Purchase.instance.BuyDiamond_pack3();
                break;
            case 3:
                Purchase.instance.BuyDiamond_pack4();
                break;
            case 4:
                Purchase.instance.BuyDiamond_pack5();
                break;
        }
    }
    /// <summary>
    /// Packs 0 to 4 are gold and 5 to 9 are gems, in the order ProcessPurchase passes them. For
    /// example, pack 2 adds 32500 gold and pack 7 adds 260 gems. Unknown values credit nothing but
    /// still save.
    /// </summary>
    public void FinishBuyIap(int pack)
    {
        switch (pack)
        {
            case 0:
                MenuController.mc.totalGold += 2500;
                break;
            case 1:
                MenuController.mc.totalGold += 7500;
                break;
            case 2:
                MenuController.mc.totalGold += 32500;
                break;
            case 3:
                MenuController.mc.totalGold += 105250;
                break;
            case 4:
                MenuController.mc.totalGold += 250000;
                break;
            case 5:
                MenuController.mc.totalDiamond += 20;
                break;
            case 6:
                MenuController.mc.totalDiamond += 60;
                break;
            case 7:
                MenuController.mc.totalDiamond += 260;
                break;
            case 8:
                MenuController.mc.totalDiamond += 850;
                break;
            case 9:
                MenuController.mc.totalDiamond += 2000;
                break;
        }
        // Reloading first keeps any fields that other classes saved since this panel last read
        // them; only the two totals are replaced.
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
        }
        myData.totalGold = MenuController.mc.totalGold;
        myData.totalDiamond = MenuController.mc.totalDiamond;
        SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
    }
    public void BtnFreeGold()
    {
        if (AdManager.IsReady())
        {
            // WatchVideoFreeGold is handed over as the callback, so the reward is granted there
            // rather than here.
            AdManager.ShowRewardVideo(WatchVideoFreeGold, null, "shop");
        }
        else
        {
            MenuController.mc.txtLab.text = "No available ads at the moment";
            MenuController.mc.txtLab.gameObject.SetActive(true);
        }
    }
    public void WatchVideoFreeGold()
    {
        //Cloud Tracking
        int track = TrackingForm.instance.AdsFreeGold;
        // The pre-increment stores and reports the same new count; for example, 4 becomes 5 in
        // both places.
        TrackingForm.instance.AdsFreeGold = ++track;
        TrackingForm.instance.TrackAds("AdsGoldShop", track);
        MenuController.mc.txtLab.text = "Reward 100 Golds";
        MenuController.mc.txtLab.gameObject.SetActive(true);
        MenuController.mc.totalGold += 100;
        // Same load-modify-save order as FinishBuyIap, but only totalGold is written.
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
        }
        myData.totalGold = MenuController.mc.totalGold;
        SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
    }
    public void BtnFreeDiamond()
    {
        if (AdManager.IsReady())
        {
            AdManager.ShowRewardVideo(WatchVideoFreeDiamond, null, "shop");
        }
        else
        {
            MenuController.mc.txtLab.text = "No available ads at the moment";
            MenuController.mc.txtLab.gameObject.SetActive(true);
        }
    }
    public void WatchVideoFreeDiamond()
    {
        //Cloud Tracking
        int track = TrackingForm.instance.AdsFreeDiamond;
        TrackingForm.instance.AdsFreeDiamond = ++track;
        TrackingForm.instance.TrackAds("AdsDiamondShop", track);
        MenuController.mc.txtLab.text = "Reward 2 Gems";
        MenuController.mc.txtLab.gameObject.SetActive(true);
        // Gems are added before saving so the saved total includes this reward.
        MenuController.mc.totalDiamond += 2;
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
        }
        myData.totalDiamond = MenuController.mc.totalDiamond;
        SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
    }
}
