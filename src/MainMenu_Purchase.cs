using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class MainMenu_Purchase : MonoBehaviour {

	private static MainMenu_Purchase		_instance;
	public static MainMenu_Purchase			Instance{ get { return _instance; } }

	// GUI progress indicator
	public GameObject						purchaseProgressAnchor;
	public GameObject						restoreProgressAnchor;

	// All store items
	public StoreItem_Weapon[]				weapons;
	public StoreItem_Level[]				levels;
	public StoreItem_Babe[]					outfits;
	
	private List<IStoreItem>				_storeItems;
	public List<IStoreItem>					StoreItems{ get {return _storeItems; } }
	
	// List of recently bought items
	private List<IStoreItem>				_currentItems;
	public List<IStoreItem>					currentItems{ get { return _currentItems; } }

	// Queue for removing items from the list
	private Queue<IStoreItem>				_completedItems;

	// Queue for disabling buttons during progress report
	private Queue<Button>					_buttons;
	
	// Public key for in-app purchases
	private string					androidPubeKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	// Init
	void Awake(){
		_instance = this;		

		// Initialize item lists
		_storeItems = new List<IStoreItem>();
		_currentItems = new List<IStoreItem>();
		_completedItems = new Queue<IStoreItem>();
		_buttons = new Queue<Button>();

		// Set buy buttons
		foreach(StoreItem_Weapon weapon in weapons){
			weapon.SetBuyButton();
			_storeItems.Add(weapon);
		}
		foreach(StoreItem_Level level in levels){
			level.SetBuyButton();
			_storeItems.Add(level);
		}
		foreach(StoreItem_Babe outfit in outfits){
			outfit.SetBuyButton();
			_storeItems.Add(outfit);
		}

		string key = androidPubeKey;
		
		GoogleIAB.init(key);

	}

	// Destroy
	void OnDestroy(){		
		if(_storeItems != null){
			_storeItems.Clear();
		}
		if(_buttons != null){
			_buttons.Clear();
		}
	}
	
	// Subscribe events
	void OnEnable(){
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += RestoreSuccessful;
		GoogleIABManager.queryInventoryFailedEvent += RestoreFailed;
	}

	// Unsubscribe events
	void OnDisable(){
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= RestoreSuccessful;
		GoogleIABManager.queryInventoryFailedEvent -= RestoreFailed;
	}

	// Init
	void Start () {
		HidePurchaseInProgress();
		HideRestoreInProgress();						
	}

	// Handle a successful purchased. Unlock a store item
	void PurchaseSucceededEvent(GooglePurchase purchase){

		// Go through the current store list and unlock the appropriate item
		foreach(IStoreItem item in _currentItems){
			if(purchase.productId == item.GetProductID()){
				item.UnlockProduct();

				// Close screen
				HidePurchaseInProgress();

				// Disable banner
				PlayerPrefs.SetInt("ad_banner_disabled", 1);
				PlayerPrefs.Save();
			}
		}
	}

	// Handle failed purchase
	void PurchaseFailedEvent(string message, int errorCode){
		HidePurchaseInProgress();
	}

	// Handle restore
	void RestoreSuccessful(List<GooglePurchase> purchaseList, List<GoogleSkuInfo> skuList){

		// Go through the master list and compare to all purchased items
		foreach(GooglePurchase purchase in purchaseList){

			// Go through our current list
			foreach(IStoreItem item in _currentItems){
				if(purchase.productId == item.GetProductID()){
					item.UnlockProduct();
				}
			}
		}

		// remove ads
		if(purchaseList.Count > 0){
			PlayerPrefs.SetInt("ad_banner_disabled", 1);
			PlayerPrefs.Save();
		}

		// Cleanup queued removal list
		while(_completedItems.Count > 0){
			_currentItems.Remove(_completedItems.Dequeue());
		}

		// Close screen
		HideRestoreInProgress();
	}
	
	// Handle failed restore
	void RestoreFailed(string message){

		// Cleanup queued removal list
		while(_completedItems.Count > 0){
			_currentItems.Remove(_completedItems.Dequeue());
		}

		// Close screen
		HideRestoreInProgress();
	}

	// Show/Hide purchase screen
	public void ShowPurchaseInProgress(){
		purchaseProgressAnchor.SetActive(true);

		Button[] 	buttons = FindObjectsOfType(typeof(Button)) as Button[];
		foreach(Button button in buttons){
			button.interactable = false;
			_buttons.Enqueue(button);
		}
	}

	// Hide progress screen and enable all buttons
	public void HidePurchaseInProgress(){
		purchaseProgressAnchor.SetActive(false);
		// Enable buttons that were disabled by the screen
		while(_buttons.Count > 0){
			Button button = _buttons.Dequeue();
			button.interactable = true;
		}
		_buttons.Clear();
	}

	// Show/Hide restore screen
	public void ShowRestoreInProgress(){
		restoreProgressAnchor.SetActive(true);
		
		Button[] 	buttons = FindObjectsOfType(typeof(Button)) as Button[];
		foreach(Button button in buttons){
			button.interactable = false;
			_buttons.Enqueue(button);
		}
	}

	// Hide progress screen and enable all buttons
	public void HideRestoreInProgress(){
		restoreProgressAnchor.SetActive(false);
		// Enable buttons that were disabled by the screen
		while(_buttons.Count > 0){
			Button button = _buttons.Dequeue();
			button.interactable = true;
		}
		_buttons.Clear();
	}
}
