/*
 * Shop entry whose InitPrice fills its label with the unlock-all product's price from Purchaser, a
 * new line and BUY; NotifyToBuy starts its colour lerp.
 */
using UnityEngine;
using UnityEngine.UI;
public class IAPItem : MonoBehaviour 
{
    public Text price;
    public LerpColor lerpColor;

	public void InitPrice()
	{
        price.text = Purchaser.instance.GetPriceString(Purchaser.PRODUCT_UNLOCK_ALL) + "\nBUY";
		Debug.Log("IAPItem.InitPrice() price.text " + price.text);
    }
   
    public void NotifyToBuy()
    {
        lerpColor.StartLerp();
    }
}
