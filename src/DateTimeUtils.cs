/*
 * Stores a moment in PlayerPrefs as a '#'-joined string of year, month, day, hour, minute and
 * second. It later parses that string back to measure the seconds between the stored moment and
 * now, and it formats a second count as a colon-separated clock string for display. GetInstance
 * creates a hosting GameObject the first time it is called, so callers need no object placed in
 * the scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DateTimeUtils : MonoBehaviour
{
    public Text txtTimeUpgrades;
    public static bool canCount = false;
    static DateTimeUtils instance;
    /// <summary>
    /// Returns the cached instance, or creates a new GameObject carrying this component when none
    /// is cached yet. It does not search the scene for an existing one, since only this method
    /// assigns instance.
    /// </summary>
    public static DateTimeUtils GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("DateTimeUtils").AddComponent<DateTimeUtils>();
        }
        return instance;

    }
    private void Awake()
    {
  
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
      
    }

    private string GetPutDateTime(string key)
    {
        // When the key is absent this returns a single space instead of throwing.
        return PlayerPrefs.GetString(key, " ");

    }
    public void PutDateTime(DateTime dateInput, string key)//create date with key
    {
        // The fields are written in the same order GetDurationMinute parses them back, with no
        // zero padding; for example, month 3, day 7 and 9:05:03 are stored as "…#3#7#9#5#3".
        string temp = dateInput.Year + "#" + dateInput.Month + "#" + dateInput.Day + "#" + dateInput.Hour + "#" + dateInput.Minute + "#" + dateInput.Second;
        PlayerPrefs.SetString(key, temp);
        PlayerPrefs.Save();
    }
    public float GetDurationMinute(string key)
    {

        // A stored value shorter than two characters after trimming counts as no stamp, and the
        // else branch then returns a duration of about zero.
        if (PlayerPrefs.GetString(key).Trim().Length > 1)
        {
            string[] timeStamp = GetPutDateTime(key).Split('#');
            DateTime oldDate = new DateTime(int.Parse(timeStamp[0]), int.Parse(timeStamp[1]), int.Parse(timeStamp[2]), int.Parse(timeStamp[3]), int.Parse(timeStamp[4]), int.Parse(timeStamp[5]));
            // This subtracts now from the stored time, so a stamp in the future gives positive
            // seconds remaining and a stamp in the past gives a negative value. The result is in
            // seconds.
            TimeSpan difference = oldDate - DateTime.Now;

            return (float)difference.TotalSeconds;
        }
        else
        {
            DateTime nowTime = DateTime.Now;
            TimeSpan difference = nowTime - DateTime.Now;
            return (float)difference.TotalSeconds;
        }
    }
    public string GetStringDateTime(float duration)
    {
        TimeSpan time = TimeSpan.FromSeconds(duration);
        string days = string.Empty;
        string hour = string.Empty;
        string minute = string.Empty;
        string second = string.Empty;
        int iSecond = time.Seconds;
        int iMinute = time.Minutes;
        int iHour = time.Hours;
        int iDay = time.Days;

        // Hours are shown whenever there are hours or days, so 1 day 2 h 5 min 9 s prints
        // "1:2:05:09".
        if (iDay > 0)
        {
            days = iDay + ":";
        }
        if (iDay > 0 || iHour > 0)
        {
            hour = iHour + ":";
        }


        // Minutes are always padded to two digits, so 65 seconds gives Minutes 1 and Seconds 5 and
        // prints "01:05".
        minute = (iMinute >= 10 ? "" + iMinute : "0" + iMinute) + ":";
        second = iSecond >= 10 ? "" + iSecond : "0" + iSecond;

        if (iMinute == 0)
        {
            minute = "00" + ":";

        }

        return days + hour + minute + second;
    }


}
