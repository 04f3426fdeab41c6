/*
 * One clickable guest slot holding the gold its guest paid. A click collects goldPoint into
 * GameController.plusGoldIngame, spawns a pooled coin particle at this slot's pay point, advances
 * certain tutorial steps and frees the slot in AllGuest. When the shop timer runs out, leftover
 * gold is collected automatically after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using System;
public class PointGuestSlot : MonoBehaviour
{
    /// <summary>
    /// Every instance assigns this in Awake, so it ends up pointing at whichever slot woke last.
    /// </summary>
    public static PointGuestSlot pointGuest;
    [SerializeField] int indexClick;
    public int currentIndex;
    public float goldPoint;
    public int indexSlot;
    [SerializeField] float timeDellay;
    public BoxCollider2D box2d;
    void Awake()
    {
        pointGuest = this;
        // 5 is the idle value; DellayIndex restores it 0.6 seconds after a click.
        currentIndex = 5;
        timeDellay = 2;
    }
    // Start is called before the first frame update
    void Start()
    {
        indexSlot = indexClick;
    }
    // Update is called once per frame
    void Update()
    {
        // The countdown runs only while the timer is at zero and gold is waiting. timeDellay is
        // set only in Awake, so once it has run out, later gold is taken on the next frame.
        if (GameController.gameCtrl.timeOpenShop.value <= 0 && goldPoint>0)
        {
            if (timeDellay > 0)
            {
                timeDellay -= Time.deltaTime;
            }
            else
            {
                InssParticle(indexSlot);
                GameController.gameCtrl.plusGoldIngame += goldPoint;
                goldPoint = 0;
            }
        }
    }
    public void OnMouseDown()
    {        
        if(goldPoint>0 && GameController.gameCtrl.isCheckBoss==false)
        {

            currentIndex = indexClick;
            #region Check key tutorial
            // Each listed step moves to the next only when gold is collected at that step. Step 70
            // also reports tutorial completion and re-enables raycasts on the second tutorial cup.
            if (TutorialCtrl._tuto.tuto == 7)
            {
                TutorialCtrl._tuto.tuto = 8;
            }
            if (TutorialCtrl._tuto.tuto == 14)
            {
                TutorialCtrl._tuto.tuto = 15;
            }
            if (TutorialCtrl._tuto.tuto == 24)
            {
                TutorialCtrl._tuto.tuto = 25;
            }
            if (TutorialCtrl._tuto.tuto == 33)
            {
                TutorialCtrl._tuto.tuto = 34;
            }
            if (TutorialCtrl._tuto.tuto == 57)
            {
                TutorialCtrl._tuto.tuto = 58;
            }
            if (TutorialCtrl._tuto.tuto == 70)
            {
                TutorialCtrl._tuto.tuto = 71;
                //Tracking
                TrackingForm.instance.CompleteTutorial("completed", 1);
                if (GameController.gameCtrl.cupTuto[1].TryGetComponent<CanvasGroup>(out CanvasGroup group))
                {
                    if (!group.blocksRaycasts)
                    {
                        group.blocksRaycasts = true;
                    }
                }
            }
            #endregion
            GameController.gameCtrl.plusGoldIngame += goldPoint;
            goldPoint = 0;
            InssParticle(currentIndex);
            // Adds the slot back to the free list and clears its number entry; the boss branch
            // below does neither.
            AllGuest.guest.slotActive.Add(AllGuest.guest.allSlotsGuest[indexClick]);
            AllGuest.guest.numberSlots[indexClick] = 0;
            StartCoroutine(DellayIndex());
        }
        if(GameController.gameCtrl.isCheckBoss && goldPoint > 0)
        {
            currentIndex = indexClick;
            GameController.gameCtrl.plusGoldIngame += goldPoint;
            goldPoint = 0;
            InssParticle(currentIndex);
            GameController.gameCtrl.isCheckBoss = false;
            StartCoroutine(DellayIndex());
        }
    }
    public void InssParticle(int index)
    {
        GameObject target = ObjectPooler.sharedInstance.GetPooledObject("ParticleCoin",null);
        target.transform.position = AllGuest.guest.goldPay[index].transform.position;
        target.SetActive(true);
    }
    IEnumerator DellayIndex()
    {
        yield return new WaitForSeconds(0.6f);
        currentIndex = 5;
    }
}
