/*
 * Sets up one shop tile and handles buying or claiming the item it shows. InitShopButton runs the
 * no-IAP setup. That setup finds the preview image and price button by their position in the uiGO
 * hierarchy and shows the egg sprite. It then either shows the price, with a pulse when coins
 * cover it, or hides the button. Buy and Claim both spawn spawnData through World.instance, mark
 * the entry owned and close the shop. Only Buy removes coins, saves a value and logs analytics.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ShopItemData
{
    public string name;
    /// <summary>
    /// Compared with World.instance._coinsBar.value: at 40 coins, a price of 50 stops the button's
    /// pulse, and Buy removes exactly this amount.
    /// </summary>
    public int price;
    [HideInInspector]
    public Text priceField;
    [HideInInspector]
    public UnityEngine.UI.Button priceButton;
    public GameObject uiGO;
    public SpawnData spawnData;
    /// <summary>
    /// When false, the button is hidden and the preview is drawn at half alpha, unless the
    /// life-type step at the end resets the alpha.
    /// </summary>
    public bool canPurchase;
    public bool iapPurchase;
    public bool owned;
    public Sprite egg;
    public Sprite grownUp;
    [HideInInspector]
    public Image active;

    public void InitShopButton()
    {
        InitNoIAPShop();
    }

    private void InitIAPShop()
    {
        active = uiGO.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();

        active.overrideSprite = egg;
        active.color = new Color(1f, 1f, 1f, 1f);
        active.SetNativeSize();
        active.rectTransform.sizeDelta = new Vector2(active.rectTransform.sizeDelta.x * 1.8f,
        active.rectTransform.sizeDelta.y * 1.8f);

        if (!iapPurchase)
        {
            if (canPurchase && !owned)
            {
                priceButton = uiGO.transform.GetChild(uiGO.transform.childCount - 1).GetComponent<UnityEngine.UI.Button>();
                LerpScale lerpScale = priceButton.GetComponent<LerpScale>();

                if (World.instance._coinsBar.value >= price)
                {
                    if (lerpScale != null)
                    {
                        lerpScale.StartCustomLerp(LerpState.Lerp, 2.8f, 0);
                    }
                }
                else
                {
                    if (lerpScale != null)
                    {
                        lerpScale.EndLerp();
                    }
                }

                priceField = priceButton.transform
                    .GetChild(priceButton.transform.childCount - 1).GetComponent<Text>();
                priceField.text = price.ToString();
            }
            else
            {
                priceButton = uiGO.transform.GetChild(uiGO.transform.childCount - 1).GetComponent<UnityEngine.UI.Button>();
                if (!canPurchase || owned)
                {
                    if (priceButton != null)
                        priceButton.gameObject.SetActive(false);
                    
                    active.color = new Color(1f, 1f, 1f, 0.5f);
                }
            }
        }
        else
        {
            priceButton = uiGO.transform.GetChild(uiGO.transform.childCount - 1).GetComponent<UnityEngine.UI.Button>();
            // With iapPurchase, button visibility follows World.instance.unlockAll and owned. An
            // owned item with unlockAll false matches no branch and keeps whatever state the
            // button already had.
            if (World.instance.unlockAll && !owned)
            {
                if (priceButton != null)
                    priceButton.gameObject.SetActive(true);
            }
            else if (!World.instance.unlockAll && !owned)
            {
                if (priceButton != null)
                    priceButton.gameObject.SetActive(false);
            }
            else if (World.instance.unlockAll && owned)
            {
                if (priceButton != null)
                    priceButton.gameObject.SetActive(false);
            }
        }

        switch (World.instance.GetAnimalLifeType(active.name))
        {
            case AnimalLifeTypes.Adult:
                active.overrideSprite = null;
                active.SetNativeSize();
                break;
            case AnimalLifeTypes.Null:
                return;
        }
        active.color = new Color(1f, 1f, 1f, 1f);
    }

    private void InitNoIAPShop()
    {
        // The code relies on this hierarchy: the preview Image is the first child of uiGO's first
        // child, and the price button is uiGO's last child.
        active = uiGO.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();

        active.overrideSprite = egg;
        active.color = new Color(1f, 1f, 1f, 1f);
        active.SetNativeSize();
        // Egg art is drawn at 1.8 times its native size, so a 100 by 80 sprite ends up 180 by 144.
        active.rectTransform.sizeDelta = new Vector2(active.rectTransform.sizeDelta.x * 1.8f, 
        active.rectTransform.sizeDelta.y * 1.8f); 
        
        if (canPurchase && !owned)
        {
            priceButton = uiGO.transform.GetChild(uiGO.transform.childCount - 1).GetComponent<UnityEngine.UI.Button>();
            LerpScale lerpScale = priceButton.GetComponent<LerpScale>();

            // When coins are at or above the price, the LerpScale pulse on the button starts;
            // otherwise any running pulse is ended. The button stays visible either way.
            if (World.instance._coinsBar.value >= price) 
            {
                if (lerpScale != null)
                {
                    lerpScale.StartCustomLerp(LerpState.Lerp, 2.8f, 0);
                }
            }
            else
            {
                if (lerpScale != null)
                {
                    lerpScale.EndLerp();
                }
            }

            // The price Text is the button's last child.
            priceField = priceButton.transform
                .GetChild(priceButton.transform.childCount - 1).GetComponent<Text>();
            priceField.text = price.ToString();
        } else
        {
            // Owned or unpurchasable items get no price button.
            priceButton = uiGO.transform.GetChild(uiGO.transform.childCount - 1).GetComponent<UnityEngine.UI.Button>();
            if (priceButton != null)
                priceButton.gameObject.SetActive(false);
            
            if (!canPurchase)
            {
                active.color = new Color(1f, 1f, 1f, 0.5f);
            }
        }

        // Adults drop the egg override, so the Image's own sprite shows at native size without the
        // 1.8 scale. The Null case returns early and is the only path that keeps the half-alpha
        // tint; every other life type ends fully opaque.
        switch (World.instance.GetAnimalLifeType(active.name))
        {
            case AnimalLifeTypes.Adult:
                active.overrideSprite = null;
                active.SetNativeSize();
                break;
            case AnimalLifeTypes.Null:
                return;
        }
        active.color = new Color(1f, 1f, 1f, 1f);
    }

    public void Buy()
    {
        // The owned check makes any tap after the first purchase do nothing.
        if (!owned)
        {
            World.instance.SpawnObject(spawnData);
            if (spawnData.spawnType == SpawnType.Animal)
            {
                // Stores 0 in CalneNor.SavedData under the animal type's name.
                CalneNor.SavedData.SetInt(spawnData.animalType.ToString(), 0);
            }
            SoundController.instance.PlaySound(Sounds.Buy);

            // Hides the price button, uiGO's last child, so it cannot be pressed again.
            uiGO.transform.GetChild(uiGO.transform.childCount - 1).gameObject.SetActive(false);

            World.instance._coinsBar.RemoveCoins(price);
            owned = true;

            World.instance.ShopClose();
            AnalyticsWrapper.TrackEventOnce("PetPurchased", "Pet Purchased", World.instance.animalId.ToString(), int.MinValue);
        }
    }

    /// <summary>
    /// Free variant of Buy: it spawns the item and marks it owned without touching coins, saved
    /// data, the price button or analytics.
    /// </summary>
    public void Claim(){
        if (!owned)
        {
            World.instance.SpawnObject(spawnData);
            SoundController.instance.PlaySound(Sounds.Buy);

            owned = true;

            World.instance.ShopClose();
        }
    }
}
