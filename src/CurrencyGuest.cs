/*
 * Hides a reused coin sprite once the guest slot it landed on has been served, or about two
 * seconds after the shop timer reaches zero. A trigger contact records which slot the coin
 * touched, and the per-frame check compares that slot with the matching entry of
 * AllGuest.guest.goldPay before deactivating the object.
 */
using UnityEngine;

public class CurrencyGuest : MonoBehaviour
{
    [SerializeField]
    public Sprite coin, tip;
    [SerializeField]
    public SpriteRenderer spriteCurrency;
    [SerializeField]
    public int indexCoin;
    [HideInInspector]
    float timeDellay;

    private void OnEnable()
    {
        timeDellay = 2;
        indexCoin = 5;
    }
    
    void Start()
    {
		
	}

	// Update is called once per frame
	void Update ()
    {
        InssParticleCoin();
    }
    public void InssParticleCoin()
    {
        if (indexCoin != 5)
        {
            // Each branch fires only when that slot's PointGuestSlot.currentIndex equals the same
            // index. For example, a coin on slot 2 hides once goldPay[2] reports 2, and hiding
            // restores sorting order 10 and the 5 marker.
            if (indexCoin == 0 && AllGuest.guest.goldPay[0].GetComponent<PointGuestSlot>().currentIndex == 0)
            {
                spriteCurrency.sortingOrder = 10;
                indexCoin = 5;
                this.gameObject.SetActive(false);
            }
            if (indexCoin == 1 && AllGuest.guest.goldPay[1].GetComponent<PointGuestSlot>().currentIndex == 1)
            {
                spriteCurrency.sortingOrder = 10;
                indexCoin = 5;
                this.gameObject.SetActive(false);
            }
            if (indexCoin == 2 && AllGuest.guest.goldPay[2].GetComponent<PointGuestSlot>().currentIndex == 2)
            {
                spriteCurrency.sortingOrder = 10;
                indexCoin = 5;
                this.gameObject.SetActive(false);
            }
            if (indexCoin == 3 && AllGuest.guest.goldPay[3].GetComponent<PointGuestSlot>().currentIndex == 3)
            {
                spriteCurrency.sortingOrder = 10;
                indexCoin = 5;
                this.gameObject.SetActive(false);
            }
        }
        // After the shop slider reaches zero, the coin waits out timeDellay, which OnEnable sets
        // to 2 seconds, in frame time and then hides.
        if (GameController.gameCtrl.timeOpenShop.value <= 0 && timeDellay > 0)
        {
            timeDellay -= Time.deltaTime;
            if (timeDellay <= 0)
            {
                spriteCurrency.sortingOrder = 10;
                indexCoin = 5;
                this.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Tags map in reverse order: Slot1 gives index 3 and Slot4 gives index 0. Any other tag leaves
    /// the index unchanged.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Slot1":
                indexCoin = 3;
                break;
            case "Slot2":
                indexCoin = 2;
                break;
            case "Slot3":
                indexCoin = 1;
                break;
            case "Slot4":
                indexCoin = 0;
                break;
        }
    }
}
