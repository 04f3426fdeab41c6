/*
 * Red bottle: a BottleController that loads its capacity, current level, restock time and fill
 * time from the red fields of the saved Data, and completes a paid refill once the restock timer
 * runs out.
 */
using UnityEngine;

public class Bottle1 : BottleController
{
    /// <summary>
    /// Loading in Awake sets fill and crrCapa before the base Start shows the level and copies fill
    /// into timeFill.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        LoadValueProduct();
    }

    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();

        // Counts down the refill started by BtnRefelling. At zero, while the arrow shows, it
        // re-enables pouring, shows the full image, reloads the red values and saves.
        if (timeRefilling > 0f)
        {
            timeRefilling -= Time.deltaTime;

            if (timeRefilling <= 0f && arrowCircle.activeSelf)
            {
                arrowCircle.SetActive(false);
                box.enabled = true;
                pointDrink.GetComponent<DropProduct>().checkActive = false;
                imgFull.SetActive(true);
                imgHalf.SetActive(false);
                imgWarning.SetActive(false);

                LoadValueProduct();
                SaveData.dataSave.SaveInGame();
            }
        }
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
    }

    public override void OnTriggerExit2D(Collider2D other)
    {
        base.OnTriggerExit2D(other);
    }

    /// <summary>
    /// Without a save key, the defaults are 10 capacity, 10 current, 6.5 s restock and 4.5 s fill,
    /// and a save is triggered.
    /// </summary>
    public void LoadValueProduct()
    {
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);

            totalCapa = myData.capaRed;
            crrCapa = myData.crrCapaRed;
            restock = myData.restockRed;
            fill = myData.fillRed;

        }
        else
        {
            totalCapa = 10;
            crrCapa = 10;
            restock = 6.5f;
            fill = 4.5f;
            SaveData.dataSave.SaveInGame();
        }
    }

    /// <summary>
    /// Refills from the last loaded myData rather than rereading PlayerPrefs, and sets the level to
    /// full capacity.
    /// </summary>
    public override void BtnRefelling()
    {
        base.BtnRefelling();

        totalCapa = myData.capaRed;
        crrCapa = totalCapa;
        restock = myData.restockRed;
        fill = myData.fillRed;

        SaveData.dataSave.SaveInGame();
    }
}
