/*
 * Record of a purchasable product: id, purchased flag and display price. SetPurchased only sets
 * the flag to true and nothing here clears it.
 */
using UnityEngine;

public class IAPData
{
    public string id;
    public bool purchased;
    public string priceString;

    public IAPData(string _id, bool _purchased, string _priceStr)
    {
        id = _id;
        purchased = _purchased;
        priceString = _priceStr;
    }

    internal void SetPurchased()
    {
        if (!purchased)
        {
            purchased = true;
        }
    }
}
