/*
 * Drop target that decides what happens when a dragged object is released on it, based on its own
 * name and the dragged object's tag or name. Products tagged Cup can go to Point1 to Point3,
 * PointTrash, LeftDrop or RightDrop. A filled guest cup can go to PointTrash, and barbecue and
 * straw objects can go to LeftDrop or RightDrop. Accepting a drop means pointing the dragged
 * object's parentToReturnTo at this transform. Matching drops also advance the tutorial step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropProduct : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Set when this point takes a product, and checked before it accepts another. DragCupGuest
    /// clears it on a guest's order points when a cup is trashed.
    /// </summary>
    public bool checkActive;
    public void OnPointerEnter(PointerEventData eventData)
    {
    }
    public void OnPointerExit(PointerEventData eventData)
    {
    }
    public void OnDrop(PointerEventData eventData)
    {
        // Only the component matching the dragged object is used below; the others stay null.
        DragProduct product = eventData.pointerDrag.GetComponent<DragProduct>();
        DragCupGuest cupGuest = eventData.pointerDrag.GetComponent<DragCupGuest>();
        DragTableMid dragStraw = eventData.pointerDrag.GetComponent<DragTableMid>();
        DragBarbicue dragBarbicue = eventData.pointerDrag.GetComponent<DragBarbicue>();

        // Handles the slot points and the trash point (not the side drops) for products whose
        // checkTypeDrink is set.
        if (eventData.pointerDrag.tag == "Cup" && name != "LeftDrop" && name != "RightDrop" && product.checkTypeDrink)
        {
            // These checks run in sequence, but no resulting value is also checked, so one drop
            // advances at most one step: for example, 2 becomes 3 and nothing matches 3.
            if (TutorialCtrl._tuto.tuto == 2)
            {
                TutorialCtrl._tuto.tuto = 3;
            }
            if (TutorialCtrl._tuto.tuto == 5)
            {
                TutorialCtrl._tuto.tuto = 6;
            }
            if (TutorialCtrl._tuto.tuto == 10)
            {
                TutorialCtrl._tuto.tuto = 11;
            }
            if (TutorialCtrl._tuto.tuto == 17)
            {
                TutorialCtrl._tuto.tuto = 18;
            }
            if (TutorialCtrl._tuto.tuto == 20)
            {
                TutorialCtrl._tuto.tuto = 21;
            }
            if (TutorialCtrl._tuto.tuto == 40)
            {
                TutorialCtrl._tuto.tuto = 41;
                TutorialCtrl._tuto.tutoArrow5.SetActive(false);
            }
            if (TutorialCtrl._tuto.tuto == 43)
            {
                TutorialCtrl._tuto.tuto = 44;
                TutorialCtrl._tuto.tutoArrow10.SetActive(false);
            }
            if (TutorialCtrl._tuto.tuto == 50)
            {
                TutorialCtrl._tuto.tuto = 51;
                TutorialCtrl._tuto.tutoArrow2.SetActive(false);
            }
            if (TutorialCtrl._tuto.tuto == 53)
            {
                TutorialCtrl._tuto.tuto = 54;
                TutorialCtrl._tuto.tutoArrow10.SetActive(false);
            }
            if (TutorialCtrl._tuto.tuto == 60)
            {
                TutorialCtrl._tuto.tuto = 61;
                TutorialCtrl._tuto.tutoArrow2.SetActive(false);
            }
            if (TutorialCtrl._tuto.tuto == 63)
            {
                TutorialCtrl._tuto.tuto = 64;
                TutorialCtrl._tuto.tutoArrow5.SetActive(false);
            }
            if (TutorialCtrl._tuto.tuto == 66)
            {
                TutorialCtrl._tuto.tuto = 67;
                TutorialCtrl._tuto.tutoArrow10.SetActive(false);
            }
            if (product != null && !checkActive)
            {
                // && binds tighter than ||, so each name is tested against its own excluded types.
                // Point1 refuses types 1, 4 and 5; Point2 refuses 2, 4 and 6; Point3 refuses 3, 5
                // and 6. A type 4 drink is refused by Point1 and Point2 but taken by Point3.
                if (name == "Point1" && product.typeDrink != 1 && product.typeDrink != 4 && product.typeDrink != 5 ||
                name == "Point2" && product.typeDrink != 2 && product.typeDrink != 4 && product.typeDrink != 6 ||
                name == "Point3" && product.typeDrink != 3 && product.typeDrink != 5 && product.typeDrink != 6)
                {
                    product.checkRaycast = true;
                    product.parentToReturnTo = this.transform;
                    if (name != "PointTrash")
                    {
                        checkActive = true;
                    }
                }
                // Plays for any product that reached this point while the point was free, whether
                // or not its type was accepted.
                SoundManager.sound.PlayWater();
                // The trash point takes any drink type and never sets checkActive, so it keeps
                // accepting drops.
                if (name == "PointTrash")
                {
                    product.checkRaycast = true;
                    product.parentToReturnTo = this.transform;
                }
            }
        }
        // Second pass for Cup drops, which only acts on the side drops.
        if (eventData.pointerDrag.tag == "Cup")
        {
            if (name == "LeftDrop" || name == "RightDrop")
            {
                // A side drop accepts a product only while its first child's first child is
                // active.
                if (this.gameObject.transform.GetChild(0).GetChild(0).gameObject.activeSelf && product.checkTypeDrink)
                {
                    if (TutorialCtrl._tuto.tuto == 2)
                    {
                        TutorialCtrl._tuto.tuto = 3;
                    }
                    if (TutorialCtrl._tuto.tuto == 5)
                    {
                        TutorialCtrl._tuto.tuto = 6;
                    }
                    if (TutorialCtrl._tuto.tuto == 10)
                    {
                        TutorialCtrl._tuto.tuto = 11;
                    }
                    if (TutorialCtrl._tuto.tuto == 13)
                    {
                        TutorialCtrl._tuto.tuto = 14;
                    }
                    if (TutorialCtrl._tuto.tuto == 17)
                    {
                        TutorialCtrl._tuto.tuto = 18;
                    }
                    if (TutorialCtrl._tuto.tuto == 20)
                    {
                        TutorialCtrl._tuto.tuto = 21;
                    }
                    if (TutorialCtrl._tuto.tuto == 23)
                    {
                        TutorialCtrl._tuto.tuto = 24;
                    }
                    if (TutorialCtrl._tuto.tuto == 40)
                    {
                        TutorialCtrl._tuto.tuto = 41;
                        TutorialCtrl._tuto.tutoArrow5.SetActive(false);
                    }
                    if (TutorialCtrl._tuto.tuto == 43)
                    {
                        TutorialCtrl._tuto.tuto = 44;
                        TutorialCtrl._tuto.tutoArrow10.SetActive(false);
                    }
                    // Step 46 also turns raycasts back on for the second tutorial cup if they were
                    // off.
                    if (TutorialCtrl._tuto.tuto == 46)
                    {
                        TutorialCtrl._tuto.tuto = 47;
                        TutorialCtrl._tuto.tutoArrow3.SetActive(false);
                        if (!GameController.gameCtrl.cupTuto[1].GetComponent<CanvasGroup>().blocksRaycasts)
                        {
                            GameController.gameCtrl.cupTuto[1].GetComponent<CanvasGroup>().blocksRaycasts = true;
                        }
                    }
                    if (TutorialCtrl._tuto.tuto == 50)
                    {
                        TutorialCtrl._tuto.tuto = 51;
                        TutorialCtrl._tuto.tutoArrow2.SetActive(false);
                    }
                    if (TutorialCtrl._tuto.tuto == 53)
                    {
                        TutorialCtrl._tuto.tuto = 54;
                        TutorialCtrl._tuto.tutoArrow10.SetActive(false);
                    }
                    if (TutorialCtrl._tuto.tuto == 56)
                    {
                        TutorialCtrl._tuto.tuto = 57;
                        TutorialCtrl._tuto.tutoArrow3.SetActive(false);
                    }
                    if (TutorialCtrl._tuto.tuto == 60)
                    {
                        TutorialCtrl._tuto.tuto = 61;
                        TutorialCtrl._tuto.tutoArrow2.SetActive(false);
                    }
                    if (TutorialCtrl._tuto.tuto == 63)
                    {
                        TutorialCtrl._tuto.tuto = 64;
                        TutorialCtrl._tuto.tutoArrow5.SetActive(false);
                    }
                    if (TutorialCtrl._tuto.tuto == 66)
                    {
                        TutorialCtrl._tuto.tuto = 67;
                        TutorialCtrl._tuto.tutoArrow10.SetActive(false);
                    }
                    if (TutorialCtrl._tuto.tuto == 69)
                    {
                        TutorialCtrl._tuto.tuto = 70;
                        TutorialCtrl._tuto.tutoArrow3.SetActive(false);
                    }
                    // Unlike the slot points, the side drops apply no drink-type filter.
                    if (product != null && !checkActive)
                    {
                        SoundManager.sound.PlayWater();
                        product.checkRaycast = true;
                        product.parentToReturnTo = this.transform;
                        if (name != "PointTrash")
                        {
                            checkActive = true;
                        }
                    }
                }
            }
        }

        // A guest cup is taken only when its fill colour is not white, the colour DragCupGuest
        // restores after a trash reset.
        if (eventData.pointerDrag.name == "PointerCupGuest" && name == "PointTrash" && cupGuest.fillColorCup.color != Color.white)
        {
            cupGuest.parentToReturnTo = this.transform;
            GameController.gameCtrl.checkParticleTrashCan = true;
        }

        if (eventData.pointerDrag.name == "BarbicureLV1")
        {
            if (name == "LeftDrop" || name == "RightDrop")
            {
                if (dragBarbicue != null && name != "PointTrash" && name != "strawImg")
                {
                    if (TutorialCtrl._tuto.tuto == 32)
                    {
                        TutorialCtrl._tuto.tuto = 33;
                    }
                    // Hides the barbecue image, turns on its boxBar collider and makes this side
                    // drop its return parent; step 32 advances to 33.
                    dragBarbicue.gameObject.GetComponent<Image>().enabled = false;
                    dragBarbicue.boxBar.enabled = true;
                    dragBarbicue.parentToReturnTo = this.transform;
                }
            }
        }

        if (eventData.pointerDrag.name == "strawImg")
        {
            if (name == "LeftDrop" || name == "RightDrop")
            {
                // Straws need the same active grandchild on the side drop as products do.
                if (this.gameObject.transform.GetChild(0).GetChild(0).gameObject.activeSelf)
                {
                    if (TutorialCtrl._tuto.tuto == 35)
                    {
                        TutorialCtrl._tuto.tuto = 36;
                        TutorialCtrl._tuto.tutoArrow3.SetActive(false);
                    }
                    // Hides the straw image and enables boxStraw; DragTableMid undoes both when
                    // the straw later touches a drink-order grid.
                    dragStraw.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                    dragStraw.boxStraw.enabled = true;
                    dragStraw.parentToReturnTo = this.transform;
                }
            }
        }
    }
}
