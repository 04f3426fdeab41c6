/*
 * Drag handler for a straw taken from the middle table. It follows the pointer and, on touching a
 * drink-order grid, is used up and returned home, after which the table count is saved. In the
 * tutorial, picking it up moves step 34 to 35, and a release while still at 35 moves it back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragTableMid : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
    public Transform currentParent;
    public Transform parentToReturnTo = null;
    public BoxCollider2D boxStraw;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if(TutorialCtrl._tuto.tuto == 34)
        {
            TutorialCtrl._tuto.tuto = 35;
            TutorialCtrl._tuto.tutoArrow9.SetActive(false);
            TutorialCtrl._tuto.tutoArrow3.SetActive(true);
        }
        // The return parent can be replaced by DropProduct when the straw lands on a filled side
        // drop.
        parentToReturnTo = this.transform.parent;
        this.transform.SetParent(this.transform.parent.parent);
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        
    }
    public void OnDrag(PointerEventData eventData)
    {
        this.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                                              Camera.main.ScreenToWorldPoint(Input.mousePosition).y,0);
      
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if(TutorialCtrl._tuto.tuto == 35)
        {
            // A successful drop on a cup moves the step from 35 to 36 in DropProduct's OnDrop,
            // which runs before this, so only a release that missed reverts it.
            TutorialCtrl._tuto.tuto = 34;
            TutorialCtrl._tuto.tutoArrow9.SetActive(true);
            TutorialCtrl._tuto.tutoArrow3.SetActive(false);
        }

        GetComponent<CanvasGroup>().blocksRaycasts = true;
        this.transform.SetParent(parentToReturnTo);

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "GridDrinkOrder")
        {
            // Takes one straw off the table total and puts this object back under currentParent.
            // It turns boxStraw off again, restores raycasts and shows its image, then
            // recalculates the totals and saves.
            TableMidContrl.tableMid.crrQuantity -= 1;
            this.transform.SetParent(currentParent);
            boxStraw.enabled = false;
            GetComponent<CanvasGroup>().blocksRaycasts = true;
            this.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            TableMidContrl.tableMid.Totalquantity();
            SaveData.dataSave.SaveInGame();
        }
    }

}
