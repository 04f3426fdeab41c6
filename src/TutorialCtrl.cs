/*
 * Drives tutorial pointer arrows from a single step number, tuto, which is loaded from the shared
 * JSON save and written back by SaveAllTutorial. Update calls CheckTuto every frame. Its else-if
 * chain acts in at most one branch per frame. Each branch also tests an arrow's active state, so
 * it fires once and then lets later branches match on following frames. Awake exposes the instance
 * through the static _tuto.
 */
using UnityEngine;

public class TutorialCtrl : MonoBehaviour
{
    public static TutorialCtrl _tuto;
    public int tuto;
    [SerializeField]
    public GameObject tutoArrow1;
    public GameObject tutoArrow2;
    public GameObject tutoArrow3;
    public GameObject tutoArrow4;
    public GameObject tutoArrow5;
    public GameObject tutoArrow6;
    public GameObject tutoArrow7;
    public GameObject tutoArrow8;
    public GameObject tutoArrow9;
    public GameObject tutoArrow10;
    Data myData = new Data();
    private void Awake()
    {
        _tuto = this;
        // Without a save key, LoadDataTuto leaves tuto at its Inspector value.
        LoadDataTuto();
    }
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        CheckTuto();
    }
 

    public void CheckTuto()
    {
        // Several steps appear in more than one branch, and the earliest matching branch wins each
        // frame. At step 4, the first frame shows arrow 1 here. On the next frame arrow 1 is
        // already active, so the chain falls through to the branch that hides arrow 3. Step 31
        // works the same way: arrow 3 is hidden first, then arrow 8 is shown.
        if ((tuto == 1 || tuto == 4 || tuto == 9 || tuto == 12 || tuto == 16 || tuto == 19 || tuto == 22) && !tutoArrow1.activeSelf)
        {
            tutoArrow1.SetActive(true);
            tutoArrow2.SetActive(false);
            tutoArrow5.SetActive(false);
        }
        else if ((tuto == 2 || tuto == 17) && !tutoArrow2.activeSelf)
        {
            tutoArrow1.SetActive(false);
            tutoArrow2.SetActive(true);
        }
        else if ((tuto == 3 || tuto == 18) && tutoArrow2.activeSelf)
        {
            tutoArrow2.SetActive(false);
        }
        else if ((tuto == 4 || tuto == 24 || tuto == 33 || tuto == 31) && tutoArrow3.activeSelf)
        {
            tutoArrow3.SetActive(false);
        }
        else if ((tuto == 5 || tuto == 23) && !tutoArrow3.activeSelf)
        {
            tutoArrow1.SetActive(false);
            tutoArrow3.SetActive(true);
        }
        else if ((tuto == 6 || tuto == 22) && tutoArrow3.activeSelf)
        {
            tutoArrow2.SetActive(false);
            tutoArrow3.SetActive(false);
        }
        else if (tuto == 7 && tutoArrow3.activeSelf)
        {
            tutoArrow3.SetActive(false);
            tutoArrow4.SetActive(true);
        }
        else if (tuto == 8 && tutoArrow4.activeSelf)
        {
            tutoArrow4.SetActive(false);
        }
        else if ((tuto == 10 || tuto == 20) && !tutoArrow5.activeSelf)
        {
            tutoArrow5.SetActive(true);
            tutoArrow1.SetActive(false);
        }
        else if ((tuto == 11 || tuto == 21) && tutoArrow5.activeSelf)
        {
            tutoArrow5.SetActive(false);
        }
        else if (tuto == 12 && tutoArrow6.activeSelf)
        {
            tutoArrow6.SetActive(false);
        }
        else if (tuto == 13 && !tutoArrow6.activeSelf)
        {
            tutoArrow1.SetActive(false);
            tutoArrow6.SetActive(true);
        }
        else if (tuto == 14 && tutoArrow6.activeSelf)
        {
            tutoArrow6.SetActive(false);
        }
        else if (tuto == 29 && !tutoArrow7.activeSelf)
        {
            // Arrow 7 is only ever turned on in this method; no branch hides it.
            tutoArrow7.SetActive(true);
        }
        else if (tuto == 31 && !tutoArrow8.activeSelf)
        {
            tutoArrow8.SetActive(true);
        }
        else if (tuto == 32 && tutoArrow8.activeSelf)
        {
            // Step 32 swaps arrow 8 for arrow 3. At step 33 the earlier branch listing 33 hides
            // arrow 3 again.
            tutoArrow3.SetActive(true);
            tutoArrow8.SetActive(false);
        }
        else if (tuto == 33 && tutoArrow3.activeSelf)
        {
            tutoArrow3.SetActive(false);
        }

    }
    public void LoadDataTuto()
    {
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
            tuto = myData.tutorial;
        }
    }

    public void SaveAllTutorial()
    {
        // The stored object is reloaded first, so only the tutorial field changes in the saved
        // JSON.
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
        }

        myData.tutorial = tuto;
        SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
        // This sets the key without calling PlayerPrefs.Save, so the value reaches disk on a later
        // Save call or when Unity writes PlayerPrefs at quit.
        PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
    }

}
