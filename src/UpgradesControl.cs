/*
 * Runs an upgrade shop for seven product lines: the red, yellow and blue dispensers, corn dog,
 * straw, furniture and mixing cup. It stores each upgrade's level and next gold price, shows them
 * on sliders and labels, charges gold and diamonds when one is bought, and saves the result as
 * JSON in PlayerPrefs. AllBtnUpgrades opens a product tab covering all its rows, and
 * ListBtnUpgrade selects one row. Both leave the choice in indexUpgrades, goldLevelUpgrades and
 * diamondUpgrades, which BtnPurchaseUp reads to charge and apply the upgrade. After a purchase the
 * levels are turned into gameplay values, the sliders are refreshed and everything is written
 * back. Currency and panels come from MenuController.mc, and the JSON key and string come from
 * SaveData.dataSave.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// A scene component reached through the static upgrades property. Other components call its public
/// methods from UI buttons, then BtnPurchaseUp commits whatever selection is current.
/// </summary>
public class UpgradesControl: MonoBehaviour {

  /// <summary>
  /// Its first two children get their Image tint set when the grilling-space level
  /// (levelCornDog[0]) is 2 (first child) or 3 (both children). Lower levels do not reset the tint
  /// here.
  /// </summary>
  public GameObject cornDogImg;
  public Text txtTitleProduct;
  /// <summary>
  /// Shows the mixing cup level plus one with an "x" suffix, so level 2 displays "3x".
  /// </summary>
  public Text txtTotalCup;
  /// <summary>
  /// A parent object with one child display per product, in tab order: red, yellow, blue, corn dog,
  /// straw, furniture, mixing cup. ShowProductChoice keeps exactly one child active.
  /// </summary>
  public GameObject showProductChoice;
  /// <summary>
  /// Gold cost of the current selection. For a single row it is that row's price; for a whole tab
  /// it is the sum of the tab's row prices. A value of 0 or less is shown as "Max". BtnPurchaseUp
  /// compares it with MenuController.mc.totalGold and subtracts it.
  /// </summary>
  public float goldLevelUpgrades;
  /// <summary>
  /// Shows goldLevelUpgrades rounded to a whole number, or "Max" when it is not positive.
  /// </summary>
  public Text txtPriceUpgrades;
  /// <summary>
  /// Tab arrows, one per product index. ArrowImage turns the selected one by -90 degrees and resets
  /// the rest.
  /// </summary>
  public List<GameObject> arrow;

  /// <summary>
  /// Groups of scene objects per product, switched on or off together by the ProductX methods when
  /// a tab is chosen.
  /// </summary>
  public AllObjProduct allObjProduct;
  

  /// <summary>
  /// Row icons assigned to imgTitle1–imgTitle4 depending on the selected tab or row.
  /// </summary>
  public Sprite price;
  public Sprite capa;
  public Sprite restock;
  public Sprite tap;
  public Sprite cornDog;
  public Sprite corDogDuration;
  public Sprite straw;
  public Sprite strawDuration;
  public Sprite priceFurniture;
  public Sprite iconFurniture;
  public Sprite furnitureDuration;
  public Sprite cupMixing;

  /// <summary>
  /// Row sliders showing the current level of each upgrade row. slTitle1 gets maxValue 3 for
  /// grilling space and 5 for every other row.
  /// </summary>
  public Slider slTitle1;
  public Slider slTitle2;
  public Slider slTitle3;
  public Slider slTitle4;
  public Image imgTitle1;
  public Image imgTitle2;
  public Image imgTitle3;
  public Image imgTitle4;
  /// <summary>
  /// Row panels. A tab shows four for dispensers, three for corn dog, straw and furniture, and one
  /// for the mixing cup. A single-row selection shows only the first.
  /// </summary>
  public List<GameObject> panelIndex;
  public List<GameObject> allBtnUpgrades;
  
  /// <summary>
  /// Description of the selected upgrade. AllBtnUpgrades hides it, except on the mixing cup tab
  /// where it is the only row.
  /// </summary>
  public Text txtLabel;
  /// <summary>
  /// One summary slider per product in tab order. IndexParentSlider sets each to the sum of that
  /// product's levels.
  /// </summary>
  public List<Slider> sliderParent;

  /// <summary>
  /// Badge showing the diamond cost. It is hidden before each selection and shown only when
  /// diamonds are due.
  /// </summary>
  public GameObject priceDiamond;
  public Text txtPriceDiamondUpgrades;
  /// <summary>
  /// Diamond cost of the current selection. It becomes due when a row stands one level below its
  /// cap (4 of 5, or 2 of 3 for grilling space). That costs 1 per dispenser row and 5 for other
  /// products; tab selections add these up over their rows.
  /// </summary>
  public float diamondUpgrades;
  /// <summary>
  /// Levels per upgrade row. These lists are saved and restored through Data and drive sliders,
  /// prices and derived values.
  /// </summary>
  public AllLevelProduct allLevelProduct;
  /// <summary>
  /// Gold price of the next level per row, in the same order as the level lists. A price of 0 marks
  /// a maxed row.
  /// </summary>
  public InitialPrice allPriceInitial;
  /// <summary>
  /// Gameplay values derived from levels by AllValueProduct and persisted in Data.
  /// </summary>
  public TimeValueProduct allTimeValue;

  [System.Serializable]
  public class AllObjProduct
  {
    public List<GameObject> objRedDispender;
    public List<GameObject> objYellowDispender;
    public List<GameObject> objBlueDispender;

    public List<GameObject> objCornDog;
    public List<GameObject> objStraw;
    public List<GameObject> objFurniture;
  }

  [System.Serializable]
    public class AllLevelProduct
    {
      public List<int> levelRedDispender;
      public List<int> levelYellowDispender;
      public List<int> levelBlueDispender;

      public List<int> levelCornDog;
      public List<int> levelStraw;
      public List<int> levelFurniture;
      public int levelMixingCup;
    }
  [System.Serializable]
    public class InitialPrice
    {
      public List<float> priceRedDispender;
      public List<float> priceyellowDispender;
      public List<float> priceBlueDispender;

      public List<float> priceCornDog;
      public List<float> priceStraw;
      public List<float> priceFurniture;
      public float priceMixingCup;
    }
  [System.Serializable]
    public class TimeValueProduct
    {
      public int capaRed;
      public int crrCapaRed;
      public float restockRed;
      public float fillRed;

      public int capaYellow;
      public int crrCapaYellow;
      public float restockYellow;
      public float fillYellow;

      public int capaBlue;
      public int crrCapaBlue;
      public float restockBlue;
      public float fillBlue;

      public int quantityCornDog;
      public int durationCornDog;

      public int quantityStraw;
      public float durationStraw;

      public int tipFurniture;
      public float countertopFurniture;
      public float grillFurniture;
    }

  /// <summary>
  /// Cached result of the scene lookup done by the upgrades property.
  /// </summary>
  private static UpgradesControl _upgr;
  /// <summary>
  /// Selection that BtnPurchaseUp applies. Values 0–20 are single rows in ListBtnUpgrade's
  /// numbering; 21–27 mean every row of red, yellow, blue, corn dog, straw, furniture or mixing
  /// cup.
  /// </summary>
  public int indexUpgrades;
    /// <summary>
    /// Finds the first active UpgradesControl in the scene on first use and caches it. Unity's
    /// overloaded null check makes a destroyed cached instance count as null, which triggers a
    /// fresh search.
    /// </summary>
    public static UpgradesControl upgrades {
        get {
            if (_upgr == null) { 
             
                _upgr = FindObjectOfType<UpgradesControl>();

            }
            return _upgr;
        }
    }
    
 /// <summary>
 /// Working copy of the whole save record. Each save first reloads it from PlayerPrefs, so fields
 /// this class does not own (such as tutorial or totals) are kept.
 /// </summary>
 private Data myData = new Data();
  /// <summary>
  /// Loading and then saving straight away means a first run with no stored key writes the
  /// inspector defaults for levels, prices and values into a new save record.
  /// </summary>
  void Awake () { 
    LoadData ();
    SaveDataUpgrades ();
  }

  void Start()
  {
  }


  void Update()
  {

  }

  /// <summary>
  /// Copies saved levels, prices and derived values into the three holders. The saved lists replace
  /// the inspector lists by reference, so the holders and myData share the same List objects
  /// afterwards. With no stored key nothing changes, and the crrCapa fields are never restored.
  /// </summary>
  public void LoadData()
    {
        // Without this key there is no JSON to parse, so the inspector values remain in force.
        if (PlayerPrefs.HasKey (SaveData.dataSave.keyJson)) {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString (SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data> (SaveData.dataSave.jsonData);

            allLevelProduct.levelRedDispender = myData.levelRedDispender;
            allLevelProduct.levelYellowDispender = myData.levelYellowDispender;
            allLevelProduct.levelBlueDispender = myData.levelBlueDispender;
            allLevelProduct.levelCornDog = myData.levelCornDog;
            allLevelProduct.levelStraw = myData.levelStraw;
            allLevelProduct.levelFurniture = myData.levelFurniture;
            allLevelProduct.levelMixingCup = myData.levelMixingCup;

            allPriceInitial.priceRedDispender = myData.priceRedDispender;
            allPriceInitial.priceyellowDispender = myData.priceyellowDispender;
            allPriceInitial.priceBlueDispender = myData.priceBlueDispender;
            allPriceInitial.priceCornDog = myData.priceCornDog;
            allPriceInitial.priceStraw = myData.priceStraw;
            allPriceInitial.priceFurniture = myData.priceFurniture;
            allPriceInitial.priceMixingCup = myData.priceMixingCup;

            allTimeValue.capaRed = myData.capaRed;
            allTimeValue.restockRed = myData.restockRed;
            allTimeValue.fillRed = myData.fillRed;

            allTimeValue.capaYellow = myData.capaYellow;
            allTimeValue.restockYellow = myData.restockYellow;
            allTimeValue.fillYellow = myData.fillYellow;

            allTimeValue.capaBlue = myData.capaBlue;
            allTimeValue.restockBlue = myData.restockBlue;
            allTimeValue.fillBlue = myData.fillBlue;

            allTimeValue.quantityCornDog = myData.quantityCornDog;
            allTimeValue.durationCornDog = myData.durationCornDog;

            allTimeValue.quantityStraw = myData.quantityStraw;
            allTimeValue.durationStraw = myData.durationStraw;

            allTimeValue.tipFurniture = myData.tipFurniture;
            allTimeValue.countertopFurniture = myData.countertopFurniture;
            allTimeValue.grillFurniture = myData.grillFurniture;
        }
    }
  /// <summary>
  /// Sets each product's summary slider to the sum of its row levels. For example, red levels
  /// [2,1,0,3] give 6. Dispenser lists need four entries and the corn dog, straw and furniture
  /// lists need three. Sliders beyond the seventh are ignored, and with fewer sliders the later
  /// products are skipped.
  /// </summary>
  public void IndexParentSlider()
  {
    for(int i=0 ; i<sliderParent.Count ;i++)
    {
      switch (i) {
        case 0 :
          sliderParent[0].value = (allLevelProduct.levelRedDispender[0] + allLevelProduct.levelRedDispender[1] + allLevelProduct.levelRedDispender[2]
                                    + allLevelProduct.levelRedDispender[3] );
        break;
        case 1 :
        sliderParent[1].value = (allLevelProduct.levelYellowDispender[0] + allLevelProduct.levelYellowDispender[1] + allLevelProduct.levelYellowDispender[2]
                                    + allLevelProduct.levelYellowDispender[3] );
        break;
        case 2 :
        sliderParent[2].value = (allLevelProduct.levelBlueDispender[0] + allLevelProduct.levelBlueDispender[1] + allLevelProduct.levelBlueDispender[2]
                                    + allLevelProduct.levelBlueDispender[3] );
        break;
        case 3 :
        sliderParent[3].value = (allLevelProduct.levelCornDog[0] + allLevelProduct.levelCornDog[1] + allLevelProduct.levelCornDog[2] );
        break;
        case 4 :
        sliderParent[4].value = (allLevelProduct.levelStraw[0] + allLevelProduct.levelStraw[1] + allLevelProduct.levelStraw[2]);
        break;
        case 5 :
        sliderParent[5].value = (allLevelProduct.levelFurniture[0] + allLevelProduct.levelFurniture[1] + allLevelProduct.levelFurniture[2] );
        break;
        case 6 :
        sliderParent[6].value = (allLevelProduct.levelMixingCup );
        break;
      }
    }
  }
  /// <summary>
  /// Selects one upgrade row by index: 0–3 red, 4–7 yellow, 8–11 blue, 12–14 corn dog, 15–17 straw,
  /// 18–20 furniture. It shows the row's icon, label, level, gold price and any diamond cost on the
  /// first panel. Any other index keeps the previous costs but still stores the index and shows the
  /// label.
  /// </summary>
  public void ListBtnUpgrade(int index)
  {
    for(int i=0 ; i<panelIndex.Count ; i++)
    {
      // Only the first panel stays visible, because a single row is shown in slot one whichever
      // row was picked.
      if(i <= 0)
      {
        panelIndex[i].SetActive(true);
      }
      else
      {
        panelIndex[i].SetActive(false);
      }
    }
    // The badge is hidden first, and each case turns it back on only when the row sits at its
    // diamond level.
    priceDiamond.SetActive(false);
    switch (index) {
      case 0 :
        diamondUpgrades = 0;
        // Price row of the red dispenser. At level 4 the step to 5 also costs 1 diamond; otherwise
        // diamondUpgrades stays 0.
        if(allLevelProduct.levelRedDispender[0] == 4)
        {
          diamondUpgrades = 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = price;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceRedDispender[0];
        txtLabel.text = "Increase Selling price";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelRedDispender[0];
        // Child 0 of showProductChoice is the red dispenser display. Rows 4–7 show child 1 and
        // rows 8–11 show child 2.
        ShowProductChoice(0);
        break;
      case 1 :
        diamondUpgrades = 0;
        if(allLevelProduct.levelRedDispender[1] == 4)
        {
          diamondUpgrades = 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = capa;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceRedDispender[1];
        txtLabel.text = "Increase capacity perstock";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelRedDispender[1];
        ShowProductChoice(0);
        break;
      case 2 :
        diamondUpgrades = 0;
        if(allLevelProduct.levelRedDispender[2] == 4)
        {
          diamondUpgrades = 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = restock;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceRedDispender[2];
        txtLabel.text = "Shorten restock time";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelRedDispender[2];
        ShowProductChoice(0);
        break;
      case 3 :
        diamondUpgrades = 0;
        if(allLevelProduct.levelRedDispender[3] == 4)
        {
          diamondUpgrades = 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = tap;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceRedDispender[3];
        txtLabel.text = "Shorten fill time";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelRedDispender[3];
        ShowProductChoice(0);
        break;
      case 4:
        diamondUpgrades = 0;
        if(allLevelProduct.levelYellowDispender[0] == 4)
        {
          diamondUpgrades = 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = price;
        goldLevelUpgrades = 0f;
         goldLevelUpgrades += allPriceInitial.priceyellowDispender[0];
        txtLabel.text = "Increase Selling price";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelYellowDispender[0];
        ShowProductChoice(1);
        break;
      case 5:
        diamondUpgrades = 0;
        if(allLevelProduct.levelYellowDispender[1] == 4)
        {
          diamondUpgrades = 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = capa;
        goldLevelUpgrades = 0f;
         goldLevelUpgrades += allPriceInitial.priceyellowDispender[1];
        txtLabel.text = "Increase capacity perstock";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelYellowDispender[1];
        ShowProductChoice(1);
        break;
      case 6:
        diamondUpgrades = 0;
        if(allLevelProduct.levelYellowDispender[2] == 4)
        {
          diamondUpgrades = 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = restock;
        goldLevelUpgrades = 0f;
         goldLevelUpgrades += allPriceInitial.priceyellowDispender[2];
        txtLabel.text = "Shorten restock time";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelYellowDispender[2];
        ShowProductChoice(1);
        break;
      case 7:
        diamondUpgrades = 0;
        if(allLevelProduct.levelYellowDispender[3] == 4)
        {
          diamondUpgrades = 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = tap;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceyellowDispender[3];
        txtLabel.text = "Shorten fill time";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelYellowDispender[3];
        ShowProductChoice(1);
        break;
      case 8:
        diamondUpgrades = 0;
        if(allLevelProduct.levelBlueDispender[0] == 4)
        {
        diamondUpgrades = 1;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = price;
        goldLevelUpgrades = 0f;
         goldLevelUpgrades += allPriceInitial.priceBlueDispender[0];
        txtLabel.text = "Increase Selling price";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelBlueDispender[0];
        ShowProductChoice(2);
        break;
      case 9:
        diamondUpgrades = 0;
        if(allLevelProduct.levelBlueDispender[1] == 4)
        {
        diamondUpgrades = 1;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = capa;
        goldLevelUpgrades = 0f;
       goldLevelUpgrades += allPriceInitial.priceBlueDispender[1];
        txtLabel.text = "Increase capacity perstock";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelBlueDispender[1];
        ShowProductChoice(2);
        break;
      case 10:
        diamondUpgrades = 0;
        if(allLevelProduct.levelBlueDispender[2] == 4)
        {
        diamondUpgrades = 1;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = restock;
        goldLevelUpgrades = 0f;
         goldLevelUpgrades += allPriceInitial.priceBlueDispender[2];
        txtLabel.text = "Shorten restock time";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelBlueDispender[2];
        ShowProductChoice(2);
        break;
      case 11:
        diamondUpgrades = 0;
        if(allLevelProduct.levelBlueDispender[3] == 4)
        {
         diamondUpgrades = 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = tap;
        goldLevelUpgrades = 0f;
         goldLevelUpgrades += allPriceInitial.priceBlueDispender[3];
        txtLabel.text = "Shorten fill time";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelBlueDispender[3];
        ShowProductChoice(2);
        break;
      case 12:
        diamondUpgrades = 0;
        // Grilling space caps at 3, so its diamond step is at level 2 and costs 5.
        if(allLevelProduct.levelCornDog[0] == 2)
        {
        diamondUpgrades = 5;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        // Tints the first grill slot at level 2 and both slots at level 3, matching the same check
        // on the corn dog tab.
        if(allLevelProduct.levelCornDog[0] == 2)
        {
          cornDogImg.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color (255,255,255,255);
        }
        if(allLevelProduct.levelCornDog[0] == 3)
        {
          cornDogImg.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(255,255,255,255);
          cornDogImg.transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(255,255,255,255);
        }
        imgTitle1.sprite = cornDog;
        goldLevelUpgrades = 0f;
         goldLevelUpgrades += allPriceInitial.priceCornDog[0];
        txtLabel.text = "Add grilling space";
        // A slider maximum of 3 matches the grilling-space cap used in BtnPurchaseUp.
        slTitle1.maxValue = 3f;
        slTitle1.value = allLevelProduct.levelCornDog[0];
        ShowProductChoice(3);
        break;
      case 13:
       diamondUpgrades = 0;
        // Corn dog, straw and furniture rows charge 5 diamonds at level 4 instead of the dispenser
        // rows' 1.
        if(allLevelProduct.levelCornDog[1] == 4)
        {
        diamondUpgrades = 5;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = price;
        goldLevelUpgrades = 0f;
         goldLevelUpgrades += allPriceInitial.priceCornDog[1];
        txtLabel.text = "Increase Selling price";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelCornDog[1];
        ShowProductChoice(3);
        break;
      case 14:
        diamondUpgrades = 0;
        if(allLevelProduct.levelCornDog[2] == 4)
        {
        diamondUpgrades = 5;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = corDogDuration;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceCornDog[2];
        txtLabel.text = "Shorten grilling time";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelCornDog[2];
        ShowProductChoice(3);
        break;
      case 15:
       diamondUpgrades = 0;
        if(allLevelProduct.levelStraw[0] == 4)
        {
        diamondUpgrades = 5;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = straw;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceStraw[0];
        txtLabel.text = "Increase quantity perstock";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelStraw[0];
        ShowProductChoice(4);
        break;
      case 16:
       diamondUpgrades = 0;
        if(allLevelProduct.levelStraw[1] == 4)
        {
             diamondUpgrades = 5;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = price;
        goldLevelUpgrades = 0f;
         goldLevelUpgrades += allPriceInitial.priceStraw[1];
        txtLabel.text = "Increase Selling price";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelStraw[1];
        ShowProductChoice(4);
        break;
      case 17:
        diamondUpgrades = 0;
        if(allLevelProduct.levelStraw[2] == 4)
        {
        diamondUpgrades = 5;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = strawDuration;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceStraw[2];
        txtLabel.text = "Shorten restock time";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelStraw[2];
        ShowProductChoice(4);
        break;
      case 18:
       diamondUpgrades = 0;
        if(allLevelProduct.levelFurniture[0] == 4)
        {
        diamondUpgrades = 5;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = priceFurniture;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceFurniture[0];
        txtLabel.text = "Get bigger tips from customers";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelFurniture[0];
        ShowProductChoice(5);
        break;
      case 19:
        diamondUpgrades = 0;
        if(allLevelProduct.levelFurniture[1] == 4)
        {
        diamondUpgrades = 5;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = iconFurniture;
        goldLevelUpgrades = 0f;
        goldLevelUpgrades += allPriceInitial.priceFurniture[1];
        txtLabel.text = "Make customers wait longer";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelFurniture[1];
        ShowProductChoice(5);
        break;
      case 20:
       diamondUpgrades = 0;
        if(allLevelProduct.levelFurniture[2] == 4)
        {
        diamondUpgrades = 5;
         txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        imgTitle1.sprite = furnitureDuration;
        goldLevelUpgrades = 0f;
       goldLevelUpgrades += allPriceInitial.priceFurniture[2];
        txtLabel.text = "Shorten grilling time";
        slTitle1.maxValue = 5f;
        slTitle1.value = allLevelProduct.levelFurniture[2];
        ShowProductChoice(5);
        break;
    }
    // Stored after the switch so BtnPurchaseUp upgrades exactly this row on the next press.
    indexUpgrades = index;
    txtLabel.gameObject.SetActive(true);
    // A maxed row has price 0, so it reads "Max". Otherwise the price is rounded, for example
    // 372.49 shows as "372".
    if(goldLevelUpgrades >0)
    {
      txtPriceUpgrades.text = ""+Mathf.Round(goldLevelUpgrades);
    }
    else
    {
      txtPriceUpgrades.text = "Max";
    }
    
  }
  /// <summary>
  /// Turns the arrow at index by -90 degrees around z and resets every other arrow to 0. An index
  /// past the list resets them all.
  /// </summary>
  public void ArrowImage(int index)
  {
    for(int i=0 ;i<arrow.Count ; i++)
    {
      if( i != index)
      {
        arrow[i].transform.rotation = Quaternion.Euler(0, 0, 0);
      }
      else
      {
        arrow[i].transform.rotation = Quaternion.Euler(0, 0, -90);
      }
    }
  }
  /// <summary>
  /// Opens a product tab (0–6 in tab order) and sets up its rows, icons, sliders, scene objects and
  /// display. It sets indexUpgrades to 21–27 so that buying raises every row at once. The diamond
  /// cost is summed over rows at their diamond level, and CheckAllUpgrades at the end works out the
  /// gold total.
  /// </summary>
  public void AllBtnUpgrades(int index)
  {
    // The label describes one row, so it is hidden for a tab. The mixing cup case shows it again.
    txtLabel.gameObject.SetActive(false);
    priceDiamond.SetActive(false);
    switch (index) {
      case 0 :
      txtTitleProduct.text = "Red Dispenser";
      diamondUpgrades = 0;
      // Sums diamonds over the four red rows. For example, levels [4,4,2,5] give 2 diamonds, and
      // row 3's price is forced to 0 because it is maxed.
      for(int i=0 ; i<4 ; i++)
      {
        if(allLevelProduct.levelRedDispender[i] == 4)
        {
          diamondUpgrades += 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        // Forcing the price of a maxed row to 0 keeps it out of the gold sum in CheckAllUpgrades.
        if(allLevelProduct.levelRedDispender[i] == 5)
        {
          allPriceInitial.priceRedDispender[i] = 0;
        }
      }
      // All four row panels are used for a dispenser tab.
      for(int i=0 ; i<panelIndex.Count ; i++)
      {
        panelIndex[i].SetActive(true);
      }
      slTitle1.maxValue = 5f;
      slTitle1.value = allLevelProduct.levelRedDispender[0];
      slTitle2.value = allLevelProduct.levelRedDispender[1];
      slTitle3.value = allLevelProduct.levelRedDispender[2];
      slTitle4.value = allLevelProduct.levelRedDispender[3];
      imgTitle1.sprite = price;
      imgTitle2.sprite = capa;
      imgTitle3.sprite = restock;
      imgTitle4.sprite = tap;
      // The tab index doubles as the arrow index and as the showProductChoice child index.
      ArrowImage(index);
      ProductYellowDispender(false);
      ProductBlueDispender(false);
      ProductCornDog(false);
      ProductStraw(false);
      ProductFurniture(false);
      // The other product groups are hidden before this one is shown, so only the selected
      // product's objects remain active.
      ProductRedDispender(true);
      ShowProductChoice (index);
    // 21 tells BtnPurchaseUp to raise all four red rows together.
    indexUpgrades = 21;
        break;
      case 1 :
      txtTitleProduct.text = "Yellow Dispenser";
      diamondUpgrades = 0;
      for(int i=0 ; i<4 ; i++)
      {
        if(allLevelProduct.levelYellowDispender[i] == 4)
        {
          diamondUpgrades += 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        if(allLevelProduct.levelYellowDispender[i] == 5)
        {
          allPriceInitial.priceyellowDispender[i] = 0;
        }
      }
      for(int i=0 ; i<panelIndex.Count ; i++)
      {
        panelIndex[i].SetActive(true);
      }
      slTitle1.maxValue = 5f;
      slTitle1.value = allLevelProduct.levelYellowDispender[0];
      slTitle2.value = allLevelProduct.levelYellowDispender[1];
      slTitle3.value = allLevelProduct.levelYellowDispender[2];
      slTitle4.value = allLevelProduct.levelYellowDispender[3];
      imgTitle1.sprite = price;
      imgTitle2.sprite = capa;
      imgTitle3.sprite = restock;
      imgTitle4.sprite = tap;
      ArrowImage(index);
      ProductRedDispender(false);
      ProductBlueDispender(false);
      ProductCornDog(false);
      ProductStraw(false);
      ProductFurniture(false);
      ProductYellowDispender(true);
      ShowProductChoice (index);
    indexUpgrades = 22;
        break;
      case 2 :
      txtTitleProduct.text = "Blue Dispenser";
      diamondUpgrades = 0;
      for(int i=0 ; i<4 ; i++)
      {
        if(allLevelProduct.levelBlueDispender[i] == 4)
        {
          diamondUpgrades += 1;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        if(allLevelProduct.levelBlueDispender[i] == 5)
        {
          allPriceInitial.priceBlueDispender[i] = 0;
        }
      }
      for(int i=0 ; i<panelIndex.Count ; i++)
      {
        panelIndex[i].SetActive(true);
      }
      slTitle1.maxValue = 5f;
      slTitle1.value = allLevelProduct.levelBlueDispender[0];
      slTitle2.value = allLevelProduct.levelBlueDispender[1];
      slTitle3.value = allLevelProduct.levelBlueDispender[2];
      slTitle4.value = allLevelProduct.levelBlueDispender[3];
      imgTitle1.sprite = price;
      imgTitle2.sprite = capa;
      imgTitle3.sprite = restock;
      imgTitle4.sprite = tap;
      ArrowImage(index);
      ProductRedDispender(false);
      ProductYellowDispender(false);
      ProductCornDog(false);
      ProductStraw(false);
      ProductFurniture(false);
      ProductBlueDispender(true);
      ShowProductChoice (index);
    indexUpgrades = 23;
        break;
      case 3 :
      txtTitleProduct.text = "Gridlled CornDog";
      diamondUpgrades = 0;
      for(int i=0 ; i<3 ; i++)
      {
        // Row 0 is grilling space, with cap 3 and a diamond step at 2. The other two corn dog rows
        // use the usual 4 and 5.
        if(i <= 0)
        {
          if(allLevelProduct.levelCornDog[i] == 2)
          {
            diamondUpgrades += 5;
            txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
            priceDiamond.SetActive(true);
          }
          if(allLevelProduct.levelCornDog[i] == 3)
          {
            allPriceInitial.priceCornDog[i] = 0;
          }
        }
        else
        {
           if(allLevelProduct.levelCornDog[i] == 4)
          {
            diamondUpgrades += 5;
            txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
            priceDiamond.SetActive(true);
          }
          if(allLevelProduct.levelCornDog[i] == 5)
          {
            allPriceInitial.priceCornDog[i] = 0;
          }
        }
      }
      for(int i=0 ; i<panelIndex.Count ; i++)
      {
        panelIndex[i].SetActive(true);
      }
      // This second pass leaves only the first three panels visible, replacing the all-visible
      // state set just before.
      for(int i=0 ; i<panelIndex.Count ; i++)
      {
        if(i<3)
        {
          panelIndex[i].SetActive(true);
        }
        else
        {
          panelIndex[i].SetActive(false);
        }
      }
      // Applies the same grill-slot tint as ListBtnUpgrade does for case 12, based on the
      // grilling-space level.
      if(allLevelProduct.levelCornDog[0] == 2)
        {
          cornDogImg.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color (255,255,255,255);
        }
      if(allLevelProduct.levelCornDog[0] == 3)
      {
        cornDogImg.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(255,255,255,255);
        cornDogImg.transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(255,255,255,255);
      }
      // Only slTitle1 has its maximum changed here. It gets 3 because its row is grilling space.
      slTitle1.maxValue = 3f;
      slTitle1.value = allLevelProduct.levelCornDog[0];
      slTitle2.value = allLevelProduct.levelCornDog[1];
      slTitle3.value = allLevelProduct.levelCornDog[2];
      imgTitle1.sprite = cornDog;
      imgTitle2.sprite = price;
      imgTitle3.sprite = corDogDuration;
      ArrowImage(index);
      ProductRedDispender(false);
      ProductYellowDispender(false);
      ProductBlueDispender(false);
      ProductStraw(false);
      ProductFurniture(false);
      ProductCornDog(true);
      ShowProductChoice (index);
    indexUpgrades = 24;
        break;
      case 4 :
      txtTitleProduct.text = "Straw";
      diamondUpgrades = 0;
      for(int i=0 ; i<3 ; i++)
      {
        if(allLevelProduct.levelStraw[i] == 4)
        {
          diamondUpgrades += 5;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        if(allLevelProduct.levelStraw[i] == 5)
        {
          allPriceInitial.priceStraw[i] = 0;
        }
      }
      
      for(int i=0 ; i<panelIndex.Count ; i++)
      {
        if(i<3)
        {
          panelIndex[i].SetActive(true);
        }
        else
        {
          panelIndex[i].SetActive(false);
        }
      }
      slTitle1.maxValue = 5f;
      slTitle1.value = allLevelProduct.levelStraw[0];
      slTitle2.value = allLevelProduct.levelStraw[1];
      slTitle3.value = allLevelProduct.levelStraw[2];
      imgTitle1.sprite = straw;
      imgTitle2.sprite = price;
      imgTitle3.sprite = strawDuration;
      ArrowImage(index);
      ProductRedDispender(false);
      ProductYellowDispender(false);
      ProductBlueDispender(false);
      ProductCornDog(false);
      ProductFurniture(false);
      ProductStraw(true);
      ShowProductChoice (index);
    indexUpgrades = 25;
        break;
      case 5 :
      txtTitleProduct.text = "Furniture";
      diamondUpgrades = 0;
      for(int i=0 ; i<3 ; i++)
      {
        if(allLevelProduct.levelFurniture[i] == 4)
        {
          diamondUpgrades += 5;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        if(allLevelProduct.levelFurniture[i] == 5)
        {
          allPriceInitial.priceFurniture[i] = 0;
        }
      }
      for(int i=0 ; i<panelIndex.Count ; i++)
      {
        if(i<3)
        {
          panelIndex[i].SetActive(true);
        }
        else
        {
          panelIndex[i].SetActive(false);
        }
      }
      slTitle1.maxValue = 5f;
      slTitle1.value = allLevelProduct.levelFurniture[0];
      slTitle2.value = allLevelProduct.levelFurniture[1];
      slTitle3.value = allLevelProduct.levelFurniture[2];
      imgTitle1.sprite = priceFurniture;
      imgTitle2.sprite = iconFurniture;
      imgTitle3.sprite = furnitureDuration;
      ArrowImage(index);
      ProductRedDispender(false);
      ProductYellowDispender(false);
      ProductBlueDispender(false);
      ProductCornDog(false);
      ProductStraw(false);
      ProductFurniture(true);
      ShowProductChoice (index);
    indexUpgrades = 26;
        break;
      case 6 :
      txtTitleProduct.text = "Mixing Cup Count";
      diamondUpgrades = 0;
      // The mixing cup has a single level. At 4 it costs 5 diamonds, and at 5 its price is zeroed
      // so it reads "Max".
      if(allLevelProduct.levelMixingCup == 4)
        {
          diamondUpgrades += 5;
          txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
          priceDiamond.SetActive(true);
        }
        if(allLevelProduct.levelMixingCup == 5)
        {
          allPriceInitial.priceMixingCup = 0;
        }
      for(int i=0 ; i<panelIndex.Count ; i++)
      {
        if(i<1)
        {
          panelIndex[i].SetActive(true);
        }
        else
        {
          panelIndex[i].SetActive(false);
        }
      }
      slTitle1.maxValue = 5f;
      slTitle1.value = allLevelProduct.levelMixingCup;
      // The label is shown again because this tab has only one row and so acts like a single
      // selection.
      txtLabel.gameObject.SetActive(true);
      txtLabel.text = "Add more cups";
      imgTitle1.sprite = cupMixing;
      ArrowImage(index);
      // No product object group is shown for the mixing cup. All six groups are switched off.
      ProductRedDispender(false);
      ProductYellowDispender(false);
      ProductBlueDispender(false);
      ProductCornDog(false);
      ProductStraw(false);
      ProductFurniture(false);
      ShowProductChoice (index);
    indexUpgrades = 27;
        break;
    }
    // Called after the switch so that goldLevelUpgrades reflects any prices zeroed above.
    CheckAllUpgrades(index);
  }
  /// <summary>
  /// Sets the active state of every object in the red group. The five methods below do the same for
  /// their own groups, and an empty list does nothing.
  /// </summary>
  public void ProductRedDispender(bool  chkActive)
  {
    for(int i=0 ; i<allObjProduct.objRedDispender.Count ;i++)
    {
      allObjProduct.objRedDispender[i].SetActive(chkActive);
    }
  }
  public void ProductYellowDispender(bool  chkActive)
  {
    for(int i=0 ; i<allObjProduct.objYellowDispender.Count ;i++)
    {
      allObjProduct.objYellowDispender[i].SetActive(chkActive);
    }
  }
  public void ProductBlueDispender(bool  chkActive)
  {
    for(int i=0 ; i<allObjProduct.objBlueDispender.Count ;i++)
    {
      allObjProduct.objBlueDispender[i].SetActive(chkActive);
    }
  }
  public void ProductCornDog(bool  chkActive)
  {
    for(int i=0 ; i<allObjProduct.objCornDog.Count ;i++)
    {
      allObjProduct.objCornDog[i].SetActive(chkActive);
    }
  }
  public void ProductStraw(bool  chkActive)
  {
    for(int i=0 ; i<allObjProduct.objStraw.Count ;i++)
    {
      allObjProduct.objStraw[i].SetActive(chkActive);
    }
  }
  public void ProductFurniture(bool  chkActive)
  {
    for(int i=0 ; i<allObjProduct.objFurniture.Count ;i++)
    {
      allObjProduct.objFurniture[i].SetActive(chkActive);
    }
  }
  /// <summary>
  /// Deactivates every child of showProductChoice and activates the child at indexActive, so after
  /// the loop only that child is on. With no children nothing happens. The index must be a valid
  /// child index for GetChild.
  /// </summary>
  public void ShowProductChoice (int indexActive)
  {
    for(int i=0 ; i < showProductChoice.transform.GetChildCount() ; i ++)
    {
       
      showProductChoice.transform.GetChild(i).gameObject.SetActive(false);
      showProductChoice.transform.GetChild(indexActive).gameObject.SetActive(true);
    }
  }
  /// <summary>
  /// Sets goldLevelUpgrades to the total gold price of a tab and writes it to the price label.
  /// Maxed rows hold 0 and add nothing, so prices [193, 0, 50] give 243, and an all-maxed tab reads
  /// "Max". An index outside 0–6 keeps the previous amount.
  /// </summary>
  public void CheckAllUpgrades(int index)
  {
     switch (index) {
        case 0 :
          goldLevelUpgrades = 0f;
          for(int i=0 ; i < allPriceInitial.priceRedDispender.Count ; i++)
          {
            goldLevelUpgrades += allPriceInitial.priceRedDispender[i];
          }
        break;
        case 1 :
          goldLevelUpgrades = 0f;
          for(int i=0 ; i < allPriceInitial.priceyellowDispender.Count ; i++)
          {
            goldLevelUpgrades += allPriceInitial.priceyellowDispender[i];
          }
        break;
        case 2 :
          goldLevelUpgrades = 0f;
          for(int i=0 ; i < allPriceInitial.priceBlueDispender.Count ; i++)
          {
           goldLevelUpgrades += allPriceInitial.priceBlueDispender[i];
          }
        break;
        case 3 :
          goldLevelUpgrades = 0f;
          for(int i=0 ; i < allPriceInitial.priceCornDog.Count ; i++)
          {
            goldLevelUpgrades += allPriceInitial.priceCornDog[i];
          }
          break;
        case 4 :
          goldLevelUpgrades = 0f;
          for(int i=0 ; i < allPriceInitial.priceStraw.Count ; i++)
          {
            goldLevelUpgrades += allPriceInitial.priceStraw[i];
          }
        break;
        case 5 :
          goldLevelUpgrades = 0f;
          for(int i=0 ; i < allPriceInitial.priceFurniture.Count ; i++)
          {
            goldLevelUpgrades += allPriceInitial.priceFurniture[i];
          }
        break;
        case 6 :
         goldLevelUpgrades = 0f;
          // The mixing cup has one price, so no sum is needed.
          goldLevelUpgrades = allPriceInitial.priceMixingCup;
          // The cup count shown is level plus one, so level 0 reads "1x".
          txtTotalCup.text = ""+(allLevelProduct.levelMixingCup+1)+"x";
        break;
    }
    // The same display rule as ListBtnUpgrade: positive amounts are rounded, and zero reads "Max".
    if(goldLevelUpgrades >0)
    {
      txtPriceUpgrades.text = ""+Mathf.Round(goldLevelUpgrades);
    }
    else
    {
      txtPriceUpgrades.text = "Max";
    }
    
  }
  /// <summary>
  /// Recomputes the gameplay values from current levels. Each loop pass writes the same values, so
  /// the result depends only on the levels and not on how many passes run. The dispenser lists need
  /// at least two entries for the body to run at all.
  /// </summary>
  public void AllValueProduct()
  {
    for(int i=0 ; i<allLevelProduct.levelRedDispender.Count ; i++)
    {
      if(i > 0)
      {
        // For example, capacity level 3 gives 5 + 15 = 20, restock level 2 gives 8 − 3 = 5, and
        // fill level 4 gives 5.5 − 4 = 1.5.
        allTimeValue.capaRed = (5 + 5*allLevelProduct.levelRedDispender[1]);
        allTimeValue.restockRed = (8-1.5f*allLevelProduct.levelRedDispender[2]);
        allTimeValue.fillRed = (5.5f-allLevelProduct.levelRedDispender[3]);
      }
    }
    for(int i=0 ; i<allLevelProduct.levelYellowDispender.Count ; i++)
    {
      if(i > 0)
      {
        allTimeValue.capaYellow = (5 + 5*allLevelProduct.levelYellowDispender[1]);
        allTimeValue.restockYellow = (8-1.5f*allLevelProduct.levelYellowDispender[2]);
        allTimeValue.fillYellow = (5.5f-allLevelProduct.levelYellowDispender[3]);
      }
    }
    for(int i=0 ; i<allLevelProduct.levelBlueDispender.Count ; i++)
    {
      if(i > 0)
      {
        allTimeValue.capaBlue = (5 + 5*allLevelProduct.levelBlueDispender[1]);
        allTimeValue.restockBlue = (8-1.5f*allLevelProduct.levelBlueDispender[2]);
        allTimeValue.fillBlue = (5.5f-allLevelProduct.levelBlueDispender[3]);
      }
    }
    for(int i=0 ; i<allLevelProduct.levelCornDog.Count ; i++)
    {
      // quantityCornDog is the grilling-space level itself (0–3). Grilling time level 5 gives
      // durationCornDog 8 − 5 = 3.
      if(i != 1)
      {
        allTimeValue.quantityCornDog = allLevelProduct.levelCornDog[0];
        allTimeValue.durationCornDog = (8-allLevelProduct.levelCornDog[2]);
      }
    }
    for(int i=0 ; i<allLevelProduct.levelStraw.Count ; i++)
    {
      if(i != 1)
      {
        // Straw quantity grows by 5 per level, so level 3 gives 15. Restock level 2 gives
        // durationStraw 6.
        allTimeValue.quantityStraw = (5*allLevelProduct.levelStraw[0]);
        allTimeValue.durationStraw = (8-allLevelProduct.levelStraw[2]);
      }
    }
    for(int i=0 ; i<allLevelProduct.levelFurniture.Count ; i++)
    {
        // Tip value equals the tips level. Wait level 5 gives countertopFurniture 60 + 100 = 160,
        // and third-row level 4 gives grillFurniture 2.
        allTimeValue.tipFurniture = allLevelProduct.levelFurniture[0];
        allTimeValue.countertopFurniture = (60+20*allLevelProduct.levelFurniture[1]);
        allTimeValue.grillFurniture = 0.5f*allLevelProduct.levelFurniture[2];
    }
  }
  /// <summary>
  /// Buys the current selection when both balances cover goldLevelUpgrades and diamondUpgrades.
  /// Those amounts must already have been set by ListBtnUpgrade or AllBtnUpgrades. On success it
  /// deducts both, raises the chosen levels, refreshes the UI and saves. Otherwise it swaps the
  /// upgrades panel for the coin or gem panel.
  /// </summary>
  public void BtnPurchaseUp()
  { 
     if(MenuController.mc.totalGold>= goldLevelUpgrades && MenuController.mc.totalDiamond >= diamondUpgrades) 
      { 
        // At tutorial step 26 a purchase moves to step 27 and swaps tutorial panels. The new step
        // is saved at once through the same read-modify-write used elsewhere.
        if(MenuController.mc.tuto == 26)
        {
          MenuController.mc.tuto = 27;
          MenuController.mc.tutoMain2.SetActive(false);
          MenuController.mc.tutoMain3.SetActive (true);

           if (PlayerPrefs.HasKey (SaveData.dataSave.keyJson)) {
                SaveData.dataSave.jsonData = PlayerPrefs.GetString (SaveData.dataSave.keyJson);
                myData = JsonUtility.FromJson<Data> (SaveData.dataSave.jsonData);
            }
            myData.tutorial = MenuController.mc.tuto;
            
            SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
            PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
        }
        // Both currencies are deducted before the level change. A maxed row holds price 0, so
        // buying it costs nothing in gold.
        MenuController.mc.totalGold -= goldLevelUpgrades;
        MenuController.mc.totalDiamond -= diamondUpgrades;

        // Cases 0–20 raise one row, matching ListBtnUpgrade's numbering. Cases 21–27 raise every
        // row of a product, matching AllBtnUpgrades.
        switch (indexUpgrades) { 
          case 0 :
            // Red rows 0–3 map directly to cases 0–3, so indexUpgrades is used as the list index.
            // Unlike cases 1–3, this case does not set the diamond badge at level 4; the
            // ListBtnUpgrade call after the switch sets it from the new level.
            if(allLevelProduct.levelRedDispender[indexUpgrades] < 5)
            {
              allLevelProduct.levelRedDispender[indexUpgrades]++;
              // Geometric pricing: 100 becomes 193, then about 372.49, then about 718.9.
              allPriceInitial.priceRedDispender[indexUpgrades]*=1.93f;
              if(allLevelProduct.levelRedDispender[indexUpgrades] == 5)
              {
                allPriceInitial.priceRedDispender[indexUpgrades]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelRedDispender[0];
          break;
          case 1 :
            if(allLevelProduct.levelRedDispender[indexUpgrades] < 5)
            {
              allLevelProduct.levelRedDispender[indexUpgrades]++;
              allPriceInitial.priceRedDispender[indexUpgrades]*=1.93f;
              // Reaching 4 sets the 1-diamond cost for the final step. ListBtnUpgrade after the
              // switch recomputes the same value from the level.
              if(allLevelProduct.levelRedDispender[indexUpgrades] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelRedDispender[indexUpgrades] == 5)
              {
                allPriceInitial.priceRedDispender[indexUpgrades]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelRedDispender[1];
          break;
          case 2 :
            if(allLevelProduct.levelRedDispender[indexUpgrades] < 5)
            {
              allLevelProduct.levelRedDispender[indexUpgrades]++;
              allPriceInitial.priceRedDispender[indexUpgrades]*=1.93f;
              if(allLevelProduct.levelRedDispender[indexUpgrades] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelRedDispender[indexUpgrades] == 5)
              {
                allPriceInitial.priceRedDispender[indexUpgrades]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelRedDispender[2];
          break;
          case 3 :
            if(allLevelProduct.levelRedDispender[indexUpgrades] < 5)
            {
              allLevelProduct.levelRedDispender[indexUpgrades]++;
              allPriceInitial.priceRedDispender[indexUpgrades]*=1.93f;
              if(allLevelProduct.levelRedDispender[indexUpgrades] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelRedDispender[indexUpgrades] == 5)
              {
                allPriceInitial.priceRedDispender[indexUpgrades]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelRedDispender[3];
          break;
          case 4 :
            if(allLevelProduct.levelYellowDispender[0] < 5)
            {
              allLevelProduct.levelYellowDispender[0]++;
              allPriceInitial.priceyellowDispender[0]*=1.93f;
              if(allLevelProduct.levelYellowDispender[0] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelYellowDispender[0] == 5)
              {
                allPriceInitial.priceyellowDispender[0]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelYellowDispender[0];
          break;
          case 5 :
            if(allLevelProduct.levelYellowDispender[1] < 5)
            {
              allLevelProduct.levelYellowDispender[1]++;
              allPriceInitial.priceyellowDispender[1]*=1.93f;
              if(allLevelProduct.levelYellowDispender[1] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelYellowDispender[1] == 5)
              {
                allPriceInitial.priceyellowDispender[1]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelYellowDispender[1];
          break;
          case 6 :
            if(allLevelProduct.levelYellowDispender[2] < 5)
            {
              allLevelProduct.levelYellowDispender[2]++;
              allPriceInitial.priceyellowDispender[2]*=1.93f;
              if(allLevelProduct.levelYellowDispender[2] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelYellowDispender[2] == 5)
              {
                allPriceInitial.priceyellowDispender[2]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelYellowDispender[2];
          break;
          case 7 :
            if(allLevelProduct.levelYellowDispender[3] < 5)
            {
              allLevelProduct.levelYellowDispender[3]++;
              allPriceInitial.priceyellowDispender[3]*=1.93f;
              if(allLevelProduct.levelYellowDispender[3] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelYellowDispender[3] == 5)
              {
                allPriceInitial.priceyellowDispender[3]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelYellowDispender[3];
          break;  
          case 8 :
            if(allLevelProduct.levelBlueDispender[0] < 5)
            {
              allLevelProduct.levelBlueDispender[0]++;
              allPriceInitial.priceBlueDispender[0]*=1.93f;
              if(allLevelProduct.levelBlueDispender[0] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelBlueDispender[0] == 5)
              {
                allPriceInitial.priceBlueDispender[0]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelBlueDispender[0];
          break;
          case 9 :
           if(allLevelProduct.levelBlueDispender[1] < 5)
            {
              allLevelProduct.levelBlueDispender[1]++;
              allPriceInitial.priceBlueDispender[1]*=1.93f;
              if(allLevelProduct.levelBlueDispender[1] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelBlueDispender[1] == 5)
              {
                allPriceInitial.priceBlueDispender[1]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelBlueDispender[1];
          break;
          case 10 :
            if(allLevelProduct.levelBlueDispender[2] < 5)
            {
              allLevelProduct.levelBlueDispender[2]++;
              allPriceInitial.priceBlueDispender[2]*=1.93f;
              if(allLevelProduct.levelBlueDispender[2] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelBlueDispender[2] == 5)
              {
                allPriceInitial.priceBlueDispender[2]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelBlueDispender[2];
          break;
          case 11 :
             if(allLevelProduct.levelBlueDispender[3] < 5)
            {
              allLevelProduct.levelBlueDispender[3]++;
              allPriceInitial.priceBlueDispender[3]*=1.93f;
              if(allLevelProduct.levelBlueDispender[3] == 4)
              {
                diamondUpgrades = 1;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelBlueDispender[3] == 5)
              {
                allPriceInitial.priceBlueDispender[3]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelBlueDispender[3];
          break;
          case 12 :
           // Grilling space caps at 3, so its diamond step at 2 costs 5 and reaching 3 zeroes its
           // price.
           if(allLevelProduct.levelCornDog[0] < 3)
            {
              allLevelProduct.levelCornDog[0]++;
              allPriceInitial.priceCornDog[0]*=1.93f;
              if(allLevelProduct.levelCornDog[0] == 2)
              {
                diamondUpgrades = 5;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelCornDog[0] == 3)
              {
                allPriceInitial.priceCornDog[0]=0;
              }
            }
            slTitle1.maxValue = 3f;
            slTitle1.value = allLevelProduct.levelCornDog[0];
          break;
          case 13 :
             if(allLevelProduct.levelCornDog[1] < 5)
            {
              allLevelProduct.levelCornDog[1]++;
              allPriceInitial.priceCornDog[1]*=1.93f;
              if(allLevelProduct.levelCornDog[1] == 4)
              {
                diamondUpgrades = 5;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelCornDog[1] == 5)
              {
                allPriceInitial.priceCornDog[1]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelCornDog[1];
          break;
          case 14 :
             if(allLevelProduct.levelCornDog[2] < 5)
            {
              allLevelProduct.levelCornDog[2]++;
              allPriceInitial.priceCornDog[2]*=1.93f;
              if(allLevelProduct.levelCornDog[2] == 4)
              {
                diamondUpgrades = 5;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelCornDog[2] == 5)
              {
                allPriceInitial.priceCornDog[2]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelCornDog[2];
          break;
          case 15 :
              if(allLevelProduct.levelStraw[0] < 5)
            {
              allLevelProduct.levelStraw[0]++;
              allPriceInitial.priceStraw[0]*=1.93f;
              if(allLevelProduct.levelStraw[0] == 4)
              {
                diamondUpgrades = 5;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelStraw[0] == 5)
              {
                allPriceInitial.priceStraw[0]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelStraw[0];
          break;
          case 16 :
              if(allLevelProduct.levelStraw[1] < 5)
            {
              allLevelProduct.levelStraw[1]++;
              allPriceInitial.priceStraw[1]*=1.93f;
              if(allLevelProduct.levelStraw[1] == 4)
              {
                diamondUpgrades = 5;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelStraw[1] == 5)
              {
                allPriceInitial.priceStraw[1]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelStraw[1];
          break;
          case 17 :
            if(allLevelProduct.levelStraw[2] < 5)
            {
              allLevelProduct.levelStraw[2]++;
              allPriceInitial.priceStraw[2]*=1.93f;
              if(allLevelProduct.levelStraw[2] == 4)
              {
                diamondUpgrades = 5;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelStraw[2] == 5)
              {
                allPriceInitial.priceStraw[2]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelStraw[2];
          break;
          case 18 :
             if(allLevelProduct.levelFurniture[0] < 5)
            {
              allLevelProduct.levelFurniture[0]++;
              allPriceInitial.priceFurniture[0]*=1.93f;
              if(allLevelProduct.levelFurniture[0] == 4)
              {
                diamondUpgrades = 5;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelFurniture[0] == 5)
              {
                allPriceInitial.priceFurniture[0]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelFurniture[0];
          break;
          case 19 :
             if(allLevelProduct.levelFurniture[1] < 5)
            {
              allLevelProduct.levelFurniture[1]++;
              allPriceInitial.priceFurniture[1]*=1.93f;
              if(allLevelProduct.levelFurniture[1] == 4)
              {
                diamondUpgrades = 5;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelFurniture[1] == 5)
              {
                allPriceInitial.priceFurniture[1]=0;
              }
            }
            slTitle1.maxValue = 5f;
            slTitle1.value = allLevelProduct.levelFurniture[1];
          break;
          // This case does not touch the slider. The ListBtnUpgrade call after the switch updates
          // it with the rest of the row display.
          case 20 :
             if(allLevelProduct.levelFurniture[2] < 5)
            {
              allLevelProduct.levelFurniture[2]++;
              allPriceInitial.priceFurniture[2]*=1.93f;
              if(allLevelProduct.levelFurniture[2] == 4)
              {
                diamondUpgrades = 5;
                txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                priceDiamond.SetActive(true);
              }
              if(allLevelProduct.levelFurniture[2] == 5)
              {
                allPriceInitial.priceFurniture[2]=0;
              }
            }
            break;
            // Raises every red row that is below 5 by one level and scales its price. Maxed rows
            // are skipped. For example, [1,4,5,3] becomes [2,5,5,4] with row 1's price zeroed. The
            // diamond and gold amounts set here are then recomputed by AllBtnUpgrades.
            case 21 :
           for(int i=0 ; i< 4 ;i++)
            {
              if(allLevelProduct.levelRedDispender[i] < 5)
              {
                allLevelProduct.levelRedDispender[i]++;
                allPriceInitial.priceRedDispender[i]*=1.93f;
                if(allLevelProduct.levelRedDispender[i] == 4)
                {
                  diamondUpgrades = 0;
                  diamondUpgrades ++;
                  txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                  priceDiamond.SetActive(true);
                }
                if(allLevelProduct.levelRedDispender[i] == 5)
                {
                  allPriceInitial.priceRedDispender[i]=0;
                }
              }
            }
            // AllBtnUpgrades resets indexUpgrades to 21 and recomputes both costs from the new
            // levels, so the next press again buys the whole tab.
            CheckAllUpgrades(0);
            AllBtnUpgrades(0);
            break;
            case 22 :
              for(int i=0 ; i< 4 ;i++)
            {
              if(allLevelProduct.levelYellowDispender[i] < 5)
              {
                allLevelProduct.levelYellowDispender[i]++;
                allPriceInitial.priceyellowDispender[i]*=1.93f;
                if(allLevelProduct.levelYellowDispender[i] == 4)
                {
                  diamondUpgrades = 0;
                  diamondUpgrades ++;
                  txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                  priceDiamond.SetActive(true);
                }
                if(allLevelProduct.levelYellowDispender[i] == 5)
                {
                  allPriceInitial.priceyellowDispender[i]=0;
                }
              }
            }
            CheckAllUpgrades(1);
            AllBtnUpgrades(1);
            break;
            case 23 :
               for(int i=0 ; i< 4 ;i++)
            {
              if(allLevelProduct.levelBlueDispender[i] < 5)
              {
                allLevelProduct.levelBlueDispender[i]++;
                allPriceInitial.priceBlueDispender[i]*=1.93f;
                if(allLevelProduct.levelBlueDispender[i] == 4)
                {
                  diamondUpgrades = 0;
                  diamondUpgrades ++;
                  txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                  priceDiamond.SetActive(true);
                }
                if(allLevelProduct.levelBlueDispender[i] == 5)
                {
                  allPriceInitial.priceBlueDispender[i]=0;
                }
              }
            }
            CheckAllUpgrades(2);
            AllBtnUpgrades(2);
            break;
            case 24 :
            // Row 0 (grilling space) uses cap 3 and a diamond step at 2. Rows 1–2 use cap 5 and a
            // step at 4, mirroring the corn dog tab setup.
            for(int i=0 ; i< 3 ;i++)
            {
              if(i <= 0)
              {
                if(allLevelProduct.levelCornDog[i] < 3)
                {
                  allLevelProduct.levelCornDog[i]++;
                  allPriceInitial.priceCornDog[i]*=1.93f;
                  if(allLevelProduct.levelCornDog[i] == 2)
                  {
                    diamondUpgrades = 0;
                    diamondUpgrades += 5;
                    txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                    priceDiamond.SetActive(true);
                  }
                  if(allLevelProduct.levelCornDog[i] == 3)
                  {
                    allPriceInitial.priceCornDog[i]=0;
                  }
                }
              }
              else
              {
                if(allLevelProduct.levelCornDog[i] < 5)
                { 
                  allLevelProduct.levelCornDog[i]++;
                  allPriceInitial.priceCornDog[i]*=1.93f;
                  if(allLevelProduct.levelCornDog[i] == 4)
                  {
                    diamondUpgrades = 0;
                    diamondUpgrades += 5;
                    txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                    priceDiamond.SetActive(true);
                  }
                if(allLevelProduct.levelCornDog[i] == 5)
                {
                  allPriceInitial.priceCornDog[i]=0;
                }
                }
              }
            }
            CheckAllUpgrades(3);
            AllBtnUpgrades(3);
            break;
            case 25 :
              for(int i=0 ; i< 3 ;i++)
            {
              if(allLevelProduct.levelStraw[i] < 5)
              {
                allLevelProduct.levelStraw[i]++;
                allPriceInitial.priceStraw[i]*=1.93f;
                if(allLevelProduct.levelStraw[i] == 4)
                {
                diamondUpgrades = 0;
                diamondUpgrades += 5;
                  txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                  priceDiamond.SetActive(true);
                }
                if(allLevelProduct.levelStraw[i] == 5)
                {
                  allPriceInitial.priceStraw[i]=0;
                }
              }
            }
            CheckAllUpgrades(4);
            AllBtnUpgrades(4);
            break;
            case 26 :
             for(int i=0 ; i< 3 ;i++)
            {
              if(allLevelProduct.levelFurniture[i] < 5)
              {
                allLevelProduct.levelFurniture[i]++;
                allPriceInitial.priceFurniture[i]*=1.93f;
                if(allLevelProduct.levelFurniture[i] == 4)
                {
                  diamondUpgrades = 0;
                  diamondUpgrades += 5;
                  txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                  priceDiamond.SetActive(true);
                }
                if(allLevelProduct.levelFurniture[i] == 5)
                {
                  allPriceInitial.priceFurniture[i]=0;
                }
              }
            }
            CheckAllUpgrades(5);
            AllBtnUpgrades(5);
            break;
            case 27 :
              // A single level with cap 5. The cup label is updated here and again by
              // CheckAllUpgrades(6).
              if(allLevelProduct.levelMixingCup < 5)
              {
                allLevelProduct.levelMixingCup++;
                allPriceInitial.priceMixingCup*=1.93f;
                if(allLevelProduct.levelMixingCup == 4)
                {
                  diamondUpgrades = 0;
                  diamondUpgrades += 5;
                  txtPriceDiamondUpgrades.text = ""+diamondUpgrades;
                  priceDiamond.SetActive(true);
                }
                if(allLevelProduct.levelMixingCup == 5)
                {
                  allPriceInitial.priceMixingCup=0;
                }
              }
              txtTotalCup.text = ""+(allLevelProduct.levelMixingCup+1)+"x";
              CheckAllUpgrades(6);
              AllBtnUpgrades(6);
            break;
        }
        // Single-row purchases re-run ListBtnUpgrade so that price, diamonds, label and slider
        // match the row's new level for the next press. Tab purchases were already refreshed by
        // AllBtnUpgrades.
        if(indexUpgrades <21)
        {
          ListBtnUpgrade(indexUpgrades);
        }
        // Asks each SliderUpgradeCtrl in MenuController.mc.levelSilder to run LevelProduct after
        // the levels change.
        for(int i=0 ; i < MenuController.mc.levelSilder.Count ; i++)
        {
          MenuController.mc.levelSilder[i].GetComponent<SliderUpgradeCtrl>().LevelProduct();
        }
        // The order matters: derived values must be recomputed before SaveDataUpgrades so that the
        // saved values match the new levels.
        IndexParentSlider();
        AllValueProduct();
        SaveDataUpgrades();
        // Reloads the JSON that SaveDataUpgrades just stored, adds the reduced currency totals and
        // stores it again, so upgrades and balances end up in one record.
        if (PlayerPrefs.HasKey (SaveData.dataSave.keyJson)) {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString (SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data> (SaveData.dataSave.jsonData);
        }
        myData.totalGold = MenuController.mc.totalGold;
        myData.totalDiamond = MenuController.mc.totalDiamond;
        SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
      }
    else if(MenuController.mc.totalGold < goldLevelUpgrades && MenuController.mc.totalDiamond < diamondUpgrades || MenuController.mc.totalGold < goldLevelUpgrades && MenuController.mc.totalDiamond >= diamondUpgrades) 
    { 
      MenuController.mc.upgradesPanel.SetActive(false); 
      MenuController.mc.moreCoinPanel.SetActive(true); 
    } 
    else if(MenuController.mc.totalDiamond < diamondUpgrades && MenuController.mc.totalGold >= goldLevelUpgrades)
    { 
      MenuController.mc.upgradesPanel.SetActive(false); 
      MenuController.mc.moreGemPanel.SetActive(true); 
    } 
  }
  /// <summary>
  /// Writes levels, prices and derived values into the save record and stores it under the shared
  /// key. It reloads the stored JSON first so that other fields such as tutorial and currency are
  /// kept. With no stored key it writes onto the current myData and creates the entry.
  /// </summary>
  public void SaveDataUpgrades()
    {
        if (PlayerPrefs.HasKey (SaveData.dataSave.keyJson)) {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString (SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data> (SaveData.dataSave.jsonData);
        }
        // Level
        myData.levelRedDispender = allLevelProduct.levelRedDispender;
        myData.levelYellowDispender = allLevelProduct.levelYellowDispender;
        myData.levelBlueDispender = allLevelProduct.levelBlueDispender;
        myData.levelCornDog = allLevelProduct.levelCornDog;
        myData.levelStraw = allLevelProduct.levelStraw;
        myData.levelFurniture = allLevelProduct.levelFurniture;
        myData.levelMixingCup = allLevelProduct.levelMixingCup;
        // Price
        myData.priceRedDispender = allPriceInitial.priceRedDispender;
        myData.priceyellowDispender = allPriceInitial.priceyellowDispender;
        myData.priceBlueDispender = allPriceInitial.priceBlueDispender;
        myData.priceCornDog = allPriceInitial.priceCornDog;
        myData.priceStraw = allPriceInitial.priceStraw;
        myData.priceFurniture = allPriceInitial.priceFurniture;
        myData.priceMixingCup = allPriceInitial.priceMixingCup;
        // Time
        myData.capaRed = allTimeValue.capaRed;
        myData.restockRed = allTimeValue.restockRed;
        myData.fillRed = allTimeValue.fillRed;
        myData.capaYellow = allTimeValue.capaYellow;
        myData.restockYellow = allTimeValue.restockYellow;
        myData.fillYellow = allTimeValue.fillYellow;
        myData.capaBlue = allTimeValue.capaBlue;
        myData.restockBlue = allTimeValue.restockBlue;
        myData.fillBlue = allTimeValue.fillBlue;
        myData.quantityCornDog = allTimeValue.quantityCornDog;
        myData.durationCornDog = allTimeValue.durationCornDog;
        myData.quantityStraw = allTimeValue.quantityStraw;
        myData.durationStraw = allTimeValue.durationStraw;
        myData.tipFurniture = allTimeValue.tipFurniture;
        myData.countertopFurniture = allTimeValue.countertopFurniture;
        myData.grillFurniture = allTimeValue.grillFurniture;
       
        // JsonUtility serialises the shared lists by value at this point, so later changes to the
        // holders need another save to persist.
        SaveData.dataSave.jsonData = JsonUtility.ToJson (myData);
        PlayerPrefs.SetString (SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
    }

}
