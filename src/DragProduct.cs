/*
 * Lets the player drag a cup UI element around the screen, fill it by touching coloured bottle
 * triggers, and empty it by dropping it on a trash can or an order slot. The drag callbacks lift
 * the cup above its resting draw order and move it with the mouse. Update blends the liquid tint
 * each frame and casts a short ray that plays a highlight animation on any target that would
 * accept the cup. Entering a PointDrink trigger runs MixingColor, which moves typeDrink through a
 * colour-mixing table and starts a timed fill coroutine. The coroutines put the cup back under
 * currentParent and clear the shared flags checkRaycast, checkConvert and checkTypeDrink, while
 * the drag and trigger-exit handlers step the shared TutorialCtrl._tuto.tuto counter forward and
 * back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The handlers call GetComponent for Canvas, CanvasGroup, Image and CircleCollider2D on this
/// object and use the cup, cupTop, wavy, animtor, waterTap and iconColor references directly, so
/// all of them must be present.
/// </summary>
public class DragProduct : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set in OnBeginDrag to the parent the cup was dragged from and restored in OnEndDrag. It is
    /// separate from currentParent, which the coroutines use as the cup's home after a fill, a
    /// serve or a trash.
    /// </summary>
    [HideInInspector] public Transform parentToReturnTo = null;
    public Transform currentParent;

    public GameObject cup = null;
    /// <summary>
    /// Style1 is the resting sprite and style2 is swapped in at drag start. Style1 comes back on a
    /// drop with no registered target only while typeDrink is still 0, and also when the cup is
    /// served or trashed.
    /// </summary>
    public Sprite imgCupStyle1 = null, imgCupStyle2 = null;

    /// <summary>
    /// When this is true at drag end, the cup keeps raycasts off and its collider is switched on so
    /// a trigger can fire. The coroutines reset it to false, and no code in this class sets it to
    /// true.
    /// </summary>
    public bool checkRaycast = false;
    /// <summary>
    /// Cached in Start. It is switched off on every trigger exit and back on in OnEndDrag when
    /// checkRaycast is set, so leaving a target stops further trigger events until the next
    /// registered drop.
    /// </summary>
    public CircleCollider2D cirBoxCup;

    public Animator animtor;
    /// <summary>
    /// Liquid overlay and lid, shown by the fill coroutine and hidden again when the cup is served
    /// or trashed.
    /// </summary>
    public GameObject imgWaterSeasen,cupTop;



    /// <summary>
    /// Red, yellow and blue are applied directly on the first pour into an empty cup and also tint
    /// iconColor. Orange, purple, green and brown are the targets ConvertColor blends toward for
    /// typeDrink 4 to 7.
    /// </summary>
    public Color red;
    public Color yellow;
    public Color blue;
    public Color orange;
    public Color purple;
    public Color green;
    public Color brown;



    /// <summary>
    /// Set by MixingColor only when a pour produces a new mixed type (4 to 7), which lets
    /// ConvertColor blend. It is cleared when the fill or reset coroutines finish.
    /// </summary>
    [HideInInspector] public bool checkConvert = false;
    /// <summary>
    /// Latch for RayCastHit, so each highlight animation starts only once. It is cleared when a
    /// frame's ray hits nothing, on a drop with no registered target, and by the coroutines.
    /// </summary>
    public bool checkTypeDrink = false;

    /// <summary>
    /// Liquid sprite. Its tint carries the drink colour (white when empty), and its orderInLayer is
    /// raised together with the canvases while dragging.
    /// </summary>
    public WavySprite wavy;


    /// <summary>
    /// Pour stream image. OnWaterTap tints it with the current liquid colour, and the trash path
    /// hides its Image until TrashCanProduct shows it again.
    /// </summary>
    public GameObject waterTap;
    /// <summary>
    /// Set when a fill starts and cleared when the cup leaves a bottle trigger. ConvertColor only
    /// blends while it is true.
    /// </summary>
    [SerializeField] public bool checkMixing;

    //icon ร—เช็คสี
    [SerializeField] public Image iconColor;

    /// <summary>
    /// Drink code as assigned by MixingColor: 0 empty, 1 red, 2 yellow, 3 blue, 4 orange (1 with
    /// 2), 5 purple (1 with 3), 6 green (2 with 3), and 7 brown (a secondary plus its missing
    /// primary).
    /// </summary>
    public int typeDrink;

    /// <summary>
    /// Result of the latest upward ray; it is written and read only inside RayCastHit.
    /// </summary>
    RaycastHit2D hit;
    /// <summary>
    /// Reciprocal of the last fill time, added to 0.5 to give the PingPong length used in
    /// ConvertColor.
    /// </summary>
    float timeMixing;


    public void Start()
    {
        // Replaces any inspector-assigned value with the collider found on this object.
        cirBoxCup = GetComponent<CircleCollider2D>();
    }



    /// <summary>
    /// Blending runs before the raycast, and both run every frame whether or not the cup is being
    /// dragged.
    /// </summary>
    void Update()
    {
        ConvertColor();
        RayCastHit();
    }

    /// <summary>
    /// The tutorial checks run in ascending order, and each moves step n to n+1, a value no later
    /// check tests, so at most one fires per drag start. OnEndDrag undoes the same pairs.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (TutorialCtrl._tuto.tuto == 1)
        {
            TutorialCtrl._tuto.tuto = 2;
        }
        if (TutorialCtrl._tuto.tuto == 4)
        {
            TutorialCtrl._tuto.tuto = 5;
        }
        if (TutorialCtrl._tuto.tuto == 9)
        {
            TutorialCtrl._tuto.tuto = 10;
        }
        if (TutorialCtrl._tuto.tuto == 12)
        {
            // At step 12 the second bottle slot is also deactivated before the step advances.
            GameController.gameCtrl.slotsBottle[1].SetActive(false);
            TutorialCtrl._tuto.tuto = 13;
        }
        if (TutorialCtrl._tuto.tuto == 16)
        {
            TutorialCtrl._tuto.tuto = 17;
        }
        if (TutorialCtrl._tuto.tuto == 19)
        {
            TutorialCtrl._tuto.tuto = 20;
        }
        if (TutorialCtrl._tuto.tuto == 22)
        {

            TutorialCtrl._tuto.tuto = 23;
        }

        // From step 39 on, advancing also swaps the pointer arrows: arrow 1 is hidden and the
        // arrow for the next target is shown. OnEndDrag reverses the swap.
        if (TutorialCtrl._tuto.tuto == 39)
        {
            TutorialCtrl._tuto.tuto = 40;
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);
            TutorialCtrl._tuto.tutoArrow5.SetActive(true);


        }
        if (TutorialCtrl._tuto.tuto == 42)
        {
            TutorialCtrl._tuto.tuto = 43;
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);
            TutorialCtrl._tuto.tutoArrow10.SetActive(true);


        }
        if (TutorialCtrl._tuto.tuto == 45)
        {
            TutorialCtrl._tuto.tuto = 46;
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);
            TutorialCtrl._tuto.tutoArrow3.SetActive(true);

        }
        if (TutorialCtrl._tuto.tuto == 49)
        {
            TutorialCtrl._tuto.tuto = 50;
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);
            TutorialCtrl._tuto.tutoArrow2.SetActive(true);

        }
        if (TutorialCtrl._tuto.tuto == 52)
        {
            TutorialCtrl._tuto.tuto = 53;
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);
            TutorialCtrl._tuto.tutoArrow10.SetActive(true);

        }
        if (TutorialCtrl._tuto.tuto == 55)
        {
            TutorialCtrl._tuto.tuto = 56;
            TutorialCtrl._tuto.tutoArrow3.SetActive(true);
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);
        }
        if (TutorialCtrl._tuto.tuto == 59)
        {
            TutorialCtrl._tuto.tuto = 60;
            TutorialCtrl._tuto.tutoArrow2.SetActive(true);
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);

        }
        if (TutorialCtrl._tuto.tuto == 62)
        {
            TutorialCtrl._tuto.tuto = 63;
            TutorialCtrl._tuto.tutoArrow5.SetActive(true);
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);
        }
        if (TutorialCtrl._tuto.tuto == 65)
        {
            TutorialCtrl._tuto.tuto = 66;
            TutorialCtrl._tuto.tutoArrow10.SetActive(true);
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);
        }
        if (TutorialCtrl._tuto.tuto == 68)
        {
            TutorialCtrl._tuto.tuto = 69;
            TutorialCtrl._tuto.tutoArrow3.SetActive(true);
            TutorialCtrl._tuto.tutoArrow1.SetActive(false);
        }




        // Cup body, liquid and lid go to 20, 21 and 22, keeping the lid over the liquid over the
        // cup. OnEndDrag lowers them back to 16, 17 and 18.
        GetComponent<Canvas>().sortingOrder = 20;
        cupTop.GetComponent<Canvas>().sortingOrder = 22;
        wavy.orderInLayer = 21;
        cup.GetComponent<Image>().sprite = imgCupStyle2;
        // Remember the slot, then move the cup up to its grandparent, so it is no longer a child
        // of the slot while it follows the pointer.
        parentToReturnTo = this.transform.parent;
        this.transform.SetParent(this.transform.parent.parent);
        // With raycasts off, UI pointer events pass through the cup to whatever lies beneath it
        // during the drag.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {

        // Uses the mouse position rather than eventData.position. The screen point is converted to
        // world space and z is forced to 0, keeping the cup on the 2D plane under the cursor.
        this.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
    }

    public void OnEndDrag(PointerEventData eventData)
    {



        // Steps back the tutorial step advanced in OnBeginDrag. These checks also run in ascending
        // order and each lands on a lower value, so at most one fires. If the step moved past n+1
        // during the drag, nothing is undone.
        if (TutorialCtrl._tuto.tuto == 2)
        {
            TutorialCtrl._tuto.tuto = 1;
        }
        if (TutorialCtrl._tuto.tuto == 5)
        {
            TutorialCtrl._tuto.tuto = 4;
        }
        if (TutorialCtrl._tuto.tuto == 10)
        {
            TutorialCtrl._tuto.tuto = 9;
        }
        if (TutorialCtrl._tuto.tuto == 13)
        {
            TutorialCtrl._tuto.tuto = 12;
        }
        if (TutorialCtrl._tuto.tuto == 17)
        {
            TutorialCtrl._tuto.tuto = 16;
        }
        if (TutorialCtrl._tuto.tuto == 20)
        {
            TutorialCtrl._tuto.tuto = 19;
        }
        if (TutorialCtrl._tuto.tuto == 23)
        {
            TutorialCtrl._tuto.tuto = 22;
        }

        if (TutorialCtrl._tuto.tuto == 40)
        {
            TutorialCtrl._tuto.tuto = 39;
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);
            TutorialCtrl._tuto.tutoArrow5.SetActive(false);


        }
        if (TutorialCtrl._tuto.tuto == 43)
        {
            TutorialCtrl._tuto.tuto = 42;
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);
            TutorialCtrl._tuto.tutoArrow10.SetActive(false);


        }
        if (TutorialCtrl._tuto.tuto == 46)
        {
            TutorialCtrl._tuto.tuto = 45;
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);
            TutorialCtrl._tuto.tutoArrow3.SetActive(false);

        }
        if (TutorialCtrl._tuto.tuto == 50)
        {
            TutorialCtrl._tuto.tuto = 49;
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);
            TutorialCtrl._tuto.tutoArrow2.SetActive(false);

        }
        if (TutorialCtrl._tuto.tuto == 53)
        {
            TutorialCtrl._tuto.tuto = 52;
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);
            TutorialCtrl._tuto.tutoArrow10.SetActive(false);

        }
        if (TutorialCtrl._tuto.tuto == 56)
        {
            TutorialCtrl._tuto.tuto = 55;
            TutorialCtrl._tuto.tutoArrow3.SetActive(false);
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);
        }
        if (TutorialCtrl._tuto.tuto == 60)
        {
            TutorialCtrl._tuto.tuto = 59;
            TutorialCtrl._tuto.tutoArrow2.SetActive(false);
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);

        }
        if (TutorialCtrl._tuto.tuto == 63)
        {
            TutorialCtrl._tuto.tuto = 62;
            TutorialCtrl._tuto.tutoArrow5.SetActive(false);
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);
        }
        if (TutorialCtrl._tuto.tuto == 66)
        {
            TutorialCtrl._tuto.tuto = 65;
            TutorialCtrl._tuto.tutoArrow10.SetActive(false);
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);
        }
        if (TutorialCtrl._tuto.tuto == 69)
        {
            TutorialCtrl._tuto.tuto = 68;
            TutorialCtrl._tuto.tutoArrow3.SetActive(false);
            TutorialCtrl._tuto.tutoArrow1.SetActive(true);
        }


        // Restore the resting draw order and return to the parent saved at drag start.
        cupTop.GetComponent<Canvas>().sortingOrder = 18;
        wavy.orderInLayer = 17;
        GetComponent<Canvas>().sortingOrder = 16;
        this.transform.SetParent(parentToReturnTo);


        // No registered drop: make the cup receive pointer events again and clear the highlight
        // latch. An empty cup also gets its resting sprite back.
        if (!checkRaycast)
        {

            GetComponent<CanvasGroup>().blocksRaycasts = true;
            checkTypeDrink = false;



            if (typeDrink == 0)
            {

                cup.GetComponent<Image>().sprite = imgCupStyle1;
            }


        }

        else
        {
            // A drop was registered: raycasts stay off until a coroutine restores them, and the
            // collider is switched on so the trigger handlers can fire.
            cirBoxCup.enabled = true;
        }

    }

    /// <summary>
    /// Casts 1 world unit straight up from the cup, and the switch on typeDrink picks which tags
    /// count. Bottles are highlighted only when pouring them would change the drink under
    /// MixingColor's table: a red cup (1) highlights PointDrink2 and PointDrink3 but not
    /// PointDrink1, and a brown cup (7) highlights no bottle. Order slots are highlighted for any
    /// filled cup, while the trash can only sets the latch.
    /// </summary>
    public void RayCastHit()
    {
        hit = Physics2D.Raycast(transform.position, Vector2.up, 1.0f);

        switch (typeDrink)
        {
            case 0:
                if (hit.collider)
                {
                    if (hit.collider.gameObject.tag == "PointDrink1" || hit.collider.gameObject.tag == "PointDrink2" || hit.collider.gameObject.tag == "PointDrink3")
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;
                            // Only the first hit after the latch clears plays the animation; the
                            // hit object must carry a BottleController.
                            hit.collider.gameObject.GetComponent<BottleController>().allAnim.Play("RaycastStart");


                        }

                    }

                    if (hit.collider.gameObject.tag == "TrashCan" && typeDrink != 0)
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;


                        }


                    }
                }
                break;
            case 1:

                if (hit.collider)
                {
                    if (hit.collider.gameObject.tag == "PointDrink2" || hit.collider.gameObject.tag == "PointDrink3")
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;
                            hit.collider.gameObject.GetComponent<BottleController>().allAnim.Play("RaycastStart");


                        }

                    }
                    if (hit.collider.gameObject.tag == "GridDrinkOrder")
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;
                            // Order slots need a DragCupGuest component for their highlight.
                            hit.collider.gameObject.GetComponent<DragCupGuest>().allAnim.Play("RaycastStart");
                        }

                    }
                    else if (hit.collider.gameObject.tag == "TrashCan" && typeDrink != 0)
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;


                        }


                    }
                }


                break;
            case 2:

                if (hit.collider)
                {
                    if (hit.collider.gameObject.tag == "PointDrink1" || hit.collider.gameObject.tag == "PointDrink3")
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;
                            hit.collider.gameObject.GetComponent<BottleController>().allAnim.Play("RaycastStart");


                        }

                    }
                    if (hit.collider.gameObject.tag == "GridDrinkOrder")
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;
                            hit.collider.gameObject.GetComponent<DragCupGuest>().allAnim.Play("RaycastStart");
                        }

                    }
                    else if (hit.collider.gameObject.tag == "TrashCan" && typeDrink != 0)
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;


                        }


                    }
                }


                break;
            case 3:

                if (hit.collider)
                {
                    if (hit.collider.gameObject.tag == "PointDrink1" || hit.collider.gameObject.tag == "PointDrink2")
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;
                            hit.collider.gameObject.GetComponent<BottleController>().allAnim.Play("RaycastStart");


                        }

                    }
                    if (hit.collider.gameObject.tag == "GridDrinkOrder" && !checkTypeDrink)
                    {

                        checkTypeDrink = true;
                        hit.collider.gameObject.GetComponent<DragCupGuest>().allAnim.Play("RaycastStart");

                    }
                    else if (hit.collider.gameObject.tag == "TrashCan" && typeDrink != 0)
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;


                        }


                    }

                }
                if (!hit.collider)
                {
                    if (checkTypeDrink)
                    {
                        checkTypeDrink = false;
                    }

                }
                break;
            case 4:

                if (hit.collider)
                {
                    if (hit.collider.gameObject.tag == "PointDrink3")
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;
                            hit.collider.gameObject.GetComponent<BottleController>().allAnim.Play("RaycastStart");

                        }

                    }


                    if (hit.collider.gameObject.tag == "GridDrinkOrder" && !checkTypeDrink)
                    {
                        checkTypeDrink = true;
                        hit.collider.gameObject.GetComponent<DragCupGuest>().allAnim.Play("RaycastStart");

                    }
                    else if (hit.collider.gameObject.tag == "TrashCan" && typeDrink != 0)
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;


                        }


                    }
                }

                break;
            case 5:
                if (hit.collider)
                {
                    if (hit.collider.gameObject.tag == "PointDrink2")
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;
                            hit.collider.gameObject.GetComponent<BottleController>().allAnim.Play("RaycastStart");

                        }

                    }


                    if (hit.collider.gameObject.tag == "GridDrinkOrder" && !checkTypeDrink)
                    {
                        checkTypeDrink = true;
                        hit.collider.gameObject.GetComponent<DragCupGuest>().allAnim.Play("RaycastStart");

                    }
                    else if (hit.collider.gameObject.tag == "TrashCan" && typeDrink != 0)
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;


                        }


                    }
                }

                break;
            case 6:


                if (hit.collider)
                {
                    if (hit.collider.gameObject.tag == "PointDrink1")
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;
                            hit.collider.gameObject.GetComponent<BottleController>().allAnim.Play("RaycastStart");

                        }

                    }

                    if (hit.collider.gameObject.tag == "GridDrinkOrder" && !checkTypeDrink)
                    {


                        checkTypeDrink = true;

                        hit.collider.gameObject.GetComponent<DragCupGuest>().allAnim.Play("RaycastStart");


                    }
                    else if (hit.collider.gameObject.tag == "TrashCan" && typeDrink != 0)
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;


                        }


                    }
                }
                break;
            case 7:


                if (hit.collider)
                {

                    if (hit.collider.gameObject.tag == "GridDrinkOrder" && typeDrink != 0 && !checkTypeDrink)
                    {

                        checkTypeDrink = true;

                        hit.collider.gameObject.GetComponent<DragCupGuest>().allAnim.Play("RaycastStart");

                    }
                    else if (hit.collider.gameObject.tag == "TrashCan" && typeDrink != 0)
                    {
                        if (!checkTypeDrink)
                        {
                            checkTypeDrink = true;


                        }


                    }
                }
                break;



        }

        // Any frame with no hit releases the latch. Moving straight from one target to another
        // without a gap therefore does not replay the highlight.
        if (!hit.collider)
        {
            if (checkTypeDrink)
            {
                checkTypeDrink = false;
            }

        }


    }

    /// <summary>
    /// Runs one fill lasting time seconds. Animator speed 1/time stretches WaterCupAnim so that a
    /// clip one second long at normal speed lasts time seconds; for example, timeFill 2 gives speed
    /// 0.5. Because time is a float, a time of 0 yields an infinite speed rather than an exception.
    /// </summary>
    IEnumerator DellayTime(float time)
    {
        timeMixing = 1 / time;
        animtor.speed = 1 / time;
        // Turns on ConvertColor's blending, which lasts until the cup leaves the bottle trigger;
        // this coroutine never clears it.
        checkMixing = true;
        animtor.Play("WaterCupAnim");
        cupTop.SetActive(true);
        imgWaterSeasen.SetActive(true);
        yield return new WaitForSeconds(time);
        // After the wait, the cup returns to its home parent and becomes draggable again, while
        // typeDrink and the tint are kept.
        transform.SetParent(currentParent);
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        checkRaycast = false;
        checkConvert = false;
        checkTypeDrink = false;
    }

    /// <summary>
    /// Empties the cup after it touches an order slot. It waits one second for the served
    /// animation, sets the tint and icon to white, then after another 0.1 s does the rest of the
    /// reset.
    /// </summary>
    IEnumerator DellayCupBack()
    {


        yield return new WaitForSeconds(1f);
        wavy.tint = Color.white;
        iconColor.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        // Clearing typeDrink here puts the cup back into MixingColor's empty case for the next
        // pour.
        typeDrink = 0;
        imgWaterSeasen.SetActive(false);
        cupTop.SetActive(false);
        transform.SetParent(currentParent);
        cup.GetComponent<Image>().sprite = imgCupStyle1;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        checkRaycast = false;
        checkConvert = false;
        checkTypeDrink = false;
    }

    /// <summary>
    /// While a mix is pending, this pulls the tint toward the target colour each frame.
    /// PingPong(Time.time, 0.5 + timeMixing) runs from 0 up to the length and back, and Lerp clamps
    /// the weight to 0..1. With timeFill 2, timeMixing is 0.5 and the length 1.0, so the weight
    /// sweeps from 0 to 1 and back every 2 s. Each step starts from the current tint, so the colour
    /// keeps closing in whenever the weight is above 0.
    /// </summary>
    public void ConvertColor()
    {
        if (checkMixing)
        {
            //4
            if (checkConvert && (typeDrink == 4))
            {

                wavy.tint = Color.Lerp(wavy.tint, orange, Mathf.PingPong(Time.time, 0.5f + timeMixing));

            }
            //5
            else if (checkConvert && (typeDrink == 5))
            {

                wavy.tint = Color.Lerp(wavy.tint, purple, Mathf.PingPong(Time.time, 0.5f + timeMixing));

            }

            else if (checkConvert && (typeDrink == 6))
            {

                wavy.tint = Color.Lerp(wavy.tint, green, Mathf.PingPong(Time.time, 0.5f + timeMixing));

            }


            else if (checkConvert && (typeDrink == 7))
            {
                wavy.tint = Color.Lerp(wavy.tint, brown, Mathf.PingPong(Time.time, 0.5f + timeMixing));

            }



        }
    }

    /// <summary>
    /// Applies the mixing table for the bottle tag just entered. An empty cup plus bottle 1, 2 or 3
    /// becomes red, yellow or blue, with the tint set at once. Two different primaries give 4, 5 or
    /// 6, a secondary plus its missing primary gives 7, and any other pour keeps the current type.
    /// New types 4 to 7 set checkConvert so ConvertColor blends the tint; for example, a yellow cup
    /// (2) entering PointDrink3 becomes 6 and blends to green.
    /// </summary>
    public void MixingColor(Collider2D other)
    {

        switch (typeDrink)
        {
            case 0:
                if (other.gameObject.tag == "PointDrink1")
                {

                    typeDrink = 1;
                    wavy.tint = red;
                }
                else if (other.gameObject.tag == "PointDrink2")
                {
                    typeDrink = 2;
                    wavy.tint = yellow;
                }
                else if (other.gameObject.tag == "PointDrink3")
                {
                    typeDrink = 3;
                    wavy.tint = blue;
                }


                // Every case starts a fill with the bottle's timeFill, even when the type does not
                // change. A tag matching none of the branches, such as PointDrink4, keeps the type
                // but still starts the fill.
                StartCoroutine(DellayTime(other.gameObject.GetComponent<BottleController>().timeFill));

                break;

            case 1:
                if (other.gameObject.tag == "PointDrink1")
                {
                    typeDrink = 1;
                }
                else if (other.gameObject.tag == "PointDrink2")
                {
                    typeDrink = 4;
                    checkConvert = true;
                }
                else if (other.gameObject.tag == "PointDrink3")
                {
                    typeDrink = 5;
                    checkConvert = true;
                }
                StartCoroutine(DellayTime(other.gameObject.GetComponent<BottleController>().timeFill));
                break;
            case 2:

                if (other.gameObject.tag == "PointDrink1")
                {
                    typeDrink = 4;
                    checkConvert = true;
                }
                else if (other.gameObject.tag == "PointDrink2")
                {
                    typeDrink = 2;
                }
                else if (other.gameObject.tag == "PointDrink3")
                {
                    typeDrink = 6;
                    checkConvert = true;
                }

                StartCoroutine(DellayTime(other.gameObject.GetComponent<BottleController>().timeFill));
                break;

            case 3:

                if (other.gameObject.tag == "PointDrink1")
                {
                    typeDrink = 5;
                    checkConvert = true;
                }
                else if (other.gameObject.tag == "PointDrink2")
                {
                    typeDrink = 6;
                    checkConvert = true;
                }
                else if (other.gameObject.tag == "PointDrink3")
                {
                    typeDrink = 3;
                }

                StartCoroutine(DellayTime(other.gameObject.GetComponent<BottleController>().timeFill));

                break;
            case 4:
                if (other.gameObject.tag == "PointDrink1")
                {
                    typeDrink = 4;
                }
                else if (other.gameObject.tag == "PointDrink2")
                {
                    typeDrink = 4;
                }
                else if (other.gameObject.tag == "PointDrink3")
                {
                    typeDrink = 7;
                    checkConvert = true;
                }

                StartCoroutine(DellayTime(other.gameObject.GetComponent<BottleController>().timeFill));


                break;

            case 5:
                if (other.gameObject.tag == "PointDrink1")
                {
                    typeDrink = 5;
                }
                else if (other.gameObject.tag == "PointDrink2")
                {
                    typeDrink = 7;
                    checkConvert = true;
                }
                else if (other.gameObject.tag == "PointDrink3")
                {
                    typeDrink = 5;
                }
                StartCoroutine(DellayTime(other.gameObject.GetComponent<BottleController>().timeFill));
                break;

            case 6:
                if (other.gameObject.tag == "PointDrink1")
                {
                    typeDrink = 7;
                    checkConvert = true;
                }
                else if (other.gameObject.tag == "PointDrink2")
                {
                    typeDrink = 6;
                }
                else if (other.gameObject.tag == "PointDrink3")
                {
                    typeDrink = 6;
                }
                StartCoroutine(DellayTime(other.gameObject.GetComponent<BottleController>().timeFill));
                break;
            case 7:

                if (other.gameObject.tag == "PointDrink1")
                {
                    typeDrink = 7;
                }
                else if (other.gameObject.tag == "PointDrink2")
                {
                    typeDrink = 7;
                }
                else if (other.gameObject.tag == "PointDrink3")
                {
                    typeDrink = 7;
                }
                StartCoroutine(DellayTime(other.gameObject.GetComponent<BottleController>().timeFill));
                break;


        }

    }

    /// <summary>
    /// Resets at once to the home parent, with a white tint and hidden liquid and lid. After one
    /// second it shows the cup Image that OnTriggerEnter2D hid, empties typeDrink, and re-enables
    /// dragging and the pour image.
    /// </summary>
    IEnumerator TrashCanProduct()
    {
        transform.SetParent(currentParent);

        wavy.tint = Color.white;
        iconColor.color = Color.white;
        imgWaterSeasen.SetActive(false);
        cupTop.SetActive(false);
        yield return new WaitForSeconds(1f);
        gameObject.GetComponent<Image>().enabled = true;
        typeDrink = 0;
        cup.GetComponent<Image>().sprite = imgCupStyle1;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        checkRaycast = false;
        checkConvert = false;
        checkTypeDrink = false;
        waterTap.GetComponent<Image>().enabled = true;
    }

    /// <summary>
    /// Colours the pour stream with the current liquid tint before showing it, so it matches the
    /// cup at that moment.
    /// </summary>
    public void OnWaterTap()
    {

        waterTap.GetComponent<Image>().color = wavy.tint;
        waterTap.SetActive(true);
    }

    public void OffWaterTap()
    {

        waterTap.SetActive(false);

    }


    /// <summary>
    /// Tags are distinct, so at most one of the three branches runs for a given collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {


        // Empty cups are ignored here. A filled cup plays cupAnim, hides itself and the pour
        // image, counts one wasted drink on GameController and flags the trash particle before
        // TrashCanProduct resets it.
        if (other.gameObject.tag == "TrashCan" && typeDrink != 0)
        {
            animtor.Play("cupAnim");
            waterTap.GetComponent<Image>().enabled = false;

            gameObject.GetComponent<Image>().enabled = false;

            GameController.gameCtrl.wasted += 1;
            GameController.gameCtrl.checkParticleTrashCan = true;
            StartCoroutine(TrashCanProduct());
        }
        if (other.gameObject.tag == "GridDrinkOrder")
        {
            // There is no typeDrink check, so an empty cup also runs the served animation and
            // reset. A speed of about 0.22 slows cupAnim before DellayCupBack starts its waits.
            animtor.speed = (0.22222222f);
            animtor.Play("cupAnim");
            StartCoroutine(DellayCupBack());
        }

        if (other.gameObject.tag == "PointDrink1" || other.gameObject.tag == "PointDrink2" || other.gameObject.tag == "PointDrink3" || other.gameObject.tag == "PointDrink4")
        {
            // iconColor takes the bottle's primary colour, not the mixed result; PointDrink4 still
            // mixes but leaves the icon unchanged.
            MixingColor(other);

            if (other.gameObject.tag == "PointDrink1")
            {
                iconColor.color = red;
            }
            if (other.gameObject.tag == "PointDrink2")
            {
                iconColor.color = yellow;
            }
            if (other.gameObject.tag == "PointDrink3")
            {
                iconColor.color = blue;
            }





        }

    }

    /// <summary>
    /// Leaving any target switches off the cup's collider. Leaving a bottle also stops blending and
    /// clears checkActive on the matching slotsBottle entry (index 0, 1, 2 for PointDrink1, 2, 3).
    /// The tutorial step advances for the listed steps, and arrow 1 is shown again on the later
    /// ones.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "PointDrink1":
                checkMixing = false;
                if (TutorialCtrl._tuto.tuto == 3)
                {
                    TutorialCtrl._tuto.tuto = 4;
                }
                if (TutorialCtrl._tuto.tuto == 18)
                {
                    TutorialCtrl._tuto.tuto = 19;

                }
                if (TutorialCtrl._tuto.tuto == 51)
                {
                    TutorialCtrl._tuto.tuto = 52;
                    TutorialCtrl._tuto.tutoArrow1.SetActive(true);
                }
                if (TutorialCtrl._tuto.tuto == 61)
                {
                    TutorialCtrl._tuto.tuto = 62;
                    TutorialCtrl._tuto.tutoArrow1.SetActive(true);

                }

                cirBoxCup.enabled = false;
                GameController.gameCtrl.slotsBottle[0].GetComponent<DropProduct>().checkActive = false;

                break;
            case "PointDrink2":
                checkMixing = false;
                if (TutorialCtrl._tuto.tuto == 11)
                {
                    TutorialCtrl._tuto.tuto = 12;
                }
                if (TutorialCtrl._tuto.tuto == 21)
                {

                    TutorialCtrl._tuto.tuto = 22;
                }
                if (TutorialCtrl._tuto.tuto == 41)
                {
                    TutorialCtrl._tuto.tuto = 42;
                    TutorialCtrl._tuto.tutoArrow1.SetActive(true);
                }
                if (TutorialCtrl._tuto.tuto == 64)
                {
                    TutorialCtrl._tuto.tuto = 65;
                    TutorialCtrl._tuto.tutoArrow1.SetActive(true);

                }

                cirBoxCup.enabled = false;
                GameController.gameCtrl.slotsBottle[1].GetComponent<DropProduct>().checkActive = false;
                break;
            case "PointDrink3":
                checkMixing = false;
                if (TutorialCtrl._tuto.tuto == 44)
                {
                    TutorialCtrl._tuto.tuto = 45;
                    TutorialCtrl._tuto.tutoArrow1.SetActive(true);
                }
                if (TutorialCtrl._tuto.tuto == 54)
                {
                    TutorialCtrl._tuto.tuto = 55;
                    TutorialCtrl._tuto.tutoArrow1.SetActive(true);
                }
                if (TutorialCtrl._tuto.tuto == 67)
                {
                    TutorialCtrl._tuto.tuto = 68;
                    TutorialCtrl._tuto.tutoArrow1.SetActive(true);
                }

                cirBoxCup.enabled = false;
                GameController.gameCtrl.slotsBottle[2].GetComponent<DropProduct>().checkActive = false;
                break;
            case "GridDrinkOrder":
                if (TutorialCtrl._tuto.tuto == 6)
                {
                    TutorialCtrl._tuto.tuto = 7;
                }
                // OnBeginDrag also advances step 12, so whichever of the two runs first moves it
                // to 13.
                if (TutorialCtrl._tuto.tuto == 12)
                {
                    TutorialCtrl._tuto.tuto = 13;
                }
                cirBoxCup.enabled = false;
                break;
            // Exiting the trash can only switches off the collider; the trash reset itself runs in
            // TrashCanProduct.
            case "TrashCan":
                cirBoxCup.enabled = false;
                break;

        }
    }
}
