/*
 * A singleton restore button. Clicking it notifies listeners, asks GoogleIAB for the inventory of
 * every store item's product ID, and shows the restore progress view.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_Shop_Restore : MonoBehaviour
{
    private static MainMenu_Shop_Restore _instance;
    
    public Button[] buttons;

    public event EventHandler onRestorePurchases;

    public static MainMenu_Shop_Restore Instance
    {
        get { return _instance; }
    }

    public Button[] Buttons
    {
        get { return buttons; }
    }
	
	void Awake () 
    {
        // The last instance to awaken becomes Instance.
        _instance = this;
	}
	
	public void OnClick()
    {
        string[] productIDs = new string[MainMenu_Purchase.Instance.StoreItems.Count];
        for (int i = 0; i < productIDs.Length; i++)
        {
            productIDs[i] = MainMenu_Purchase.Instance.StoreItems[i].GetProductID();
        }
        // Listeners run before the query is sent, so each subscribed buy button has added its item
        // to the purchase list first.
        OnRestorePurchases();
        Prime31.GoogleIAB.queryInventory(productIDs);
        MainMenu_Purchase.Instance.ShowRestoreInProgress();

        // Every restore button is made non-interactive after the request.
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = false;
        }

	}
	
	private void OnRestorePurchases()
	{
		if(onRestorePurchases!=null)
		{
			onRestorePurchases();
		}
	}
	
	#region delegates

	public delegate void EventHandler();
	
	#endregion
}
