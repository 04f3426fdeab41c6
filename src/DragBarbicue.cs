/*
 * A draggable UI food item that must cook on a timer before it can be picked up. Enabling it shows
 * the raw sprite and blocks dragging. When the timer ends it switches to the cooked sprite,
 * updates KitchenController's counts and the tutorial step, and becomes draggable. A drop is
 * settled by BarbicueTrue or BarbicueFalse, and both send it back under currentParent.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragBarbicue : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform currentParent, parentToReturnTo;
    public Image imgBarbicue;
    public Sprite unripe, nice;
    public float timeKitchen;
    public BoxCollider2D boxBar;
    public GameObject particleRed;
    RaycastHit2D hit;
    private void OnEnable()
    {
        particleRed.SetActive(true);
        timeKitchen = KitchenController.kc.durationCorndog;
        // With raycast blocking off, the pointer cannot start a drag until cooking finishes.
        this.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
        imgBarbicue.sprite = unripe;
        StartCoroutine(DellayTimeKitchen());
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Tutorial step 31 becomes 32 while dragging and goes back to 31 on release.
        if (TutorialCtrl._tuto.tuto == 31)
        {
            TutorialCtrl._tuto.tuto = 32;
        }
        parentToReturnTo = this.transform.parent;
        // Reparenting to the grandparent lets the item move outside its slot while it is dragged;
        // OnEndDrag restores parentToReturnTo.
        this.transform.SetParent(this.transform.parent.parent);
        // With raycasts off, pointer events pass through the dragged item to whatever lies beneath
        // it.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        this.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (TutorialCtrl._tuto.tuto == 32)
        {
            TutorialCtrl._tuto.tuto = 31;
        }
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        this.transform.SetParent(parentToReturnTo);
    }
    private void Update()
    {
    }
    public void RayCastHit()
    {
        hit = Physics2D.Raycast(this.transform.position, Vector2.up, 1);
    }
    IEnumerator DellayTimeKitchen()
    {
        yield return new WaitForSeconds(timeKitchen);
        // Each finished item lowers totalCorndog, and the kitchen object is hidden when the count
        // reaches zero.
        KitchenController.kc.totalCorndog--;
        if (KitchenController.kc.totalCorndog <= 0)
        {
            KitchenController.kc.activeKitchen.SetActive(false);
        }
        if (TutorialCtrl._tuto.tuto == 30)
        {
            TutorialCtrl._tuto.tuto = 31;
        }
        imgBarbicue.sprite = nice;
        particleRed.SetActive(false);
        this.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void BarbicueFalse()
    {
        this.transform.SetParent(currentParent);
        boxBar.enabled = false;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        // After the reparent, this hides currentParent itself, and quantityCorndog goes up by one.
        transform.parent.gameObject.SetActive(false);
        gameObject.GetComponent<Image>().enabled = true;
        KitchenController.kc.quantityCorndog++;
    }
    public void BarbicueTrue()
    {
        this.transform.SetParent(currentParent);
        boxBar.enabled = false;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        gameObject.GetComponent<Image>().enabled = true;
    }
}
