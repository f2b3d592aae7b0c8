/*
 * A weapon sold as a store product: its ID goes to the weapon's buy button, and unlocking buys the
 * weapon.
 */
using UnityEngine;
using System;

[Serializable]
public class StoreItem_Weapon : IStoreItem
{
    public string productID;

    public MainMenu_Shop_Weapon weapon;

    public void SetBuyButton()
    {
        weapon.buyButton.SetProductID(this, productID);
    }
    
    public string GetProductID()
    {
        return productID;
    }

    public void UnlockProduct()
    {
        weapon.BuyWeapon();
    }
}
