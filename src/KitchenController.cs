/*
 * Runs the corn dog grill. It loads the corn dog count and grill level from the saved Data and
 * keeps the grill button locked until the tutorial reaches step 29. On each click it uses one corn
 * dog, charges 7 gold from GameController and shows the next free grill slot.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using System;
public class KitchenController : MonoBehaviour
{
    public static KitchenController kc;
    public List<GameObject> slotBarbicues;
    /// <summary>
    /// quantityCorndog counts down once per click; totalLevelQuantity decides how many of the three
    /// slots may be shown.
    /// </summary>
    [HideInInspector] public int quantityCorndog, durationCorndog, totalLevelQuantity;
    public GameObject activeKitchen;
    public Text txtGoldBuy;
    public int totalCorndog;
    [SerializeField] Button btnBarbicue;
    Data myData = new Data();
    void Awake()
    {
        kc = this;
        // Loaded in Awake so the values are ready before any Start or click.
        InitKitChen();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (TutorialCtrl._tuto.tuto < 29)
        {
            // State changes only when it differs, so the button and its first child are not reset
            // every frame.
            if (btnBarbicue.interactable)
            {
                btnBarbicue.interactable = false;
                btnBarbicue.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        if (TutorialCtrl._tuto.tuto >= 29)
        {
            if (!btnBarbicue.interactable)
            {
                btnBarbicue.interactable = true;
                btnBarbicue.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }
    public void InitKitChen()
    {
        activeKitchen.SetActive(false);
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
            quantityCorndog = myData.quantityCornDog;
            durationCorndog = myData.durationCornDog;
            totalLevelQuantity = myData.quantityCornDog;
        }
        else
        {
            // Without a save only one corn dog is allowed, and totalLevelQuantity stays 0, so only
            // slot 0 can appear.
            quantityCorndog = 1;
        }
    }
    public void BtnClickBarbicure()
    {
        if (quantityCorndog > 0)
        {
            SoundManager.sound.PlayCook();
            quantityCorndog--;
            totalCorndog++;
            if (TutorialCtrl._tuto.tuto == 29)
            {
                TutorialCtrl._tuto.tuto = 30;
                TutorialCtrl._tuto.tutoArrow7.SetActive(false);

            }
            txtGoldBuy.text = "-7";
            GameController.gameCtrl.totalGold -= 7;
            txtGoldBuy.gameObject.SetActive(true);
            // Slot 0 fills first. Level 2 adds slot 1. Level 3 fills slot 1, then slot 2, and
            // fills slot 1 if only slot 2 is showing; for example, at level 3 with slots 0 and 1
            // showing, slot 2 appears. If every allowed slot is already showing, the click still
            // costs a corn dog and 7 gold.
            if (!slotBarbicues[0].activeSelf)
            {
                slotBarbicues[0].SetActive(true);
            }
            else
                if (totalLevelQuantity == 2 && slotBarbicues[0].activeSelf && !slotBarbicues[1].activeSelf)
            {
                slotBarbicues[1].SetActive(true);
            }
            else
                if (totalLevelQuantity == 3 && slotBarbicues[0].activeSelf)
            {
                if (!slotBarbicues[1].activeSelf && !slotBarbicues[2].activeSelf)
                {
                    slotBarbicues[1].SetActive(true);
                }
                else if(slotBarbicues[1].activeSelf && !slotBarbicues[2].activeSelf)
                {
                    slotBarbicues[2].SetActive(true);
                }
                else if(!slotBarbicues[1].activeSelf && slotBarbicues[2].activeSelf)
                {
                    slotBarbicues[1].SetActive(true);
                }
            }
            activeKitchen.SetActive(true);
        }
    }
}
