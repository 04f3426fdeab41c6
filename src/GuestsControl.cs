/*
 * Runs one customer visit in a Unity serving game: on activation it reserves a free slot from the
 * shared AllGuest list, then each frame walks the guest toward tranMove and runs the order timer.
 * Arriving at the slot rolls a random order (drink colour, optional barbecue and straw), shows the
 * order bubble and starts a 30-second patience countdown whose bands drive Spine animations and
 * the tip size. Trigger contacts with cups, barbecue and straws fill the order and add to
 * totalPay. When the order is complete or time runs out, CurrencyPay books gold and tips, spawns
 * coin icons and retargets the guest to an exit point. Reaching that exit point frees the slot if
 * nothing was paid and deactivates the object, so the next OnEnable starts a new visit; many
 * branches key off the shared tutorial step in TutorialCtrl._tuto.tuto.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class GuestsControl : MonoBehaviour
{
    /// <summary>
    /// Spine skeleton used for walking, ordering and mood animations; its MeshRenderer sorting
    /// order is 1 while walking and 5 while standing at a slot, so a guest being served draws in
    /// front.
    /// </summary>
    public SkeletonAnimation allAnim;
    /// <summary>
    /// Skin names that GuestApper applies for indices 0 to 5.
    /// </summary>
    [SpineSkin]
    public string guest1, guest2, guest3, guest4, guest5, guest6;
    /// <summary>
    /// Animation names; DellayAnimGuest chains order to idle1 and twitch2/3/4 to idle2/3/4, while
    /// TimerOrder picks the twitches from the remaining time.
    /// </summary>
    [SpineAnimation]
    public string moving, order, idle1, idle2, idle3, idle4, idle5, twitch2, twitch3, twitch4;
    /// <summary>
    /// checkMove picks the exit side (true sends the guest to pointInssRight); stopMove turns true
    /// when the arrival block in Moving runs and false again at the exit point, so arrival setup
    /// runs once per visit.
    /// </summary>
    public bool checkMove, stopMove;
    /// <summary>
    /// Patience countdown: set to 30 on arrival, lowered by Time.deltaTime, raised by 6 per served
    /// drink or barbecue; its band sets the tip in CurrencyPay, and the Slider clamps value at
    /// maxValue, so a bonus can't push it past 30.
    /// </summary>
    public Slider timeCooldown;
    public Image fillColor, colorProduct, colorProduct2, colorCupLeft, colorCupRight;
    /// <summary>
    /// Order bubble; while it is active the countdown, timeout and serve checks can run.
    /// </summary>
    public GameObject bubleProduct;
    public Color red, yellow, blue, orange, purple, green, brown;
    /// <summary>
    /// Order kind 0 to 7; 4 is a barbecue-only order, every other value is a drink of one colour.
    /// </summary>
    public int typleDrinkOrder;
    public BoxCollider2D boxGuest;
    public GameObject cupLeft, cupRight, barbicue, drinkOrder, drinkOrder2;
    public Slider slLeft, slRight;
    /// <summary>
    /// True while a Cup collider overlaps this guest (set in the Cup trigger, cleared in
    /// OnTriggerExit2D); it holds off both the timeout and the serve check while a cup is over the
    /// guest.
    /// </summary>
    public bool checkFinishBuy;
    /// <summary>
    /// Keeps the straw payment to once per visit; cleared on arrival.
    /// </summary>
    bool checkPayStraw;
    public GameObject strawProduct;
    public DragCupGuest dragCupLeft, dragCupRight;
    /// <summary>
    /// Gold earned this visit: 11 per matching drink, 17 per barbecue, 11 per ordered straw;
    /// CheckSlots resets it, and 0 at payout counts the guest as missed.
    /// </summary>
    public float totalPay;
    /// <summary>
    /// ranBarbi and ranStraw are rolls where a value below 20 adds a barbecue or straw to the
    /// order; currentTip counts tip icons still to spawn.
    /// </summary>
    public int ranBarbi, ranStraw, currentTip;
    /// <summary>
    /// Current walking target: the reserved slot after CheckSlots, an exit point after payment.
    /// </summary>
    [SerializeField]
    public Transform tranMove;
    /// <summary>
    /// Index into AllGuest's allSlotsGuest and goldPay for the slot this guest stands at, set by
    /// the slot trigger in reverse order (Slot1 gives 3, Slot4 gives 0).
    /// </summary>
    [SerializeField]
    public int pointRemove;
    /// <summary>
    /// Drop points for the first and second drink; the Cup trigger reads a cup only when its drop
    /// point has more than one child.
    /// </summary>
    public GameObject pointOrder1, pointOrder2;
    /// <summary>
    /// Runs on each activation, including after the exit point deactivates the object, so every
    /// visit reserves a slot, clears the cups and starts walking.
    /// </summary>
    public virtual void OnEnable()
    {
        CheckSlots();
        InitGuest();
        // The guest's own trigger stays off while walking in; the arrival block in Moving turns it
        // on.
        boxGuest.enabled = false;
        allAnim.GetComponent<MeshRenderer>().sortingOrder = 1;
        // The walk clip starts 0.2 seconds later; the arrival block plays the order clip only if
        // the walk clip is current.
        StartCoroutine(DellayAnim());
    }
    
    void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Movement runs first, so the bubble and cooldown set on arrival are already seen by
        // TimerOrder in the same frame.
        Moving();
        TimerOrder();
    }
    IEnumerator DellayAnim()
    {
        yield return new WaitForSeconds(0.2f);
        allAnim.state.SetAnimation(0, moving, true);
    }
    /// <summary>
    /// Clears both fill sliders and whitens the cup tints so a tint left from the previous visit is
    /// not compared against the new order.
    /// </summary>
    public void InitGuest()
    {
        slLeft.value =0 ;
        slRight.value = 0;
        colorCupLeft.color = Color.white;
        colorCupRight.color = Color.white;
    }
    public void Moving()
    {
        if(GameController.stateGame != GameController.StateGame.Pause)
        {
        // Steps 0.2 world units per frame, not scaled by Time.deltaTime, so walking speed follows
        // frame rate; z is pinned to 0.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(tranMove.position.x, tranMove.position.y, 0f), 0.2f);
        }
        // Unity's Vector3 equality is approximate, and since the guest's z is pinned to 0 the
        // target must also sit at z 0 for arrival to register; stopMove set inside keeps this
        // block to once per visit.
        if (!stopMove && transform.position == tranMove.position)
        {
            // Advances the tutorial on arrival: 0→1 (also reported as StartTutorial), 8→9, 10→13,
            // 15→16, 28→29, 38→39, 48→49, 58→59, while 34 only shows an arrow; no new value equals
            // a later check's value, so at most one step fires per arrival.
            if (TutorialCtrl._tuto.tuto == 0)
            {
                TutorialCtrl._tuto.tuto = 1;
                TrackingForm.instance.CompleteTutorial("StartTutorial", 1);
            }
            if (TutorialCtrl._tuto.tuto == 8)
            {
                TutorialCtrl._tuto.tuto = 9;
            }
            if (TutorialCtrl._tuto.tuto == 10)
            {
                TutorialCtrl._tuto.tuto = 13;
            }
            if (TutorialCtrl._tuto.tuto == 15)
            {
                TutorialCtrl._tuto.tuto = 16;
            }
            if (TutorialCtrl._tuto.tuto == 28)
            {
                 TutorialCtrl._tuto.tuto = 29;
            }
            if (TutorialCtrl._tuto.tuto == 34)
            {
                 TutorialCtrl._tuto.tutoArrow9.SetActive(true);
            }
            if (TutorialCtrl._tuto.tuto == 38)
             {
                TutorialCtrl._tuto.tuto = 39;
                TutorialCtrl._tuto.tutoArrow1.SetActive(true);
            }
            if (TutorialCtrl._tuto.tuto == 48)
             {
                TutorialCtrl._tuto.tuto = 49;
                TutorialCtrl._tuto.tutoArrow1.SetActive(true);
            }
            if (TutorialCtrl._tuto.tuto == 58)
             {
                TutorialCtrl._tuto.tuto = 59;
                TutorialCtrl._tuto.tutoArrow1.SetActive(true);
            }
            // Arrival setup: enable cup dragging, draw in front, open the trigger for slot, cup
            // and barbecue contacts, and show the first drink order.
            dragCupLeft.box2d.enabled = true;
            allAnim.GetComponent<MeshRenderer>().sortingOrder = 5;
            boxGuest.enabled = true;
            stopMove = true;
            checkPayStraw = false;
            drinkOrder.SetActive(true);
            pointOrder1.SetActive(true);
            // Range(0, 40) gives 0–39, so 0–29 (30 of 40, a 75% chance) adds a second drink, but
            // only from tutorial step 100 on.
            int ranDrinkOrder2 = Random.Range(0, 40);
            if (ranDrinkOrder2 < 30 && TutorialCtrl._tuto.tuto >= 100)
            {
                drinkOrder2.SetActive(true);
                pointOrder2.SetActive(true);
            }
            pointOrder1.GetComponent<DropProduct>().checkActive = false;
            pointOrder2.GetComponent<DropProduct>().checkActive = false;
            // Must follow the drinkOrder2 roll, because RanOrderProduct shows cupRight only when
            // drinkOrder2 is active; it also sees the step already advanced above, so 28 becomes
            // 29 and orders the barbecue-only type 4.
            RanOrderProduct();
            bubleProduct.SetActive(true);
            timeCooldown.maxValue = 30;
            timeCooldown.value = timeCooldown.maxValue;
            // DellayAnimGuest switches the order clip to idle1 after one clip length.
            if (allAnim.AnimationName == moving)
            {
                allAnim.state.SetAnimation(0, order, true);
                float dellay = allAnim.AnimationState.GetCurrent(0).Animation.duration;
                StartCoroutine(DellayAnimGuest(dellay));
            }
        }
        //checkGuest
        if (stopMove)
        {
            // While leaving, stopMove stays true until the exit trigger; the first frame past |x|
            // 11 with the collider off lowers AllGuest's on-screen count, and re-enabling the
            // collider keeps it from counting twice.
            if (transform.position.x >= 11 || transform.position.x  <= -11)
            {
                if (boxGuest.enabled == false)
                {
                    AllGuest.guest.checkGuestScreen--;
                    boxGuest.enabled = true;
                }
            }
        }
        // At these steps the first drop point's checkActive is turned on, and at the steps in the
        // next check turned off; both run every frame while the step lasts.
        if (TutorialCtrl._tuto.tuto == 20 || TutorialCtrl._tuto.tuto == 43 || TutorialCtrl._tuto.tuto == 53 || TutorialCtrl._tuto.tuto == 63 || TutorialCtrl._tuto.tuto == 66 )
        {
            if (pointOrder1.GetComponent<DropProduct>().checkActive == false)
            {
                pointOrder1.GetComponent<DropProduct>().checkActive = true;
            }
        }
        if (TutorialCtrl._tuto.tuto == 22 || TutorialCtrl._tuto.tuto == 45 || TutorialCtrl._tuto.tuto == 55 || TutorialCtrl._tuto.tuto == 68 )
        {
            if (pointOrder1.GetComponent<DropProduct>().checkActive == true)
            {
                pointOrder1.GetComponent<DropProduct>().checkActive = false;
            }
        }
    }
    /// <summary>
    /// Picks the order from the tutorial step, then shows its icons. The checks run top to bottom
    /// and later ones overwrite earlier ones, e.g. step 29 first gets a drink from the 25–32 block
    /// and then type 4. Steps that match no block (15, 18–24, 33, 35, 36, 38, 40–46, 50–58, 60–70)
    /// keep this instance's previous values.
    /// </summary>
    public void RanOrderProduct()
    {
        if (TutorialCtrl._tuto.tuto < 8)
        {
            // Integer Random.Range excludes the upper bound, so Range(0, 1) gives 0 and Range(20,
            // 60) gives 20–59: no barbecue or straw in these steps.
            typleDrinkOrder = Random.Range(0, 1);
            ranBarbi = Random.Range(20, 60);
            ranStraw = Random.Range(20, 60);
        }
        if (TutorialCtrl._tuto.tuto >= 8 && TutorialCtrl._tuto.tuto < 15)
        {
            typleDrinkOrder = Random.Range(1, 2);
            ranBarbi = Random.Range(20, 60);
            ranStraw = Random.Range(20, 60);
        }     
        if (TutorialCtrl._tuto.tuto >= 16 && TutorialCtrl._tuto.tuto < 18)
        {
            typleDrinkOrder = Random.Range(2, 3);
            ranBarbi = Random.Range(20, 60);
            ranStraw = Random.Range(20, 60);
        }    
        if (TutorialCtrl._tuto.tuto >= 25 && TutorialCtrl._tuto.tuto < 33)
        {
            // Types 0–3: red, yellow, orange or blue.
            typleDrinkOrder = Random.Range(0, 4);
            ranBarbi = Random.Range(20, 60);
            ranStraw = Random.Range(20, 60);
        }    
        if (TutorialCtrl._tuto.tuto == 29)
        {
            typleDrinkOrder = Random.Range(4, 5);
            ranBarbi = Random.Range(20, 60);
            ranStraw = Random.Range(20, 60);
        }
        if (TutorialCtrl._tuto.tuto == 34)
        {
            typleDrinkOrder = Random.Range(0, 4);
            ranBarbi = Random.Range(20, 60);
            // A straw roll of 0–19 is below 20, so step 34 orders a straw.
            ranStraw = Random.Range(0, 20);
        }    
        if (TutorialCtrl._tuto.tuto == 39)
        {
            typleDrinkOrder = Random.Range(5, 6);
            ranBarbi = Random.Range(20, 60);
            ranStraw = Random.Range(20, 60);
        }
        if (TutorialCtrl._tuto.tuto == 37)
        {
            typleDrinkOrder = Random.Range(0, 5);
            // Step 37: type 0–4 (4 being barbecue only), barbecue on 0–19 of 0–79 (25%), straw on
            // 0–19 of 0–99 (20%).
            ranBarbi = Random.Range(0,80);
            ranStraw = Random.Range(0, 100);
        }
        if (TutorialCtrl._tuto.tuto >= 47 && TutorialCtrl._tuto.tuto < 49)
        {
            typleDrinkOrder = Random.Range(0, 6);
            ranBarbi = Random.Range(0, 60);
            ranStraw = Random.Range(0, 60);
        }
        if (TutorialCtrl._tuto.tuto == 49)
        {
            typleDrinkOrder = Random.Range(6, 7);
            ranBarbi = Random.Range(20, 80);
            ranStraw = Random.Range(20, 80);
        }
        if (TutorialCtrl._tuto.tuto == 59)
        {
            typleDrinkOrder = 7;
            ranBarbi = Random.Range(20, 80);
            ranStraw = Random.Range(20, 80);
        }
        if (TutorialCtrl._tuto.tuto >= 71)
        {
            // Free play: any of the 8 types, and rolls of 0–59 give each of barbecue and straw a
            // 20-in-60 (one in three) chance.
            typleDrinkOrder = Random.Range(0, 8);
            ranBarbi = Random.Range(0, 60);
            ranStraw = Random.Range(0, 60);
        }
        // Second colour for colorProduct2, 0–6, rolled before the switch; case 4 doesn't use it.
        int ran = Random.Range(0, 7);
        switch (typleDrinkOrder)
        {
            // The drink cases differ only in colorProduct's colour; barbecue and straw icons are
            // switched on here, never off.
            case 0:
                colorProduct.color = red;
                RanColorProduct(ran);
                if (ranBarbi < 20)
                {
                    barbicue.SetActive(true);
                }
                if (ranStraw < 20)
                {
                    strawProduct.SetActive(true);
                }
                // Each pass sets child 0 on and child 1 off, so the loop ends in the same state as
                // a single pass; cupLeft needs at least two children or GetChild(1) throws.
                for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                {
                    cupLeft.transform.GetChild(0).gameObject.SetActive(true);
                    cupLeft.transform.GetChild(1).gameObject.SetActive(false);
                }
                cupLeft.SetActive(true);
                // The right cup appears only if the arrival block turned on the second order.
                if (drinkOrder2.gameObject.activeSelf == true)
                {
                    for (int i = 0; i < cupRight.transform.GetChildCount(); i++)
                    {
                        cupRight.transform.GetChild(0).gameObject.SetActive(true);
                        cupRight.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    cupRight.SetActive(true);
                }
                break;
            case 1:
                colorProduct.color = yellow;
                RanColorProduct(ran);
                if (ranBarbi < 20)
                {
                    barbicue.SetActive(true);
                }
                if (ranStraw < 20)
                {
                    strawProduct.SetActive(true);
                }
                for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                {
                    cupLeft.transform.GetChild(0).gameObject.SetActive(true);
                    cupLeft.transform.GetChild(1).gameObject.SetActive(false);
                }
                cupLeft.SetActive(true);
                if (drinkOrder2.gameObject.activeSelf == true)
                {
                    for (int i = 0; i < cupRight.transform.GetChildCount(); i++)
                    {
                        cupRight.transform.GetChild(0).gameObject.SetActive(true);
                        cupRight.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    cupRight.SetActive(true);
                }
                break;
            case 2:
                colorProduct.color = orange;
                RanColorProduct(ran);
                if (ranBarbi < 20)
                {
                    barbicue.SetActive(true);
                }
                if (ranStraw < 20)
                {
                    strawProduct.SetActive(true);
                }
                for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                {
                    cupLeft.transform.GetChild(0).gameObject.SetActive(true);
                    cupLeft.transform.GetChild(1).gameObject.SetActive(false);
                }
                cupLeft.SetActive(true);
                if (drinkOrder2.gameObject.activeSelf == true)
                {
                    for (int i = 0; i < cupRight.transform.GetChildCount(); i++)
                    {
                        cupRight.transform.GetChild(0).gameObject.SetActive(true);
                        cupRight.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    cupRight.SetActive(true);
                }
                break;
            case 3:
                colorProduct.color = blue;
                RanColorProduct(ran);
                if (ranBarbi < 20)
                {
                    barbicue.SetActive(true);
                }
                if (ranStraw < 20)
                {
                    strawProduct.SetActive(true);
                }
                for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                {
                    cupLeft.transform.GetChild(0).gameObject.SetActive(true);
                    cupLeft.transform.GetChild(1).gameObject.SetActive(false);
                }
                cupLeft.SetActive(true);
                if (drinkOrder2.gameObject.activeSelf == true)
                {
                    for (int i = 0; i < cupRight.transform.GetChildCount(); i++)
                    {
                        cupRight.transform.GetChild(0).gameObject.SetActive(true);
                        cupRight.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    cupRight.SetActive(true);
                }
                break;
            case 4:
                // Barbecue-only order: both drink bubbles are hidden, the barbecue icon is forced
                // on and cupLeft shows with both children off; with drinkOrder off, TimerOrder
                // ends this order once the barbecue trigger hides the icon.
                drinkOrder.SetActive(false);
                drinkOrder2.SetActive(false);
                barbicue.SetActive(true);
                for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                {
                    cupLeft.transform.GetChild(0).gameObject.SetActive(false);
                    cupLeft.transform.GetChild(1).gameObject.SetActive(false);
                }
                cupLeft.SetActive(true);
                break;
            case 5:
                colorProduct.color = green;
                RanColorProduct(ran);
                if (ranBarbi < 20)
                {
                    barbicue.SetActive(true);
                }
                if (ranStraw < 20)
                {
                    strawProduct.SetActive(true);
                }
                for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                {
                    cupLeft.transform.GetChild(0).gameObject.SetActive(true);
                    cupLeft.transform.GetChild(1).gameObject.SetActive(false);
                }
                cupLeft.SetActive(true);
                if (drinkOrder2.gameObject.activeSelf == true)
                {
                    for (int i = 0; i < cupRight.transform.GetChildCount(); i++)
                    {
                        cupRight.transform.GetChild(0).gameObject.SetActive(true);
                        cupRight.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    cupRight.SetActive(true);
                }
                break;
            case 6:
                colorProduct.color = purple;
                RanColorProduct(ran);
                if (ranBarbi < 20)
                {
                    barbicue.SetActive(true);
                }
                if (ranStraw < 20)
                {
                    strawProduct.SetActive(true);
                }
                for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                {
                    cupLeft.transform.GetChild(0).gameObject.SetActive(true);
                    cupLeft.transform.GetChild(1).gameObject.SetActive(false);
                }
                cupLeft.SetActive(true);
                if (drinkOrder2.gameObject.activeSelf == true)
                {
                    for (int i = 0; i < cupRight.transform.GetChildCount(); i++)
                    {
                        cupRight.transform.GetChild(0).gameObject.SetActive(true);
                        cupRight.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    cupRight.SetActive(true);
                }
                break;
            case 7:
                colorProduct.color = brown;
                RanColorProduct(ran);
                if (ranBarbi < 20)
                {
                    barbicue.SetActive(true);
                }
                if (ranStraw < 20)
                {
                    strawProduct.SetActive(true);
                }
                for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                {
                    cupLeft.transform.GetChild(0).gameObject.SetActive(true);
                    cupLeft.transform.GetChild(1).gameObject.SetActive(false);
                }
                cupLeft.SetActive(true);
                if (drinkOrder2.gameObject.activeSelf == true)
                {
                    for (int i = 0; i < cupRight.transform.GetChildCount(); i++)
                    {
                        cupRight.transform.GetChild(0).gameObject.SetActive(true);
                        cupRight.transform.GetChild(1).gameObject.SetActive(false);
                    }
                    cupRight.SetActive(true);
                }
                break;
        }
    }
    /// <summary>
    /// Maps 0–6 to colorProduct2 in its own order; other values leave it unchanged.
    /// </summary>
    public void RanColorProduct(int ran)
    {
        switch (ran)
        {
            case 0:
                colorProduct2.color = red;
                break;
            case 1:
                colorProduct2.color = yellow;
                break;
            case 2:
                colorProduct2.color = blue;
                break;
            case 3:
                colorProduct2.color = orange;
                break;
            case 4:
                colorProduct2.color = purple;
                break;
            case 5:
                colorProduct2.color = green;
                break;
            case 6:
                colorProduct2.color = brown;
                break;
        }
    }
    /// <summary>
    /// Per frame: counts down patience and sets mood clips by band, settles a timeout, checks
    /// whether the order is filled and advances the cup sliders.
    /// </summary>
    public void TimerOrder()
    {
        #region timerAnim
        // The countdown pauses at the listed tutorial steps, before arrival (stopMove false) and
        // once the bubble is hidden.
        if (bubleProduct.activeSelf &&
            timeCooldown.value > 0 &&
            stopMove == true &&
            TutorialCtrl._tuto.tuto != 1 &&
            TutorialCtrl._tuto.tuto != 4 &&
            TutorialCtrl._tuto.tuto != 7 &&
            TutorialCtrl._tuto.tuto != 9 &&
            TutorialCtrl._tuto.tuto != 12 &&
            TutorialCtrl._tuto.tuto != 14 &&
            TutorialCtrl._tuto.tuto != 16 &&
            TutorialCtrl._tuto.tuto != 19 &&
            TutorialCtrl._tuto.tuto != 22 &&
            TutorialCtrl._tuto.tuto != 24 &&
            TutorialCtrl._tuto.tuto != 29 &&
            TutorialCtrl._tuto.tuto != 31 &&
            TutorialCtrl._tuto.tuto != 33 &&
            TutorialCtrl._tuto.tuto != 34 &&
            TutorialCtrl._tuto.tuto != 39 &&
            TutorialCtrl._tuto.tuto != 42 &&
            TutorialCtrl._tuto.tuto != 45 &&
            TutorialCtrl._tuto.tuto != 49 &&
            TutorialCtrl._tuto.tuto != 52 &&
            TutorialCtrl._tuto.tuto != 55 &&
            TutorialCtrl._tuto.tuto != 57 &&
            TutorialCtrl._tuto.tuto != 59 &&
            TutorialCtrl._tuto.tuto != 62  &&
            TutorialCtrl._tuto.tuto != 65 &&
             TutorialCtrl._tuto.tuto != 68  &&
            TutorialCtrl._tuto.tuto != 70

             )
        {
            timeCooldown.value -= Time.deltaTime;
            // Band 18–24 plays twitch2 if the current clip is one listed; DellayAnimGuest then
            // moves it to idle2, which isn't listed, so it plays once per band entry, not every
            // frame (e.g. idle1 at 24 s becomes twitch2, then idle2).
            if (timeCooldown.value > 18 && timeCooldown.value <= 24)
            {
                if (allAnim.AnimationName == idle1 || allAnim.AnimationName == idle3 || allAnim.AnimationName == idle4 || allAnim.AnimationName == idle5 || allAnim.AnimationName == twitch3 || allAnim.AnimationName == twitch4)
                {
                    fillColor.color = green;
                    allAnim.state.SetAnimation(0, twitch2, true);
                    float dellay = allAnim.AnimationState.GetCurrent(0).Animation.duration;
                    StartCoroutine(DellayAnimGuest(dellay));
                     
                }
            }
            else if (timeCooldown.value > 12 && timeCooldown.value <= 18)
            {
                if (allAnim.AnimationName == idle2 || allAnim.AnimationName == idle4 
                    || allAnim.AnimationName == idle5 || allAnim.AnimationName == twitch4)
                {
                    fillColor.color = green;
                    allAnim.state.SetAnimation(0, twitch3, true);
                    float dellay = allAnim.AnimationState.GetCurrent(0).Animation.duration;
                    StartCoroutine(DellayAnimGuest(dellay));
                   
                    
                }
            }
            else if (timeCooldown.value > 6 && timeCooldown.value <= 12)
            {
                // Lerps from the current fill colour with a t that ping-pongs between 0 and 1 over
                // Time.time, so each frame moves the fill part-way toward orange.
                fillColor.color = Color.Lerp(fillColor.color, orange, Mathf.PingPong(Time.time, 1));
                if (allAnim.AnimationName == idle3 || allAnim.AnimationName == idle5)
                {
                    allAnim.state.SetAnimation(0, twitch4, true);
                    float dellay = allAnim.AnimationState.GetCurrent(0).Animation.duration;
                    StartCoroutine(DellayAnimGuest(dellay));
                }
                // A guest whose timer falls to 12 seconds or below sets the controller's
                // checkMedal2 flag.
                if(GameController.gameCtrl.checkMedal2 == false)
                {
                  GameController.gameCtrl.checkMedal2 = true;  
                }

            }
            else if (timeCooldown.value <= 6)
            {
                fillColor.color = Color.Lerp(fillColor.color, red, Mathf.PingPong(Time.time, 1));
                // idle4 is reached only after twitch4 ends, so idle5 follows twitch4 in the last
                // band.
                if (allAnim.AnimationName == idle4)
                {
                    allAnim.state.SetAnimation(0, idle5, true);
                }
                if(GameController.gameCtrl.checkMedal2 == false)
                {
                  GameController.gameCtrl.checkMedal2 = true;  
                }
            }
        }
        #endregion


        // Timeout: pays whatever totalPay holds (0 counts as missed) and sends the guest to the
        // exit side chosen by checkMove; skipped while a cup overlaps the guest.
        if (timeCooldown.value <= 0 && bubleProduct.activeSelf == true && checkFinishBuy == false)
        {
            pointOrder1.SetActive(false);
            CurrencyPay();
            cupLeft.SetActive(false);
            bubleProduct.SetActive(false);
            if (checkMove == true)
            {
                tranMove = AllGuest.guest.pointInssRight;
            }
            else
            {
                tranMove = AllGuest.guest.pointInssLeft;
            }
            allAnim.GetComponent<MeshRenderer>().sortingOrder = 1;
        }
        if (timeCooldown.value > 0 && checkFinishBuy == false && bubleProduct.activeSelf == true)
        {
            // A drink counts when the dropped cup's tint equals the ordered colour and the straw
            // matches; && binds tighter than ||, so it reads as straw ordered and on the cup, or
            // neither.
            if (colorCupLeft.color == colorProduct.color && drinkOrder.gameObject.activeSelf == true)
            {
                if (strawProduct.activeSelf == true && dragCupLeft.straw.gameObject.activeSelf == true
                    || strawProduct.activeSelf == false && dragCupLeft.straw.gameObject.activeSelf == false)
                {
                    // Example: a red drink served with 10 s left gives totalPay 11 and 16 s, so
                    // CurrencyPay grants 3 tips if no barbecue is pending.
                    totalPay += 11;
                    timeCooldown.value += 6;
                    GameController.gameCtrl.sold++;
                    drinkOrder.gameObject.SetActive(false);
                    // With a barbecue still pending the guest waits; the else-if below ends the
                    // order once the barbecue trigger hides its icon.
                    if (barbicue.activeSelf == false)
                    {
                        CurrencyPay();
                        dragCupLeft.box2d.enabled = false;                     
                        pointOrder1.GetComponent<DropProduct>().checkActive = true;
                        pointOrder2.GetComponent<DropProduct>().checkActive = true;
                        cupLeft.SetActive(false);
                        bubleProduct.SetActive(false);
                        allAnim.GetComponent<MeshRenderer>().sortingOrder = 1;
                        if (checkMove == true)
                        {
                            tranMove = AllGuest.guest.pointInssRight;
                        }
                        else
                        {
                            tranMove = AllGuest.guest.pointInssLeft;
                        }
                        allAnim.GetComponent<MeshRenderer>().sortingOrder = 1;
                    }
                    // Hides every child of the left cup after a served drink.
                    for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                    {
                        cupLeft.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }

            else if (drinkOrder.gameObject.activeSelf == false && barbicue.activeSelf == false)
            {
                CurrencyPay();
                dragCupLeft.box2d.enabled = false;
                pointOrder1.GetComponent<DropProduct>().checkActive = true;
                pointOrder2.GetComponent<DropProduct>().checkActive = true;
                cupLeft.SetActive(false);
                bubleProduct.SetActive(false);
                allAnim.GetComponent<MeshRenderer>().sortingOrder = 1;
                if (checkMove == true)
                {
                    tranMove = AllGuest.guest.pointInssRight;
                }
                else
                {
                    tranMove = AllGuest.guest.pointInssLeft;
                }
                allAnim.GetComponent<MeshRenderer>().sortingOrder = 1;
            }
        }
        #region SliderUpdate
        // Sliders fill by Time.deltaTime while shown (turned on by a cup contact, reset at the
        // exit) and the Slider clamps at its max.
        if (slLeft.gameObject.activeSelf == true)
        {
            slLeft.value += Time.deltaTime;
        }
        if (slRight.gameObject.activeSelf == true)
        {
            slRight.value += Time.deltaTime;
        }
        #endregion
    }
    /// <summary>
    /// Called with the current clip's length; when it ends, each short clip moves to its idle, and
    /// twitch4 moves to idle4 only if time is still at or below 12, otherwise it keeps looping.
    /// </summary>
    IEnumerator DellayAnimGuest(float timer)
    {
        yield return new WaitForSeconds(timer);
        if (allAnim.AnimationName == order)
        {
            allAnim.state.SetAnimation(0, idle1, true);
        }
        else if (allAnim.AnimationName == twitch2)
        {
            allAnim.state.SetAnimation(0, idle2, true);
        }        
        else if (allAnim.AnimationName == twitch3)
        {
            allAnim.state.SetAnimation(0, idle3, true);
        }
        else if ( timeCooldown.value <= 12&& allAnim.AnimationName == twitch4)
        {
            allAnim.state.SetAnimation(0, idle4, true);
        }
    }
    /// <summary>
    /// Applies skin 0–5 and starts idle1; other numbers change nothing. SetSlotsToSetupPose after
    /// SetSkin makes the slots take the new skin's attachments instead of keeping the previous
    /// ones.
    /// </summary>
    public virtual void GuestApper(int numberSkin)
    {
        switch (numberSkin)
        {
            case 0:
                allAnim.skeleton.SetSkin(guest1);
                allAnim.skeleton.SetSlotsToSetupPose();
                allAnim.state.SetAnimation(0, idle1, true);
                break;            
            case 1:
                allAnim.skeleton.SetSkin(guest2);
                allAnim.skeleton.SetSlotsToSetupPose();
                allAnim.state.SetAnimation(0, idle1, true);
                break;            
            case 2:
                allAnim.skeleton.SetSkin(guest3);
                allAnim.skeleton.SetSlotsToSetupPose();
                allAnim.state.SetAnimation(0, idle1, true);
                break;
            case 3:
                allAnim.skeleton.SetSkin(guest4);
                allAnim.skeleton.SetSlotsToSetupPose();
                allAnim.state.SetAnimation(0, idle1, true);
                break;
            case 4:
                allAnim.skeleton.SetSkin(guest5);
                allAnim.skeleton.SetSlotsToSetupPose();
                allAnim.state.SetAnimation(0, idle1, true);
                break;
            case 5:
                allAnim.skeleton.SetSkin(guest6);
                allAnim.skeleton.SetSlotsToSetupPose();
                allAnim.state.SetAnimation(0, idle1, true);
                break;
          }
    }
    /// <summary>
    /// Books totalPay as gold plus a tip by remaining time: 24 s or more gives 6, 18 to under 24
    /// gives 5, 12 to under 18 gives 3, below 12 none; a timeout arrives at 0 and so never tips.
    /// Step 36 moves to 37 here.
    /// </summary>
    public void CurrencyPay()
    {
        if (TutorialCtrl._tuto.tuto == 36)
        {
            TutorialCtrl._tuto.tuto = 37;
        }
        GameController.gameCtrl.earningGold += totalPay;
        if (timeCooldown.value >= 24)
        {
            GameController.gameCtrl.earningTip += 6;
            currentTip += 6;
        }
        else if (timeCooldown.value >= 18 && timeCooldown.value<24)
        {
            GameController.gameCtrl.earningTip += 5;
            currentTip += 5;
        }
        else if (timeCooldown.value >= 12 && timeCooldown.value < 18)
        {
            GameController.gameCtrl.earningTip += 3;
            currentTip += 3;
        }
        StartCoroutine(DellayCurrencyPay());
    }
    /// <summary>
    /// Save record kept between calls; replaced from PlayerPrefs when the key exists, otherwise
    /// this in-memory copy keeps counting.
    /// </summary>
    Data myData = new Data();
    /// <summary>
    /// Loads the JSON save under SaveData's key if present, adds one to totalTip and writes it
    /// back; it runs once per payout with at least two tips, not once per tip unit.
    /// </summary>
    public void SaveBonus()
    {        
        if (PlayerPrefs.HasKey(SaveData.dataSave.keyJson))
        {
            SaveData.dataSave.jsonData = PlayerPrefs.GetString(SaveData.dataSave.keyJson);
            myData = JsonUtility.FromJson<Data>(SaveData.dataSave.jsonData);
        }
       
        myData.totalTip++;

        SaveData.dataSave.jsonData = JsonUtility.ToJson(myData);
        PlayerPrefs.SetString(SaveData.dataSave.keyJson, SaveData.dataSave.jsonData);
    }
    /// <summary>
    /// Hands totalPay to the slot's PointGuestSlot, enables its collider, then spawns three coins
    /// and one tip icon per tip unit 0.1 s apart. InssTip lowers currentTip, so the checks stop at
    /// 0: currentTip 3 spawns tips at layers 0, 1 and 2, while 6 uses all six calls.
    /// </summary>
    IEnumerator DellayCurrencyPay()
    {
        AllGuest.guest.goldPay[pointRemove].GetComponent<PointGuestSlot>().goldPoint = totalPay;
        AllGuest.guest.goldPay[pointRemove].GetComponent<PointGuestSlot>().box2d.enabled = true;
        if (totalPay > 0)
        {
            InssGold(0);
            if (currentTip > 0)
            {
                InssTip(0);
                
            }
            yield return new WaitForSeconds(0.1f);
            InssGold(1);
            if (currentTip > 0)
            {
                InssTip(1);
                // Reached only when a second tip icon spawned, which every nonzero tip (3, 5 or 6)
                // provides.
                SaveBonus();
            }
            yield return new WaitForSeconds(0.1f);
            InssGold(2);
            if (currentTip > 0)
            {
                yield return new WaitForSeconds(0.1f);
                InssTip(2);
            }
           
            if (currentTip > 0)
            {
                yield return new WaitForSeconds(0.1f);
                InssTip(3);
            }
            if (currentTip > 0)
            {
                yield return new WaitForSeconds(0.1f);
                InssTip(4);
            }
            if (currentTip > 0)
            {
                yield return new WaitForSeconds(0.1f);
                InssTip(5);
            }
            // Only a payout with gold counts as served; zero pay counts as missed.
            GameController.gameCtrl.served++;
        }
        else
        {
            GameController.gameCtrl.missed++;
        }
       
    }
    /// <summary>
    /// Takes a CurrencyGuest from the pool, places it 0.4–0.5 left of the slot and 1.5 up at z 1,
    /// sets the coin sprite and adds layer to its sorting order so later icons in a burst draw
    /// above earlier ones.
    /// </summary>
    public void InssGold(int layer)
    {
        GameObject g ;
        g = ObjectPooler.sharedInstance.GetPooledObject("CurrencyGuest");
        g.transform.position = new Vector3( AllGuest.guest.allSlotsGuest[pointRemove].transform.position.x + Random.Range(-0.4f,-0.5f), 
        AllGuest.guest.allSlotsGuest[pointRemove].position.y + 1.5f, 
        1);
        g.GetComponent<CurrencyGuest>().spriteCurrency.sprite = g.GetComponent<CurrencyGuest>().coin;
        var t = g.GetComponent<CurrencyGuest>().spriteCurrency;
        t.sortingOrder = t.sortingOrder + layer;
        g.SetActive(true);
    }
    /// <summary>
    /// Mirror of InssGold on the right side with the tip sprite; lowering currentTip is what ends
    /// the tip sequence in DellayCurrencyPay.
    /// </summary>
    public void InssTip(int layer)
    {
        GameObject g ;
        g = ObjectPooler.sharedInstance.GetPooledObject("CurrencyGuest");
        g.transform.position = new Vector3( AllGuest.guest.allSlotsGuest[pointRemove].transform.position.x + Random.Range(0.4f,0.5f), 
        AllGuest.guest.allSlotsGuest[pointRemove].position.y + 1.5f, 
         1);
        g.GetComponent<CurrencyGuest>().spriteCurrency.sprite = g.GetComponent<CurrencyGuest>().tip;
        var t = g.GetComponent<CurrencyGuest>().spriteCurrency;
        t.sortingOrder = t.sortingOrder + layer;
        g.SetActive(true);
        currentTip--;
    }

    /// <summary>
    /// Reserves a slot for this visit as tranMove and removes it from the shared slotActive list so
    /// no other guest picks it. Scripted steps (≤7, 28, 34, 38, 48, 58) take list position 3, steps
    /// 8–15 position 2, steps 18 and up a random free entry; steps 16 and 17 reserve nothing and
    /// keep the previous tranMove and totalPay.
    /// </summary>
    public void CheckSlots()
    {
        if (TutorialCtrl._tuto.tuto <= 7 || TutorialCtrl._tuto.tuto == 28 || 
            TutorialCtrl._tuto.tuto == 34 || TutorialCtrl._tuto.tuto == 38 || TutorialCtrl._tuto.tuto == 48 || TutorialCtrl._tuto.tuto == 58)
        {
            totalPay = 0;
            // numberSlots uses 1 for taken and 0 for free (the exit trigger writes 0 when
            // freeing); here it frees index 0 and marks index 3, while slotActive is indexed by
            // list position, which shifts as entries are removed.
            if (AllGuest.guest.numberSlots[0] == 1)
            {
                AllGuest.guest.numberSlots[0] = 0;
            }
            AllGuest.guest.numberSlots[3] = 1;
            tranMove = AllGuest.guest.slotActive[3];
            // Every listed name leads to the same reset of both drop points' checkActive; any
            // other name leaves them as they are.
            switch (AllGuest.guest.slotActive[3].name)
            {
                case "Slot1":
                case "Slot2":
                case "Slot3":
                case "Slot4":
                    pointOrder1.GetComponent<DropProduct>().checkActive = false;
                    pointOrder2.GetComponent<DropProduct>().checkActive = false;
                    break;
            }
            // Needs at least four entries in slotActive, or the index lookup throws.
            AllGuest.guest.slotActive.Remove(AllGuest.guest.slotActive[3]);         
        }
        if(TutorialCtrl._tuto.tuto > 7 && TutorialCtrl._tuto.tuto < 15 || TutorialCtrl._tuto.tuto >= 15 && TutorialCtrl._tuto.tuto < 16)
        {
             totalPay = 0;
            if (AllGuest.guest.numberSlots[0] == 1)
            {
                AllGuest.guest.numberSlots[0] = 0;
            }
            AllGuest.guest.numberSlots[2] = 1;
            tranMove = AllGuest.guest.slotActive[2];
             switch (AllGuest.guest.slotActive[2].name)
            {
                case "Slot1":
                case "Slot2":
                case "Slot3":
                case "Slot4":
                    pointOrder1.GetComponent<DropProduct>().checkActive = false;
                    pointOrder2.GetComponent<DropProduct>().checkActive = false;
                    break;
            }
            AllGuest.guest.slotActive.Remove(AllGuest.guest.slotActive[2]);         

        }
        if (TutorialCtrl._tuto.tuto >= 18 && TutorialCtrl._tuto.tuto !=  28  && TutorialCtrl._tuto.tuto !=  34  &&
         TutorialCtrl._tuto.tuto != 38 && TutorialCtrl._tuto.tuto != 48 && TutorialCtrl._tuto.tuto != 58)
        {
            totalPay = 0;
            // Random.Range(0, Count) excludes Count, so any free entry can be picked; an empty
            // list yields 0 and the lookup throws.
            int ranSlot = Random.Range(0, AllGuest.guest.slotActive.Count);
            tranMove = AllGuest.guest.slotActive[ranSlot];
             switch (AllGuest.guest.slotActive[ranSlot].name)
            {
                case "Slot1":
                case "Slot2":
                case "Slot3":
                case "Slot4":
                    pointOrder1.GetComponent<DropProduct>().checkActive = false;
                    pointOrder2.GetComponent<DropProduct>().checkActive = false;
                    break;
            }
            AllGuest.guest.slotActive.Remove(AllGuest.guest.slotActive[ranSlot]);
        }
        
    }
     /// <summary>
     /// Handles contact with slots, dragged items and exit points.
     /// </summary>
     public virtual void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            // Both colliders are turned off so the pair doesn't trigger again, and the off box is
            // what the leaving check in Moving waits for.
            case "Slot1":
                pointRemove = 3;
                boxGuest.enabled = false;
                other.gameObject.GetComponent<PointGuestSlot>().box2d.enabled = false;
                break;
            case "Slot2":
                pointRemove = 2;
                boxGuest.enabled = false;
                other.gameObject.GetComponent<PointGuestSlot>().box2d.enabled = false;
                break;
            case "Slot3":
                pointRemove = 1;
                boxGuest.enabled = false;
                other.gameObject.GetComponent<PointGuestSlot>().box2d.enabled = false;
                break;
            case "Slot4":
                pointRemove = 0;
                boxGuest.enabled = false;
                other.gameObject.GetComponent<PointGuestSlot>().box2d.enabled = false;
                break;
            case "Cup":
                // A cup counts only if a drop point holds more than one child; its tint is stored
                // for the colour match, and checkFinishBuy holds judgement until the cup leaves.
                // Both points can take the same cup's tint in one contact.
                if (pointOrder1.transform.childCount > 1)
                {
                    checkFinishBuy = true;
                    colorCupLeft.color = other.gameObject.GetComponent<DragProduct>().wavy.tint;
                    slLeft.gameObject.SetActive(true);
                }
                if (pointOrder2.transform.childCount > 1)
                {
                    checkFinishBuy = true;
                    colorCupRight.color = other.gameObject.GetComponent<DragProduct>().wavy.tint;
                    slRight.gameObject.SetActive(true);
                }
                break;
            case "Barbicue":
                // Ordered barbecue: consumed, +6 s patience and +17 gold; with none ordered the
                // dragged item gets BarbicueTrue instead.
                if (barbicue.activeSelf == true)
                {
                     other.gameObject.GetComponent<DragBarbicue>().BarbicueFalse();
                    barbicue.gameObject.SetActive(false);
                    timeCooldown.value += 6;
                    totalPay += 17;
                }
                else
                {
                    other.gameObject.GetComponent<DragBarbicue>().BarbicueTrue();
                }
                break;
            // An ordered straw adds 11 once, while the drink is still open.
            case "Straw":
                if (strawProduct.activeSelf && drinkOrder.activeSelf && !checkPayStraw)
                {
                    checkPayStraw = true;
                    totalPay += 11;
                }
                break;
        }
        // Exit point ends the visit: with nothing paid the slot goes straight back to slotActive
        // and numberSlots, while a paid slot stays reserved here. Deactivating stops this object's
        // coroutines, and OnEnable runs the next visit.
        if (other.gameObject.tag == "PointInssRight" || other.gameObject.tag == "PointInssLeft")
        {
            stopMove = false;
            if (totalPay <= 0)
            {
                AllGuest.guest.slotActive.Add(AllGuest.guest.allSlotsGuest[pointRemove]);
                AllGuest.guest.numberSlots[pointRemove] = 0;
                
            }
            boxGuest.enabled = false;
            fillColor.color = green;
            slLeft.gameObject.SetActive(false);
            slRight.gameObject.SetActive(false);
            slLeft.value = 0;
            slRight.value = 0;
            this.gameObject.SetActive(false);
        }
    }
     /// <summary>
     /// A cup leaving clears the hold set by the Cup trigger so TimerOrder can judge the order or
     /// the timeout.
     /// </summary>
     private void OnTriggerExit2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Cup":
                checkFinishBuy = false;
                break;
        }
    }
}
