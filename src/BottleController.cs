/*
 * Shared bottle behaviour: each cup that leaves the trigger takes one unit of crrCapa, and the
 * image switches between full, half, warning and empty. An empty bottle offers a refill that costs
 * 20 gold and starts the restock timer, which the subclasses count down. Subclasses supply the
 * values in Awake, before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottleController : MonoBehaviour
{
    public float timeFill;
    public GameObject wavyWater;
    public GameObject imgFull;
    public GameObject imgHalf;
    public GameObject imgWarning;
    public GameObject pointDrink;
    public GameObject arrowCircle;
    public Button btnRefill;
    public float restock;
    public float fill;
    public int totalCapa;
    public int crrCapa;
    public BoxCollider2D box;
    public float timeRefilling;
    public Animator allAnim;
    public Text txtGoldRefelling;
    static BottleController _bottle;

    /// <summary>
    /// Returns the first BottleController found in the scene and caches it; with several bottles,
    /// it is whichever one FindObjectOfType returns.
    /// </summary>
    public static BottleController bottleCtrl
    {
        get
        {
            if (_bottle == null)
            {
                _bottle = FindObjectOfType<BottleController>();
            }

            return _bottle;
        }
    }


    public Data myData = new Data();

    public virtual void Awake()
    {
        
    }

    // Start is called before the first frame update
    public virtual void Start()
    {
        TotalCapaBottle();
        timeFill = fill;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Cup")
        {
            allAnim.Play("RaycastEnd");
            wavyWater.SetActive(true);
        }
    }

    /// <summary>
    /// A leaving cup drains one unit and refreshes the image.
    /// </summary>
    public virtual void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Cup")
        {
            crrCapa--;
            wavyWater.SetActive(false);
            TotalCapaBottle();
        }
    }

    /// <summary>
    /// Uses integer halving: with totalCapa 10, levels 2 to 5 show half, 1 shows the warning, and 0
    /// or less disables the collider and shows the refill button; levels 6 to 10 leave the images
    /// as they are.
    /// </summary>
    public void TotalCapaBottle()
    {
        if (crrCapa > 1 && crrCapa <= (totalCapa/2))
        {
            imgHalf.SetActive(true);
            imgFull.SetActive(false);
            imgWarning.SetActive(false);
        }
        else if (crrCapa == 1)
        {
            imgWarning.SetActive(true);
            imgHalf.SetActive(false);
            imgFull.SetActive(false);
        }
        else if (crrCapa <= 0)
        {
            box.enabled = false;
            pointDrink.GetComponent<DropProduct>().checkActive = false;

            imgWarning.SetActive(false);
            imgHalf.SetActive(false);
            imgFull.SetActive(false);

            btnRefill.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Deducts 20 from totalGold, shows "-20", hides the button and starts the restock countdown
    /// from restock.
    /// </summary>
    public virtual void BtnRefelling()
    {
        GameController.gameCtrl.totalGold -= 20f;
        txtGoldRefelling.text = "-20";
        txtGoldRefelling.gameObject.SetActive(true);
        timeRefilling = restock;
        btnRefill.gameObject.SetActive(false);
        arrowCircle.SetActive(true);
    }
}
