/*
 * Lets the player drag a customer's cup and reacts to what the cup touches. Dragging lifts the cup
 * to its grandparent and turns off its collider and raycast blocking. Release restores both and
 * returns the cup to parentToReturnTo, which DropProduct may have pointed at the trash point.
 * Touching the trash counts a wasted drink, and a second later the cup is emptied and returned.
 * The order state of the guest is then cleared, or of the boss in a boss round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragCupGuest : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform currentParent;
    public Transform parentToReturnTo = null;
    public Image fillColorCup;
    public BoxCollider2D box2d;
    public bool checkBoxCup;
    public GuestsControl guest;
    public BossControll boss;
    public GameObject straw;
    public Animator allAnim;


    private void OnEnable()
    {
        straw.SetActive(false);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        box2d.enabled = false;
        // Saved so that release can put the cup back. DropProduct overwrites it when the cup is
        // dropped on a target.
        parentToReturnTo = this.transform.parent;
        this.transform.SetParent(this.transform.parent.parent);
        // Lets the pointer reach the target beneath the cup, so that target's OnDrop fires.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        
    }
    public void OnDrag(PointerEventData eventData)
    {
        // Follows Input.mousePosition converted to world space, with z forced to 0.
        this.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                                              Camera.main.ScreenToWorldPoint(Input.mousePosition).y,0);
      
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        box2d.enabled = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
       
        // Goes back to the saved parent, or to the trash point if DropProduct redirected it.
        this.transform.SetParent(parentToReturnTo);
        if(checkBoxCup)
        {
            box2d.enabled = true;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "TrashCan")
        {
            GameController.gameCtrl.wasted += 1;
            StartCoroutine(DellayCupGuestBack());
        }
        if(other.gameObject.tag == "Straw")
        {
            straw.SetActive(true);
            allAnim.Play("RaycastEnd");
        }
        if(other.gameObject.tag == "Cup")
        {
            // While the cup overlaps another cup it stops taking raycasts, until OnTriggerExit2D
            // turns them back on.
            gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
            allAnim.Play("RaycastEnd");
        }

    }
    
    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "Cup")
        {
            gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }
    IEnumerator DellayCupGuestBack()
    {
        if(!GameController.gameCtrl.isCheckBoss)
        {
            // White marks an empty cup. DropProduct sends a guest cup to the trash point only when
            // its colour is not white.
            fillColorCup.color = Color.white;
            straw.SetActive(false);
            // The cup moves back home only one second after touching the trash.
            yield return new WaitForSeconds(1f);
            transform.SetParent(currentParent);
            GetComponent<CanvasGroup>().blocksRaycasts = true;
            guest.slLeft.gameObject.SetActive(false);
            guest.slRight.gameObject.SetActive(false);
            guest.slLeft.value = 0;
            guest.slRight.value = 0;
            // Clearing checkActive lets both of the guest's order points accept a drink again.
            guest.pointOrder1.GetComponent<DropProduct>().checkActive = false;
            guest.pointOrder2.GetComponent<DropProduct>().checkActive = false;
        }
        else
        {
            fillColorCup.color = Color.white;
            straw.SetActive(false);
            yield return new WaitForSeconds(1f);
            transform.SetParent(currentParent);
            GetComponent<CanvasGroup>().blocksRaycasts = true;
            boss.slDrink1.gameObject.SetActive(false);
            boss.slDrink2.gameObject.SetActive(false);
            boss.slDrink1.value = 0;
            boss.slDrink2.value = 0;
            boss.colorCupDown.color = Color.white;
            boss.colorCupTop.color = Color.white;
            // Only the boss's first order point is reopened.
            boss.pointOrder1.GetComponent<DropProduct>().checkActive = false;
        }
    }
}
