/*
 * Tracks the straw stock on the middle table. Capacity, refill duration and current count are
 * loaded from the shared JSON save, and Totalquantity shows one of four stock images for the
 * count. At zero it blocks the straw and offers a refill button. A refill spends 10 gold, waits
 * durationStraw seconds in a coroutine, restores the count to full and saves. Awake sets tableMid
 * so SaveData can read crrQuantity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableMidContrl : MonoBehaviour
{
    public static TableMidContrl tableMid;

    public GameObject imgFull;
    public GameObject imgHalf;
    public GameObject imgWarning;
    public GameObject imgEnd;

    [SerializeField]
    public int quantityStraw;
    [SerializeField]
    public float durationStraw;
    public int crrQuantity;
    public GameObject activeStraw;
    public Button btnRefelling;
    public GameObject dropStraw;
    public GameObject arrowReffil;
    public Text txtGoldBuy;
    Data myData = new Data();
    private void Awake()
    {
        tableMid = this;
        // Loading in Awake makes the values ready before any Start method runs, including this
        // object's own Totalquantity call.
        LoadValueProduct();

    }
    // Start is called before the first frame update
    void Start()
    {
        Totalquantity();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadValueProduct()
    {
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);

            quantityStraw = myData.quantityStraw;
            durationStraw = myData.durationStraw;
            crrQuantity = myData.crrQuantityStraw;
        }
        else
        {
            // First run with no save: the stock starts full, and the defaults are written through
            // SaveInGame, which reads crrQuantity.
            quantityStraw = 5;
            durationStraw = 6.5f;
            crrQuantity = quantityStraw;

            // SaveInGame reads GameController.gameCtrl and tableMid, so both must be set by this
            // point. tableMid is assigned just before this call in Awake.
            SaveData.dataSave.SaveInGame();

        }
    }
    public void Totalquantity()
    {
        // Full covers the top two counts, e.g. with 5 straws that is 4 and 5; half covers 2 up to
        // quantityStraw-2.
        if (crrQuantity > quantityStraw-2)
        {
            imgFull.SetActive(true);
            imgHalf.SetActive(false);
            imgWarning.SetActive(false);
            imgEnd.SetActive(false);
        }
        else if (crrQuantity > 1)
        {
            imgFull.SetActive(false);
            imgHalf.SetActive(true);
            imgWarning.SetActive(false);
            imgEnd.SetActive(false);
        }
        else if (crrQuantity == 1)
        {
            imgFull.SetActive(false);
            imgHalf.SetActive(false);
            imgWarning.SetActive(true);
            imgEnd.SetActive(false);
        }
        else if (crrQuantity == 0)
        {
            // At zero the straw drop is hidden and the straw's CanvasGroup stops receiving
            // raycasts, so it cannot be clicked or dragged until the refill finishes. A negative
            // count matches no branch and changes nothing.
            dropStraw.SetActive(false);
            activeStraw.GetComponent<CanvasGroup>().blocksRaycasts = false;
            imgFull.SetActive(false);
            imgHalf.SetActive(false);
            imgWarning.SetActive(false);
            imgEnd.SetActive(true);

            btnRefelling.gameObject.SetActive(true);
        }

    }

    public void BtnRefelling()
    {
        btnRefelling.gameObject.SetActive(false);
        arrowReffil.SetActive(true);
        txtGoldBuy.text = "-10";
        // Gold is spent when the refill starts, before the wait.
        GameController.gameCtrl.totalGold -= 10;

        StartCoroutine(DellayRefell());
    }
    IEnumerator DellayRefell()
    {
        yield return new WaitForSeconds(durationStraw);
        arrowReffil.SetActive(false);
        // Capacity and duration are reloaded from the save so that stored changes apply. The count
        // this load brings in is then replaced with the full capacity and saved.
        LoadValueProduct();
        activeStraw.GetComponent<CanvasGroup>().blocksRaycasts = true;
        imgFull.SetActive(true);
        imgHalf.SetActive(false);
        imgWarning.SetActive(false);
        imgEnd.SetActive(false);
        quantityStraw = myData.quantityStraw;
        durationStraw = myData.durationStraw;
        crrQuantity = quantityStraw;
        dropStraw.SetActive(true);
        SaveData.dataSave.SaveInGame();

    }
}
