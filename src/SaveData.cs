/*
 * Persists game progress as one JSON string of a Data object, stored under the PlayerPrefs key
 * held in keyJson. Each save method first reloads the stored string, then overwrites only its own
 * fields and writes the whole object back. This keeps values saved by other scripts that share the
 * key. The object survives scene loads and is found lazily through dataSave.
 */
using UnityEngine;

public class SaveData : MonoBehaviour
{
    public string keyJson="jsonData";
    public string jsonData;
    Data myData = new Data();
    static SaveData _save;
    public static SaveData dataSave
    {
        get
        {
            if(_save == null)
            {
                _save = FindObjectOfType<SaveData>();
            }
            return _save;
        }
    }

    private void OnEnable()
    {
        // Keeps this object alive across scene changes, so the cached dataSave reference stays
        // valid in later scenes.
        DontDestroyOnLoad(gameObject);
    }
    public void SaveMainMenu()
    {
        // The existing save is read back first, so fields this method does not set keep their
        // stored values instead of resetting to Data defaults.
        if (PlayerPrefs.HasKey(dataSave.keyJson))
        {
            dataSave.jsonData = PlayerPrefs.GetString(dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(dataSave.jsonData);
        }

        myData.dayMission1 = MenuController.mc.dayMission1;

        jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(keyJson, jsonData);
        PlayerPrefs.Save();
    }


    public void SaveInGame()
    {
        if (PlayerPrefs.HasKey(dataSave.keyJson))
        {
            dataSave.jsonData = PlayerPrefs.GetString(dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(dataSave.jsonData);
        }



        
        // Reads live state from GameController, TableMidContrl and the first three entries of
        // listDrink, taken in order as red, yellow and blue. All of them must exist when this
        // runs.
        myData.totalDiamond = GameController.gameCtrl.totalDiamond;
        myData.dayMission1 = GameController.gameCtrl.currentDayMission1;

    

        myData.crrCapaRed = GameController.gameCtrl.listDrink[0].GetComponent<BottleController>().crrCapa;
        myData.crrCapaYellow = GameController.gameCtrl.listDrink[1].GetComponent<BottleController>().crrCapa;
        myData.crrCapaBlue = GameController.gameCtrl.listDrink[2].GetComponent<BottleController>().crrCapa;
        myData.crrQuantityStraw = TableMidContrl.tableMid.crrQuantity;


        

        jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(keyJson, jsonData);
        PlayerPrefs.Save();
    }
}
