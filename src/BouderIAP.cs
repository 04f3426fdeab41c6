/*
 * Fills one shop button's price label. After a 0.2 s wait, it maps pointIndex to a store product
 * and shows that product's localized price from Purchase, or "$ " plus the inspector price when
 * none is returned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BouderIAP : MonoBehaviour
{
    /// <summary>
    /// 0 to 4 select gold packs 1 to 5, and 5 to 9 select diamond packs 1 to 5; any other value
    /// leaves the label untouched.
    /// </summary>
    public int pointIndex;
    public Text txtPrice;

    /// <summary>
    /// Fallback shown only when the store returns null.
    /// </summary>
    public float price;

    private void Start()
    {
        StartCoroutine(InPrice());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator InPrice()
    {
        // The first read of Purchase.instance happens after this wait, so the instance must exist
        // by then.
        yield return new WaitForSeconds(0.2f);
        switch (pointIndex)
        {
            case 0:
                // Each case calls GetProductLocalizePrice twice, once for the null test and once
                // for the text. Concatenating with string.Empty turns the result into its string
                // form.
                if (Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack1) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack1);
                }
                else
                {
                    // Same fallback format in every case. price is a float, so 4.99 gives "$ 4.99"
                    // and a whole 5 gives "$ 5" with no decimals.
                    txtPrice.text = "$ " + price;
                }
                break;
            case 1:
                if (Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack2) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack2);
                }
                else
                {
                    txtPrice.text = "$ " + price;
                }
                break;
            case 2:
                if (Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack3) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack3);
                }
                else
                {
                    txtPrice.text = "$ " + price;
                }
                break;
            case 3:
                if (Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack4) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack4);
                }
                else
                {
                    txtPrice.text = "$ " + price;
                }
                break;
            case 4:
                if (Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack5) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.gold_pack5);
                }
                else
                {
                    txtPrice.text = "$ " + price;
                }
                break;
            case 5:
                if (Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack1) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack1);
                }
                else
                {
                    txtPrice.text = "$ " + price;
                }
                break;
            case 6:
                if (Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack2) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack2);
                }
                else
                {
                    txtPrice.text = "$ " + price;
                }
                break;
            case 7:
                if (Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack3) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack3);
                }
                else
                {
                    txtPrice.text = "$ " + price;
                }
                break;
            case 8:
                if (Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack4) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack4);
                }
                else
                {
                    txtPrice.text = "$ " + price;
                }
                break;
            case 9:
                if (Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack5) != null)
                {
                    txtPrice.text = string.Empty + Purchase.instance.GetProductLocalizePrice(Purchase.diamond_pack5);
                }
                else
                {
                    txtPrice.text = "$ " + price;
                }
                break;
        }
    }
}
