/*
 * Serializable record tying a hat type to its sprite, price label, buy button, scale feedback and
 * coin price.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Hats {

	public HatType type;
	public Sprite sprite;
	public Text price;
	public Button buyButton;
	public LerpScale lerpScale;
	public int priceCoins;
}
