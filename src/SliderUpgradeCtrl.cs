/*
 * Animates one upgrade-level slider. The product it shows is its position in MenuController's
 * levelSilder list, and LevelProduct maps that position to a level read from UpgradesControl.
 * Update then raises the slider toward that level every frame. Enabling the object resets the bar
 * to zero, so it fills again from empty each time it appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderUpgradeCtrl : MonoBehaviour
{
    public Slider levelProduct;
    public int indexProduct;

    [HideInInspector]
    public int numberLevel;
    private void Awake()
    {
        // Awake runs before OnEnable, so the index is set before the first LevelProduct call. An
        // object missing from the list gets -1, which no case handles, so numberLevel stays
        // unchanged.
        indexProduct = MenuController.mc.levelSilder.IndexOf(gameObject);
    }
    private void OnEnable()
    {
        levelProduct.value = 0;
        LevelProduct();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        SliderLevel();
    }

    public void SliderLevel()
    {
        
        if (levelProduct.value < numberLevel)
        {
            // The bar rises 2 units per second, so reaching level 3 from zero takes about 1.5
            // seconds. The last step can overshoot, and the next frame's branch snaps the value
            // back to the level.
            levelProduct.value += 2 * Time.deltaTime;

        }
        else if (levelProduct.value > numberLevel)
        {
            // This also drops the bar at once when the target level is below the shown value.
            levelProduct.value = numberLevel;
        }
    }

    public void LevelProduct()
    {
        // Indices 0 to 3 read the red array at the same index. Later groups read their arrays from
        // slot 0: 4–7 yellow, 8–11 blue, 12–14 corn dog, 15–17 straw and 18–20 furniture. For
        // example, index 9 reads levelBlueDispender[1].
        switch (indexProduct)
        {
            //Red Dispbender
            case 0:
            case 1:
            case 2:
            case 3:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelRedDispender[indexProduct];
                break;

            //Yellow Dispbender
            case 4:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelYellowDispender[0];
                break;
            case 5:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelYellowDispender[1];
                break;
            case 6:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelYellowDispender[2];
                break;
            case 7:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelYellowDispender[3];
                break;

            //Blue Dispbender
            case 8:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelBlueDispender[0];
                break;
            case 9:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelBlueDispender[1];
                break;
            case 10:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelBlueDispender[2];
                break;
            case 11:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelBlueDispender[3];
                break;

            #region Corn Dog
            //Corn Dog
            case 12:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelCornDog[0];
                break;
            case 13:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelCornDog[1];
                break;
            case 14:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelCornDog[2];
                break;
            #endregion

            #region Straw
            //Straw
            case 15:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelStraw[0];
                break;
            case 16:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelStraw[1];
                break;
            case 17:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelStraw[2];
                break;
                #endregion

            #region Furniture
            //Furniture
            case 18:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelFurniture[0];
                break;
            case 19:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelFurniture[1];
                break;
            case 20:
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelFurniture[2];
                break;
                #endregion

            //Mixing Cup
            case 21:
                // The mixing cup has a single level value rather than an array.
                numberLevel = UpgradesControl.upgrades.allLevelProduct.levelMixingCup;
                break;


        }
    }

}
