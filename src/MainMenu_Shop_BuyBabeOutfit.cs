/*
 * Starts an in-app purchase for one store item through GoogleIAB. It also registers that item with
 * the purchase menu, both on a direct buy and when a restore is requested.
 */
using UnityEngine;
using Prime31;

public class MainMenu_Shop_BuyBabeOutfit : MonoBehaviour 
{
    public  IStoreItem storeItem;
    private string _productID;
    
    void Start()
    {
	
	}

    public void SetProductID(IStoreItem item, string value)
    {
        storeItem = item;
        _productID = value;

        Debug.Log("ProductID Set: " + storeItem.GetProductID());

        // Each call adds one more handler, so the item is queued once per call whenever a restore
        // runs.
        MainMenu_Shop_Restore.Instance.onRestorePurchases += RestoreItem;
    }

    public void OnClick()
    {
        GoogleIAB.purchaseProduct(_productID);

        MainMenu_Purchase.Instance.currentItems.Add(storeItem);
        MainMenu_Purchase.Instance.ShowPurchaseInProgress();
    }
    
    private void RestoreItem()
    {
        MainMenu_Purchase.Instance.currentItems.Add(storeItem);
        Debug.Log(storeItem.GetProductID() + " added to restore list");
    }
}
