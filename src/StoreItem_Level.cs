/*
 * A level sold as a store product: its product ID goes to the level's play button, and unlocking
 * buys the level.
 */
using UnityEngine;
using System;

[Serializable]
public class StoreItem_Level : IStoreItem
{
    public string productID;

    public MainMenu_Menu_Play level;

    public void SetBuyButton()
    {
        level.SetProductID(this, productID);
    }
    
    public string GetProductID()
    {
        return productID;
    }

    public void UnlockProduct()
    {
        level.BuyLevel();
    }
}
