/*
 * Yellow bottle: a BottleController whose capacity, level, restock and fill times come from the
 * yellow fields of the saved Data, and which finishes a paid refill when its restock timer
 * expires.
 */
using UnityEngine;

public class Bottle2 : BottleController
{
    /// <summary>
    /// Values are loaded in Awake so the base Start already sees them when it sets the image and
    /// timeFill.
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

        // Ticks down the refill begun by BtnRefelling. On expiry, while the arrow is shown, the
        // collider and drop point reopen, the full image returns, and the yellow values are
        // reloaded and saved.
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
    /// With no save key, it uses 10 capacity, 10 current, 6.5 s restock and 4.5 s fill, then saves.
    /// </summary>
    public void LoadValueProduct()
    {
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);

            totalCapa = myData.capaYellow;
            crrCapa = myData.crrCapaYellow;
            restock = myData.restockYellow;
            fill = myData.fillYellow;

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
    /// Uses the yellow values in myData as last loaded, without rereading PlayerPrefs; the level
    /// becomes full capacity.
    /// </summary>
    public override void BtnRefelling()
    {
        base.BtnRefelling();

        totalCapa = myData.capaYellow;
        crrCapa = totalCapa;
        restock = myData.restockYellow;
        fill = myData.fillYellow;

        SaveData.dataSave.SaveInGame();
    }
}
