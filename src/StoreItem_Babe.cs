/*
 * Links a purchase product ID to an outfit. It hands itself and the ID to the outfit's buy button,
 * and unlocks the outfit by calling its BuyOutfit.
 */
using UnityEngine;
using System;

[Serializable]
public class StoreItem_Babe : IStoreItem
{
    public string productID;

    public MainMenu_Shop_BabeOutfit babe;

    public void SetBuyButton()
    {
        babe.buyButton.SetProductID(this, productID);
    }
    
    public string GetProductID()
    {
        return productID;
    }

    public void UnlockProduct()
    {
        babe.BuyOutfit();
    }
}
