/*
 * Serializable snapshot of player progress and shop tables. Other classes read it from PlayerPrefs
 * with JsonUtility.FromJson, change a few fields and write the whole object back with ToJson.
 * Every public field here is therefore one key of that saved JSON string.
 */
using System.Collections.Generic;
using UnityEngine;
public class Data
{
    public int totalGuest;
    public int x2GoldIngame = 1;
    public int totalDayBoost;
    public bool checkRate;
    /// <summary>
    /// Five entries, one per index, each starting at 4.5; the three dispenser level lists below use
    /// the same five-slot layout.
    /// </summary>
    public List<float> timeFillDuration = new List<float>() { 4.5f, 4.5f, 4.5f, 4.5f, 4.5f };
    public float totalGold, totalDiamond;
    public List<int> levelRedDispender = new List<int>() { 1, 1, 1, 1, 1 };
    public List<int> levelYellowDispender = new List<int>() { 1, 1, 1, 1, 1 };
    public List<int> levelBlueDispender = new List<int>() { 1, 1, 1, 1, 1 };
    /// <summary>
    /// Corn dog and straw upgrades have three entries each, unlike the five of the dispensers and
    /// furniture.
    /// </summary>
    public List<int> levelCornDog = new List<int>() { 1, 1, 1};
    public List<int> levelStraw = new List<int>() { 1, 1, 1};
    public List<int> levelFurniture = new List<int>() { 1, 1, 1, 1, 1 };
    public int levelMixingCup;

    /// <summary>
    /// Price tables are kept apart from the level lists and have their own lengths: four entries
    /// per dispenser and three for the other items.
    /// </summary>
    public List<float> priceRedDispender = new List<float>() { 550, 440, 330, 220};
    public List<float> priceyellowDispender = new List<float>() { 550, 440, 330, 220 };
    public List<float> priceBlueDispender = new List<float>() { 550, 440, 330, 220 };
    public List<float> priceCornDog = new List<float>() { 440, 550, 330 };
    public List<float> priceStraw = new List<float>() { 440, 550, 330 };
    public List<float> priceFurniture = new List<float>() { 800, 600, 100 };
    public float priceMixingCup = 900f;

    public int dayMission1 = 1;


    //dispender red
    public int capaRed=10, crrCapaRed=10;
    public float restockRed=6.5f,fillRed=4.5f;

    //dispender yellow
    public int capaYellow= 10, crrCapaYellow= 10;
    public float restockYellow= 6.5f, fillYellow= 4.5f;

    //dispender blue
    public int capaBlue= 10, crrCapaBlue= 10;
    public float restockBlue= 6.5f, fillBlue= 4.5f;

    /// <summary>
    /// KitchenController.InitKitChen reads this into both its remaining corn dog count and its
    /// number of grill slots.
    /// </summary>
    public int quantityCornDog;
    public int durationCornDog;


    public int quantityStraw=0;
    public int crrQuantityStraw = 5;
    public float durationStraw;

    public int tipFurniture;
    public float countertopFurniture;
    public float grillFurniture;

    public int totalTip;

    //Tutorial
    public int tutorial;
    public float totalCoinGoal;

    //Score
    public float allTotalGold;
    public int allTotalGuest;
}
