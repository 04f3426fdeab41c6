/*
 * Drives one customer who walks to a random free counter slot, orders a two-layer drink plus three
 * barbecue items, and then pays or leaves. OnEnable picks the slot and starts the walk, and Update
 * moves toward tranMove; on arrival it opens the order bubbles and rolls the drink colours.
 * TimeOrder runs every frame as the patience clock: it counts the cooldown slider down, steps the
 * Spine animation from calm to agitated, and checks the served cup against the order. The triggers
 * record the slot index, the cup layers and each barbecue delivered. CurrencyPay turns totalPay
 * and the remaining patience into gold, tips and coin effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class BossControll : MonoBehaviour
{
    [SerializeField]
    public SkeletonAnimation allAnimBoss;
    [SpineAnimation]
    public string move;
    [SpineAnimation]
    public string order;
    [SpineAnimation]
    public string idle1;
    [SpineAnimation]
    public string idle2;
    [SpineAnimation]
    public string idle3;
    [SpineAnimation]
    public string idle4;
    [SpineAnimation]
    public string idle5;
    [SpineAnimation]
    public string twitch1;
    [SpineAnimation]
    public string twitch2;
    [SpineAnimation]
    public string twitch3;
    [SerializeField]
    public Color red, yellow, blue, orange, purple, green, brown;
    [SerializeField]
    public Transform tranMove;
    [SerializeField]
    public GameObject pointOrder1;
    [SerializeField]
    public bool stopMove;
    [SerializeField]
    public BoxCollider2D boxBoss;
    [SerializeField]
    public GameObject bubble1;
    [SerializeField]
    public GameObject bubble2;
    /// <summary>
    /// Slider used as the patience clock in seconds. TimeOrder lowers it by frame time and each
    /// delivered item raises it by 6; its value picks both the animation stage and the tip.
    /// </summary>
    [SerializeField]
    public Slider timeCooldown;
    [SerializeField]
    public GameObject cupLeft;
    [SerializeField]
    public Slider slDrink1, slDrink2;
    [SerializeField]
    public Image imgFill1;
    [SerializeField]
    public Image imgFill2;
    [SerializeField]
    public Image colorCupDown;
    [SerializeField]
    public Image colorCupTop;
    [SerializeField]
    public GameObject drinkOrder;
    /// <summary>
    /// Barbecue items still owed. CheckSlots resets it to 3, and each barbecue trigger lowers it by
    /// one, so the order can close once it reaches 0.
    /// </summary>
    [SerializeField]
    public int totalBarbicue;
    [SerializeField]
    public GameObject barbicue1, barbicue2, barbicue3;
    /// <summary>
    /// True while a cup is inside this customer's trigger. The payment check in TimeOrder waits
    /// until it is false, so the colours are judged only after the cup leaves.
    /// </summary>
    [SerializeField]
    public bool checkFinishBuy;
    /// <summary>
    /// Price total built up during the visit: 22 for the matched drink, and 17 for each shown
    /// barbecue and for the final close. CurrencyPay pays five times this in gold.
    /// </summary>
    [SerializeField]
    public float totalPay;

    public DropProduct dropCup;
    /// <summary>
    /// Tip coins still to spawn; CurrencyPay adds to it and each InssTip call takes one away.
    /// </summary>
    public int currentTip;

    /// <summary>
    /// Index into AllGuest.guest.allSlotsGuest and goldPay, set by the slot trigger in reverse
    /// order: Slot1 gives 3 and Slot4 gives 0.
    /// </summary>
    [SerializeField]
    public int pointRemove;

    /// <summary>
    /// Working copy of saved data, refreshed from PlayerPrefs by SaveBonus before it is written
    /// back.
    /// </summary>
    Data myData = new Data();

    public virtual void OnEnable()
    {
        // The slot, and so tranMove, is chosen here before Update reads tranMove each frame.
        CheckSlots();
        StartCoroutine(DellayAnim());
    }

    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (GameController.stateGame != GameController.StateGame.Pause)
        {
            // Moves at most 0.2 units per frame toward the slot, with z flattened to 0. A paused
            // game freezes the walk, but the checks below still run.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(tranMove.position.x, tranMove.position.y, 0f), 0.2f);
        }

        // Arrival is detected by exact equality, which MoveTowards reaches on its last step.
        // stopMove then latches so the order is rolled only once per visit.
        if (!stopMove && transform.position == tranMove.position)
        {
            stopMove = true;
            boxBoss.enabled = true;
            bubble1.SetActive(true);
            bubble2.SetActive(true);
            RanOrderProduct();
        }

        if (stopMove)
        {
            // After ordering, the collider comes back on once the customer is past x = ±11, so it
            // can touch the exit point trigger that deactivates it.
            if (transform.position.x >= 11f || transform.position.x <= -11f)
            {
                if (!boxBoss.enabled)
                {
                    boxBoss.enabled = true;
                }
            }
        }

        TimeOrder();
    }

    IEnumerator DellayAnim()
    {
        yield return new WaitForSeconds(0.2f);
        // Looping walk animation on track 0; TimeOrder swaps it for the order animation once the
        // countdown starts.
        allAnimBoss.state.SetAnimation(0, move, true);
    }

    /// <summary>
    /// Picks one of five colour pairs, the bottom layer in imgFill1 and the top layer in imgFill2,
    /// that a served cup must match exactly. Random.Range with ints excludes 5, so cases 0 to 4
    /// cover every roll; for example, a roll of 3 asks for blue under green.
    /// </summary>
    public void RanOrderProduct()
    {
        switch (Random.Range(0, 5))
        {
            case 0:
                imgFill1.color = red;
                imgFill2.color = blue;
                cupLeft.SetActive(true);
                break;
            case 1:
                imgFill1.color = yellow;
                imgFill2.color = orange;
                cupLeft.SetActive(true);
                break;
            case 2:
                imgFill1.color = orange;
                imgFill2.color = red;
                cupLeft.SetActive(true);
                break;
            case 3:
                imgFill1.color = blue;
                imgFill2.color = green;
                cupLeft.SetActive(true);
                break;
            case 4:
                imgFill1.color = green;
                imgFill2.color = yellow;
                cupLeft.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Per-frame patience and payment logic. While both bubbles show, the customer has stopped and
    /// time remains, the slider drops by frame time and the animation advances by band: twitch1 in
    /// (18, 24], twitch2 in (12, 18], twitch3 in (6, 12], and idle5 at 6 or less. With
    /// DellayAnimGuest this gives the chain order, idle1, twitch1, idle2, twitch2, idle3, twitch3,
    /// idle4, idle5.
    /// </summary>
    public void TimeOrder()
    {
        if (bubble1.activeSelf && bubble2.activeSelf && timeCooldown.value > 0 && stopMove)
        {
            timeCooldown.value -= Time.deltaTime;

            // The first countdown frame still shows the walk animation. It switches to the order
            // animation and schedules the move to idle1 after one play of it.
            if (allAnimBoss.AnimationName == move)
            {
                allAnimBoss.state.SetAnimation(0, order, true);
                float time = allAnimBoss.AnimationState.GetCurrent(0).Animation.duration;
                StartCoroutine(DellayAnimGuest(time));
            }

            if (timeCooldown.value > 18f && timeCooldown.value <= 24f)
            {
                // Later idle states match too, so a cooldown pushed back into this band by a
                // delivery plays twitch1 again.
                if (allAnimBoss.AnimationName == idle1 || allAnimBoss.AnimationName == idle3 || allAnimBoss.AnimationName == idle4 || allAnimBoss.AnimationName == idle5 || allAnimBoss.AnimationName == twitch3 || allAnimBoss.AnimationName == twitch3)
                {
                    allAnimBoss.state.SetAnimation(0, twitch1, true);
                    float time = allAnimBoss.AnimationState.GetCurrent(0).Animation.duration;
                    StartCoroutine(DellayAnimGuest(time));
                }
            }
            else if (timeCooldown.value > 12f && timeCooldown.value <= 18f)
            {
                if (allAnimBoss.AnimationName == idle2 || allAnimBoss.AnimationName == idle4 || allAnimBoss.AnimationName == idle5 || allAnimBoss.AnimationName == twitch3)
                {
                    allAnimBoss.state.SetAnimation(0, twitch2, true);
                    float time = allAnimBoss.AnimationState.GetCurrent(0).Animation.duration;
                    StartCoroutine(DellayAnimGuest(time));
                }
            }
            else if (timeCooldown.value > 6f && timeCooldown.value <= 12f)
            {
                if (allAnimBoss.AnimationName == idle3 || allAnimBoss.AnimationName == idle5)
                {
                    allAnimBoss.state.SetAnimation(0, twitch3, true);
                    float time = allAnimBoss.AnimationState.GetCurrent(0).Animation.duration;
                    StartCoroutine(DellayAnimGuest(time));
                }

                // Dropping into the last 12 seconds sets the shared checkMedal2 flag; this code
                // only ever sets it to true.
                if (!GameController.gameCtrl.checkMedal2)
                {
                    GameController.gameCtrl.checkMedal2 = true;
                }
            }
            else if (timeCooldown.value <= 6f)
            {
                if (allAnimBoss.AnimationName == idle4)
                {
                    allAnimBoss.state.SetAnimation(0, idle5, true);
                }

                if (!GameController.gameCtrl.checkMedal2)
                {
                    GameController.gameCtrl.checkMedal2 = true;
                }
            }
        }
        // Timeout: the customer hides the order, heads for the right exit point and pays. With
        // nothing served, totalPay is 0, so DellayCurrencyPay counts a miss, and a cooldown at or
        // below 0 earns no tip.
        if (timeCooldown.value <= 0f && bubble1.activeSelf && bubble2.activeSelf)
        {
            cupLeft.SetActive(false);
            bubble1.SetActive(false);
            bubble2.SetActive(false);
            tranMove = AllGuest.guest.pointInssRight;
            CurrencyPay();
        }

        // The cup colours must equal both ordered colours exactly, and checkFinishBuy must be
        // false, meaning the cup has already left the trigger.
        if (timeCooldown.value > 0 && bubble1.activeSelf && bubble2.activeSelf && colorCupDown.color == imgFill1.color && colorCupTop.color == imgFill2.color && !checkFinishBuy)
        {
            // drinkOrder is hidden after the first match, so the drink is paid only once: 22 is
            // added, 6 seconds of patience are granted, and the cupLeft children are hidden.
            if (drinkOrder.activeSelf)
            {
                totalPay += 22f;
                drinkOrder.SetActive(false);
                timeCooldown.value += 6f;

                for (int i = 0; i < cupLeft.transform.GetChildCount(); i++)
                {
                    cupLeft.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            // With all three barbecue items delivered, the order closes: 17 more, the payment, and
            // the walk to the right exit. Example: a drink at 22, the close at 17 and three shown
            // items at 17 each give 90, paid as 450 gold.
            if (totalBarbicue <= 0)
            {
                totalPay += 17f;
                CurrencyPay();
                bubble1.SetActive(false);
                bubble2.SetActive(false);
                cupLeft.SetActive(false);
                tranMove = AllGuest.guest.pointInssRight;
            }
        }

        // Once a layer is poured, its slider grows by frame time, independent of the countdown.
        if (slDrink1.gameObject.activeSelf)
        {
            slDrink1.value += Time.deltaTime;
        }
        if (slDrink2.gameObject.activeSelf)
        {
            slDrink2.value += Time.deltaTime;
        }
    }

    /// <summary>
    /// Runs after one play of the animation just set and moves it to the next idle. twitch3 moves
    /// to idle4 only if patience is at 12 or less, so a delivery that lifted the cooldown above 12
    /// leaves it on twitch3.
    /// </summary>
    IEnumerator DellayAnimGuest(float timer)
    {
        yield return new WaitForSeconds(timer);

        if (allAnimBoss.AnimationName == order)
        {
            allAnimBoss.state.SetAnimation(0, idle1, true);
        }
        else if (allAnimBoss.AnimationName == twitch1)
        {
            allAnimBoss.state.SetAnimation(0, idle2, true);
        }
        else if (allAnimBoss.AnimationName == twitch2)
        {
            allAnimBoss.state.SetAnimation(0, idle3, true);
        }
        else if (timeCooldown.value <= 12f && allAnimBoss.AnimationName == twitch3)
        {
            allAnimBoss.state.SetAnimation(0, idle4, true);
        }
    }

    /// <summary>
    /// Adds five times totalPay to earningGold, plus a tip chosen by the remaining patience: at 24
    /// or more, 6 to earningTip and 8 coins; in [18, 24), 5 and 6; in [12, 18), 3 and 5; below 12,
    /// none. Example: leaving with 20 seconds and totalPay 39 adds 195 gold, 5 tip and 6 tip coins.
    /// Tutorial step 36 advances to 37 on any payment, timeout included.
    /// </summary>
    public void CurrencyPay()
    {
        if (TutorialCtrl._tuto.tuto == 36)
        {
            TutorialCtrl._tuto.tuto = 37;
        }

        GameController.gameCtrl.earningGold += (totalPay * 5);

        if (timeCooldown.value >= 24f)
        {
            GameController.gameCtrl.earningTip += 6;
            currentTip += 8;
        }
        if (timeCooldown.value >= 18f && timeCooldown.value < 24f)
        {
            GameController.gameCtrl.earningTip += 5;
            currentTip += 6;
        }
        if (timeCooldown.value >= 12f && timeCooldown.value < 18f)
        {
            GameController.gameCtrl.earningTip += 3;
            currentTip += 5;
        }

        StartCoroutine(DellayCurrencyPay());
    }

    /// <summary>
    /// Rereads the saved JSON first, when the key exists, so the other saved fields keep their
    /// stored values. It then adds one to totalTip and writes the whole record back.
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
    /// Spawns the payment effects 0.1 s apart: five gold coins on layers 0 to 4 and, interleaved,
    /// one tip coin per unit of currentTip, up to eight. Each InssTip lowers currentTip, so the
    /// later checks stop once the tips run out; for example, 5 owed tips spawn on layers 0 to 4.
    /// SaveBonus runs once, at the second tip coin, so only when at least two tips were owed.
    /// </summary>
    IEnumerator DellayCurrencyPay()
    {
        if (totalPay > 0f)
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
                SaveBonus();
            }
            yield return new WaitForSeconds(0.1f);
            InssGold(2);
            if (currentTip > 0)
            {
                InssTip(2);
            }
            yield return new WaitForSeconds(0.1f);
            InssGold(3);
            if (currentTip > 0)
            {
                InssTip(3);
            }
            yield return new WaitForSeconds(0.1f);
            InssGold(4);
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
            if (currentTip > 0)
            {
                yield return new WaitForSeconds(0.1f);
                InssTip(6);
            }
            if (currentTip > 0)
            {
                yield return new WaitForSeconds(0.1f);
                InssTip(7);
            }

            // Hands the gold amount to the slot's PointGuestSlot and counts the customer as
            // served; zero pay is counted as missed instead.
            AllGuest.guest.goldPay[pointRemove].GetComponent<PointGuestSlot>().goldPoint = totalPay * 5;
            GameController.gameCtrl.served++;
        }
        else
        {
            GameController.gameCtrl.missed++;
        }
    }

    /// <summary>
    /// Takes a pooled CurrencyGuest object and places it 0.4 to 0.5 left of the slot and 1.5 above
    /// it. It shows the coin sprite and raises the sorting order by layer so later coins draw on
    /// top.
    /// </summary>
    public void InssGold(int layer)
    {
        GameObject coinPay = ObjectPooler.sharedInstance.GetPooledObject("CurrencyGuest", null);

        coinPay.transform.position = new Vector3(AllGuest.guest.allSlotsGuest[pointRemove].transform.position.x + Random.Range(-0.4f, -0.5f), AllGuest.guest.allSlotsGuest[pointRemove].position.y + 1.5f, 1f);
        coinPay.GetComponent<CurrencyGuest>().spriteCurrency.sprite = coinPay.GetComponent<CurrencyGuest>().coin;
        coinPay.GetComponent<CurrencyGuest>().spriteCurrency.sortingOrder += layer;
        coinPay.SetActive(true);
    }

    /// <summary>
    /// Works like InssGold but offsets to the right, shows the tip sprite, and uses up one unit of
    /// currentTip.
    /// </summary>
    public void InssTip(int layer)
    {
        GameObject coinPay = ObjectPooler.sharedInstance.GetPooledObject("CurrencyGuest", null);

        coinPay.transform.position = new Vector3(AllGuest.guest.allSlotsGuest[pointRemove].transform.position.x + Random.Range(0.4f, 0.5f), AllGuest.guest.allSlotsGuest[pointRemove].position.y + 1.5f, 1f);
        coinPay.GetComponent<CurrencyGuest>().spriteCurrency.sprite = coinPay.GetComponent<CurrencyGuest>().tip;
        coinPay.GetComponent<CurrencyGuest>().spriteCurrency.sortingOrder += layer;
        coinPay.SetActive(true);
        currentTip--;
    }

    /// <summary>
    /// Resets the barbecue count to 3 and picks a random entry of AllGuest.guest.slotActive as the
    /// walk target. The list needs at least one entry, because Random.Range(0, 0) returns 0, which
    /// is out of range for an empty list. For slots named Slot1 to Slot4, pointOrder1's drop point
    /// is set inactive.
    /// </summary>
    public void CheckSlots()
    {
        totalBarbicue = 3;

        int ranSlot = Random.Range(0, AllGuest.guest.slotActive.Count);

        tranMove = AllGuest.guest.slotActive[ranSlot];

        switch (AllGuest.guest.slotActive[ranSlot].name)
        {
            case "Slot1":
            case "Slot2":
            case "Slot3":
            case "Slot4":
                pointOrder1.GetComponent<DropProduct>().checkActive = false;
                break;
        }
    }

    /// <summary>
    /// Slot tags record pointRemove and disable the collider while the customer stands; an exit
    /// point tag ends the visit by deactivating the customer. A Cup fills the bottom layer first
    /// and the top layer on a second visit, copying the cup's tint; later cups change neither
    /// colour.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Slot1":
                pointRemove = 3;
                boxBoss.enabled = false;
                break;
            case "Slot2":
                pointRemove = 2;
                boxBoss.enabled = false;
                break;
            case "Slot3":
                pointRemove = 1;
                boxBoss.enabled = false;
                break;
            case "Slot4":
                pointRemove = 0;
                boxBoss.enabled = false;
                break;
        }

        if (other.gameObject.tag == "PointInssRight" || other.gameObject.tag == "PointInssLeft")
        {
            stopMove = false;
            boxBoss.enabled = false;
            gameObject.SetActive(false);
        }

        if (other.gameObject.tag == "Cup")
        {
            checkFinishBuy = true;

            if (!slDrink1.gameObject.activeSelf)
            {
                slDrink1.gameObject.SetActive(true);
                colorCupDown.color = other.gameObject.GetComponent<DragProduct>().wavy.tint;
            }
            else if (slDrink1.gameObject.activeSelf && !slDrink2.gameObject.activeSelf)
            {
                slDrink2.gameObject.SetActive(true);
                colorCupTop.color = other.gameObject.GetComponent<DragProduct>().wavy.tint;
            }
        }

        // Each barbecue lowers totalBarbicue, and the new count picks the item: 2 is barbicue1, 1
        // is barbicue2, 0 is barbicue3. If that item is still shown, it is paid at 17 and the
        // cooldown rises by 6 inside the branch and 6 after it, 12 in all. If it is already
        // hidden, only the later 6 applies and the dragged item gets BarbicueTrue.
        if (other.gameObject.tag.Equals("Barbicue"))
        {
            totalBarbicue--;

            if (totalBarbicue == 2)
            {
                if (barbicue1.activeSelf)
                {
                    other.gameObject.GetComponent<DragBarbicue>().BarbicueFalse();
                    barbicue1.SetActive(false);
                    timeCooldown.value += 6f;
                    totalPay += 17f;
                }
                else
                {
                    other.gameObject.GetComponent<DragBarbicue>().BarbicueTrue();
                }

                barbicue1.SetActive(false);
                timeCooldown.value += 6f;
            }
            if (totalBarbicue == 1)
            {
                if (barbicue2.activeSelf)
                {
                    other.gameObject.GetComponent<DragBarbicue>().BarbicueFalse();
                    barbicue2.SetActive(false);
                    timeCooldown.value += 6f;
                    totalPay += 17f;
                }
                else
                {
                    other.gameObject.GetComponent<DragBarbicue>().BarbicueTrue();
                }
                barbicue2.SetActive(false);
                timeCooldown.value += 6f;
            }
            if (totalBarbicue == 0)
            {
                if (barbicue3.activeSelf)
                {
                    other.gameObject.GetComponent<DragBarbicue>().BarbicueFalse();
                    barbicue3.SetActive(false);
                    timeCooldown.value += 6f;
                    totalPay += 17f;
                }
                else
                {
                    other.gameObject.GetComponent<DragBarbicue>().BarbicueTrue();
                }
                barbicue3.SetActive(false);
                timeCooldown.value += 6f;
            }
        }
    }

    /// <summary>
    /// When a cup leaves, dropCup is set inactive unless both layers are poured, and checkFinishBuy
    /// clears so TimeOrder can compare the colours.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Cup")
        {
            if (!slDrink2.gameObject.activeSelf)
            {
                dropCup.checkActive = false;
            }
            checkFinishBuy = false;
        }
    }
}
