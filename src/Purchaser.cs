/*
 * Handles in-app purchasing for the unlock-all product. Buy and restore requests dim the screen
 * through World.SetIAPFade and log what they do, and product lookups read a static IAPData list.
 * Awake stores the newest component in the static instance field, which other scripts call
 * through. Each entry point checks IsInitialized first; when it is false, the request clears the
 * fade where one was set and returns, and IsPurchased answers false.
 */
using UnityEngine;
using CalneNor;
using UnityEngine.UI;
using System.Collections.Generic;

public class Purchaser: MonoBehaviour
{
    public static string PRODUCT_UNLOCK_ALL = "com.calnenor.app.smolsiesmycutepethouse.free.unlock_all";

    /// <summary>
    /// The list is static, so every Purchaser reads the same catalogue; while it is null,
    /// GetProduct returns null and GetPriceString returns a dash.
    /// </summary>
    static List<IAPData> products;

    public static Purchaser instance; 

    void Awake() 
    {
        instance = this;
        Init();
    }

    internal void Init() 
    {
    }

    public void InitializePurchasing() 
    {
        if (IsInitialized()) 
        {
            return;
        }

        Debug.Log("Initializing amazon or ios purchases");
    }

    private bool IsInitialized() 
    {
        return false;
    }

    public void BuyUnlockAll() 
    {
        // Dims the screen to half before the attempt, and each failing path resets the fade to 0.
        World.instance.SetIAPFade(0.5f);
        BuyProductID(PRODUCT_UNLOCK_ALL);
    }

    public void BuyProductID(string productId) 
    {
        if (!IsInitialized()) 
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            World.instance.SetIAPFade(0);
            return;
        }

        print("Purchaser::BuyProductID(" + productId + ")");
    }

    public void RestorePurchases() 
    {
        if (!IsInitialized()) 
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        World.instance.SetIAPFade(0.5f);
        // A restore is attempted only on iPhone and macOS players; any other platform logs its
        // name and clears the fade.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) 
        {
            Debug.Log("RestorePurchases started ...");
        }
        else 
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            World.instance.SetIAPFade(0);
        }
    }

    public bool IsPurchased(string productId) 
    {
        if (!IsInitialized()) 
        {
            return false;
        }
        
        IAPData product = GetProduct(productId);
        return product.purchased;
    }

    public IAPData GetProduct(string _id) 
    {
        if (products == null) 
        {
            return null;
        }

        for (int i = 0; i < products.Count; i++) 
        {
            if (products[i].id == _id) 
            {
                return products[i];
            }
        }
        return null;
    }

    internal string GetPriceString(string _purchaseID) 
    {
        if (products == null) 
        {
            return "-";
        }

        IAPData p = GetProduct(_purchaseID);
        if (p != null) 
        {
            return p.priceString;
        }
        return "-";
    }
}
