/*
 * Runs the animal shop for the items in World.selectedShopItems. Buy spends coins, while Claim
 * gives items for free when World.unlockAll is set and otherwise asks the IAP object to prompt for
 * the purchase. Either success stores a Shop flag in SavedData and refreshes every shop button.
 * CanPurchaseNewEgg shows a notice for an affordable new item.
 */
using UnityEngine;
using CalneNor;

public class ShopController : MonoBehaviour
{
	public void RefreshShop()
	{
		foreach (ShopItemData item in World.instance.selectedShopItems)
		{
			item.InitShopButton();
		}
	}

	public NewItemNotification newItemNotification;

	public void CanPurchaseNewEgg()
	{
		foreach (ShopItemData item in World.instance.selectedShopItems)
		{
			// Shows the notice for the first affordable, purchasable, unowned item with no saved
			// notif_ flag, as long as animals exist. If the notice cannot be enabled now, the
			// method returns without hiding it.
			if (item.canPurchase && !item.owned && World.instance._coinsBar.value >= item.price)
			{
				// Show notification
				if (newItemNotification.state != NotificationState.CanBeEnabled) return;

				if (World.instance.animals.Count > 0 && SavedData.GetInt("notif_" + item.egg.name, 0) == 0)
				{
					newItemNotification.Show(NotificationType.NewShopItem, item.egg);
					return;
				}
			}
		}
		newItemNotification.Hide();
	}

	private void Buy(ShopItem item)
	{
		foreach (ShopItemData i in World.instance.selectedShopItems)
		{
			// Items are matched by name against the enum name, and the saved key is built the same
			// way, for example ShopPuppy.
			if (i.name == item.ToString())
			{
				if (World.instance._coinsBar.value >= i.price && !i.owned)
				{
					i.Buy();
					SavedData.SetInt("Shop" + item, 1);
					RefreshShop();
					return;
				}
				else if (!i.owned)
				{
					World.instance._coinsBar.CoinsNotEnough();
					SoundController.instance.PlaySound(Sounds.NotEnough);
				}
			}
		}
	}

	public void Claim(ShopItem item)
	{
		bool purchasable = false;

		if (World.instance.unlockAll)
		{
			foreach (ShopItemData i in World.instance.selectedShopItems)
			{
				if (i.name == item.ToString())
				{
					i.Claim();
					SavedData.SetInt("Shop" + item, 1);
					RefreshShop();
					purchasable = true;
					return;
				}
			}
			return;
		}
		if (!purchasable)
		{
			World.instance.IAPobject.NotifyToBuy();
		}
	}


	// BUYING
	public void BuyPuppy()
	{
		Buy(ShopItem.Puppy);
	}

	public void BuyElephant()
	{
		Buy(ShopItem.Elephant);
	}

	public void BuyCow()
	{
		Buy(ShopItem.Cow);
	}

	public void BuyHorse()
	{
		Buy(ShopItem.Horse);
	}

	public void BuyBunny()
	{
		Buy(ShopItem.Bunny);
	}

	public void BuyPanda()
	{
		Buy(ShopItem.Panda);
	}

	public void BuyBear()
	{
		Buy(ShopItem.Bear);
	}

	public void BuyBoar()
	{
		Buy(ShopItem.Boar);
	}

	// CLAIMING
	public void ClaimDeer()
	{
		Claim(ShopItem.Deer);
	}

	public void ClaimZebra()
	{
		Claim(ShopItem.Zebra);
	}

	public void ClaimSheep()
	{
		Claim(ShopItem.Sheep);
	}

	public void ClaimUnicorn()
	{
		Claim(ShopItem.Unicorn);
	}

	public void ClaimDragon()
	{
		Claim(ShopItem.Dragon);
	}

	public void ClaimUniCat()
	{
		Claim(ShopItem.Unicat);
	}
}
