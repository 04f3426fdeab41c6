/*
 * Spawns customers into the shop, both on a repeating timer and at set tutorial steps. Awake fills
 * slotActive from allSlotsGuest. OnEnable then starts two coroutines: a one-off first arrival
 * after two seconds, and a loop that restarts itself. On each tick the loop claims the first free
 * entry of numberSlots and pulls Guest1 or Guest2 from ObjectPooler. Every guest goes through
 * InssGuest, which picks an entrance and raises checkGuestScreen, the count the loop compares
 * against its cap. The lazily found static guest gives other scripts access to the instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllGuest : MonoBehaviour
{
    public List<Transform> slotActive; //Danh sách các ghế còn trống
    public List<Transform> allSlotsGuest; // Danh sách all ghế của một cửa hàng 
    public List<int> numberSlots; //Đếm số ghế trống
    public List<GameObject> goldPay;
    /// <summary>
    /// These are the two entrances. InssGuest picks one at random, while InssBoss always uses the
    /// left one.
    /// </summary>
    public Transform pointInssLeft;
    public Transform pointInssRight;
    /// <summary>
    /// Exclusive upper bound for the guest-type roll. AllIndexOrigineed sets it to 2, so
    /// Random.Range(0, 2) gives 0 for Guest1 or 1 for Guest2.
    /// </summary>
    [HideInInspector]
    public int totalGuests;
    /// <summary>
    /// Counts the guests added so far; InssGuest raises it by one each call and nothing in this
    /// class lowers it.
    /// </summary>
    public int checkGuestScreen = 0;
    Data myData = new Data();

    private static AllGuest _guest;

    /// <summary>
    /// Found by a scene search on first access and cached after that; a null result means the
    /// search runs again on the next access.
    /// </summary>
    public static AllGuest guest
    {
        get
        {

            if (_guest == null)
            {
                _guest = FindObjectOfType<AllGuest>();
            }
            return _guest;
        }
    }
    public bool checkInssGuest = false;

    /// <summary>
    /// Awake runs before OnEnable, so slotActive is filled before any spawning coroutine starts.
    /// </summary>
    public void Awake()
    {
       
        AllIndexOrigineed();
    }
    private void OnEnable()
    {

        // Each enable starts a new loop chain. With timer 8, each wait is a whole number of
        // seconds from 3 to 7, because the int Random.Range excludes its maximum.
        StartCoroutine(DellayInssGuest(8));
        StartCoroutine(InssGuestFirst());
    }
    public void AllIndexOrigineed()
    {
        for (int i = 0; i < allSlotsGuest.Count; i++)
        {
            // Appends every slot after whatever slotActive already holds.
            slotActive.Add(allSlotsGuest[i]);
        }
        totalGuests = 2;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    IEnumerator InssGuestFirst()
    {
        yield return new WaitForSeconds(2f);
        if(!GameController.gameCtrl.isCheckBoss)
        {
            // Marks slot 0 as taken so the loop's free-slot search skips it.
            numberSlots[0] = 1;
            // Random.Range(0, 1) on ints always returns 0, so skin index 0 is passed here and at
            // every other InssGuest call in this class.
            InssGuest("Guest1", Random.Range(0, 1));
        }
        
        if (GameController.gameCtrl.isCheckBoss)
        {
            // In a boss round the boss comes in place of the first guest.
            InssBoss("Boss1");
        }
    }
    IEnumerator DellayInssGuest(int timer)
    {
        yield return new WaitForSeconds(Random.Range(3, timer));
        // Steps 8 and 58 have no latch, so they add a Guest2 on every tick while the step lasts.
        if (TutorialCtrl._tuto.tuto == 8 || TutorialCtrl._tuto.tuto == 58)
        {
            InssGuest("Guest2",Random.Range(0,1));
        }
        // Steps 15 and 34 each call one guest; checkInssGuest keeps later ticks from adding more.
        if ((TutorialCtrl._tuto.tuto == 15 || TutorialCtrl._tuto.tuto == 34) && !checkInssGuest)
        {
            checkInssGuest = true;
            InssGuest("Guest1", Random.Range(0, 1));
        }
        // Free spawning is blocked during the listed tutorial steps, during steps 48 to 70, during
        // a boss and while the goal panel is open. The screen cap is 2 guests before mission day
        // 11 and 4 from then on.
        if (GameController.gameCtrl.currentDayMission1 < 11 && checkGuestScreen < 2 && TutorialCtrl._tuto.tuto >= 25 
             && TutorialCtrl._tuto.tuto != 28 && TutorialCtrl._tuto.tuto != 29 && TutorialCtrl._tuto.tuto != 30 
             && TutorialCtrl._tuto.tuto != 31 && TutorialCtrl._tuto.tuto != 32 && TutorialCtrl._tuto.tuto != 33 
             && TutorialCtrl._tuto.tuto != 34 && TutorialCtrl._tuto.tuto != 35 && TutorialCtrl._tuto.tuto != 38 
             && TutorialCtrl._tuto.tuto != 39 && TutorialCtrl._tuto.tuto != 40 && TutorialCtrl._tuto.tuto != 41 
             && TutorialCtrl._tuto.tuto != 42 && TutorialCtrl._tuto.tuto != 43 && TutorialCtrl._tuto.tuto != 44 
             && TutorialCtrl._tuto.tuto != 45 && TutorialCtrl._tuto.tuto != 46)
        {
            if (TutorialCtrl._tuto.tuto < 48 || TutorialCtrl._tuto.tuto > 70)
            {
                if (!GameController.gameCtrl.isCheckBoss && !GameController.gameCtrl.goalPanel.activeSelf)
                {
                    // Takes the first entry that is 0 or less and sets it to 1. The break after
                    // the switch ends the search, so a tick spawns at most one guest, and none
                    // when every entry is already taken.
                    for (int i = 0; i < numberSlots.Count; i++)
                    {
                        if (numberSlots[i] <= 0)
                        {
                            numberSlots[i] = 1;
                            // The slot is claimed before the shop-time check, so when
                            // timeOpenShop.value is 0 or less the slot is marked taken with no
                            // guest added.
                            switch (Random.Range(0, totalGuests))
                            {
                                case 0:
                                    if (GameController.gameCtrl.timeOpenShop.value > 0)
                                    {
                                        InssGuest("Guest1", Random.Range(0, 1));
                                        break;
                                    }
                                    else
                                        break;
                                case 1:
                                    if (GameController.gameCtrl.timeOpenShop.value > 0)
                                    {
                                        InssGuest("Guest2", Random.Range(0, 1));
                                        break;
                                    }
                                    else
                                        break;                
                            }
                            break;
                        }
                    }     
                }
            }
            
        }
        // Same as the block above, but from mission day 11 with a cap of 4. The day ranges don't
        // overlap, so one tick runs at most one of the two blocks.
        if (GameController.gameCtrl.currentDayMission1 >= 11 && checkGuestScreen < 4 && TutorialCtrl._tuto.tuto >= 25 
             && TutorialCtrl._tuto.tuto != 28 && TutorialCtrl._tuto.tuto != 29 && TutorialCtrl._tuto.tuto != 30 
             && TutorialCtrl._tuto.tuto != 31 && TutorialCtrl._tuto.tuto != 32 && TutorialCtrl._tuto.tuto != 33 
             && TutorialCtrl._tuto.tuto != 34 && TutorialCtrl._tuto.tuto != 35 && TutorialCtrl._tuto.tuto != 38 
             && TutorialCtrl._tuto.tuto != 39 && TutorialCtrl._tuto.tuto != 40 && TutorialCtrl._tuto.tuto != 41 
             && TutorialCtrl._tuto.tuto != 42 && TutorialCtrl._tuto.tuto != 43 && TutorialCtrl._tuto.tuto != 44 
             && TutorialCtrl._tuto.tuto != 45 && TutorialCtrl._tuto.tuto != 46)
        {
            if (TutorialCtrl._tuto.tuto < 48 || TutorialCtrl._tuto.tuto > 70)
            {
                if (!GameController.gameCtrl.isCheckBoss && !GameController.gameCtrl.goalPanel.activeSelf)
                {
                    for (int j = 0; j < numberSlots.Count; j++)
                    {
                        if (numberSlots[j] <= 0)
                        {
                            numberSlots[j] = 1;
                            switch (Random.Range(0, totalGuests))
                            {
                                case 0:
                                    if (GameController.gameCtrl.timeOpenShop.value > 0)
                                    {
                                        InssGuest("Guest1", Random.Range(0, 1));
                                        break;
                                    }
                                    else
                                        break;
                                case 1:
                                    if (GameController.gameCtrl.timeOpenShop.value > 0)
                                    {
                                        InssGuest("Guest2", Random.Range(0, 1));
                                        break;
                                    }
                                    else
                                        break;            
                            }
                            break;
                        }
                    }    
                }
            }         
        }
        // Restarts with the same timer, which makes the loop repeat for as long as the coroutine
        // is allowed to run.
        StartCoroutine(DellayInssGuest(timer));
    }
    /// <summary>
    /// Takes a pooled object by tag and places it at a random entrance before activating it. It
    /// then passes the skin index to GuestApper and counts the guest. checkMove is true for the
    /// left entrance and false for the right.
    /// </summary>
    public void InssGuest(string tag, int totalSkinGuest)
    {
        GameObject obj = ObjectPooler.sharedInstance.GetPooledObject(tag, null);
        // Random.Range(0, 2) gives 0 or 1 with equal odds: 0 means the left entrance, 1 the right.
        int j = Random.Range(0, 2);
        if (j == 0)
        {
            obj.transform.position = pointInssLeft.position;
            obj.GetComponent<GuestsControl>().checkMove = true;
        }
        else
        {
            obj.transform.position = pointInssRight.position;
            obj.GetComponent<GuestsControl>().checkMove = false;
        }

        // Activated only after positioning, so the guest becomes active already standing at its
        // entrance.
        obj.SetActive(true);
        obj.GetComponent<GuestsControl>().GuestApper(totalSkinGuest);
        checkGuestScreen++;
    }
    /// <summary>
    /// The boss always enters from the left and is not counted in checkGuestScreen.
    /// </summary>
    public void InssBoss(string name)
    {
        GameObject obj = ObjectPooler.sharedInstance.GetPooledObject(name, null);
        obj.transform.position = pointInssLeft.position;
        obj.SetActive(true);
    }
}
