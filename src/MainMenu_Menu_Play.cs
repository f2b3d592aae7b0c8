using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu_Menu_Play : MonoBehaviour {

	// Button
	public GameObject		button;

	// Main menu
	public MainMenu_Menu	mainMenu;

	// Total stars needed to unlock this level
	public int				starsToUnlock;

	// Button/Label texts
	public Text				buttonLabel, starsLabel, nameLabel;

	// Label colors for different states
	public Color			labelUnlockedColor, labelLockedColor;

	// Sprite references for easier access
	public Image			gradientSprite, lockSprite, unlockedBackground, lockedBackground;

	// Level id
	public int				levelID;

	// Reference to corresponding store item
	public IStoreItem		storeItem;

	// Product ID for Purchases
	private string			_productID;

	// Is this level unlocked?
	private bool			_unlocked = false;

	// Init
	void Start () {

		// Check if unlocked
		if(PlayerPrefs.GetInt("unlocked_level_id" + levelID) == 1){
			_unlocked = true;
		}
		if(PlayerPrefs.GetInt("unlocked_level_id" + levelID) == 0){
			_unlocked = false;
		}

		// See if it's been unlocked already
		if(Helper_Score.GetTotalStars() >= starsToUnlock){
			PlayerPrefs.SetInt("unlocked_level_id" + levelID, 1);
			PlayerPrefs.Save();
			_unlocked = true;
		}


		SetMenu();
	}

	// Sets the corresponding item
	public void SetProductID(IStoreItem item, string productID){
		storeItem = item;
		_productID = productID;
		MainMenu_Shop_Restore.Instance.onRestorePurchases += RestoreItem;
	}

	// Callback from the store indicating a successfull purchase. Set level to unlocked.
	public void BuyLevel(){
		_unlocked = true;
		PlayerPrefs.SetInt("unlocked_level_id" + levelID, 1);
		PlayerPrefs.Save();

		SetMenu();
	}

	// Set the look of the menu
	void SetMenu(){

		// its unlocked, set it up for play
		if(_unlocked){
			int stars = 0;
			for(int i = 0; i < Helper_Score.eventsPerLevel; i++){
				stars += Helper_Score.GetStars(levelID + 1, i);
			}

			starsLabel.text = stars + " earned";
			starsLabel.color = labelUnlockedColor;

			buttonLabel.text = "play";
			nameLabel.color = labelUnlockedColor;

			gradientSprite.enabled = false;
			lockSprite.enabled = false;
			lockedBackground.enabled = false;
			unlockedBackground.enabled = true;
		}
		// Level isn't unlocked. Set it up for purchase
		else{
			starsLabel.text = (starsToUnlock - Helper_Score.GetTotalStars()).ToString() + " to unlock";
			starsLabel.color = labelLockedColor;

			buttonLabel.text = "buy";
			nameLabel.color = labelLockedColor;

			gradientSprite.enabled = true;
			lockSprite.enabled = true;
			unlockedBackground.enabled = false;
			lockedBackground.enabled = true;
		}
	}

	// Button tap
	public void OnClick(){
		if(_unlocked){
			mainMenu.HideMenu();

			SceneManager.LoadScene(levelID);
		}else{
			// Start purchase
			Prime31.GoogleIAB.purchaseProduct(_productID);
			// Add to purchase list
			MainMenu_Purchase.Instance.currentItems.Add(storeItem);
			MainMenu_Purchase.Instance.ShowPurchaseInProgress();
		}
	}

	// Respond to restore request
	void RestoreItem(){
		// Add to purchase list
		MainMenu_Purchase.Instance.currentItems.Add(storeItem);
	}
}
