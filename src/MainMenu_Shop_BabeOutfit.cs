using UnityEngine;

public class MainMenu_Shop_BabeOutfit : MonoBehaviour {

	// Event
	public delegate void EventHandler(MainMenu_Shop_BabeOutfit outfit);
	public event EventHandler onEquipOutfit;

	// GUI buttons corresponding to this item
	public MainMenu_Shop_EquipBabeOutfit		equipButton;
	public MainMenu_Shop_BuyBabeOutfit			buyButton;

	// Whether this is the currently active outfit
	public bool									Equiped{ get; set; }

	// Tween animation for this item
	public Animation							positionTween;
	
	// Parent GUI element
	public GameObject							guiPanel;

	// Outfit ID to differentiate between models
	public int									outfitID;

	// Callback from the set button to alert all other outfits to deactivate
	public void EquipOutfit(){

		// Invoke event
		OnEquipOutfit(this);

		// Update this outfit's equip button
		equipButton.SetEquiped(true);

		// Set this outfit as the outfit in PlayerPrefs
		PlayerPrefs.SetInt("equiped_outfit_id", outfitID);
		PlayerPrefs.Save();
	}

	// Callback from the buy button. Unlock this outfit
	public void BuyOutfit(){
		Debug.Log("Unlocking outfit(ID): " + outfitID + Time.time);
		PlayerPrefs.SetInt("unlocked_outfit_id" + outfitID, 1);
		PlayerPrefs.Save();

		SetButtons();
	}

	// Set the corresponding equip/buy buttons for this item
	public void SetButtons(){
		// Enable corresponding buttons
		if(PlayerPrefs.GetInt("unlocked_outfit_id" + outfitID) == 1){
			buyButton.gameObject.SetActive(false);
			buyButton.enabled = false;
			equipButton.gameObject.SetActive(true);
			equipButton.enabled = true;
		}else{
			buyButton.gameObject.SetActive(true);
			buyButton.enabled = true;
			equipButton.gameObject.SetActive(false);
			equipButton.enabled = false;
		}

		// Set equip button visual representation
		if(PlayerPrefs.GetInt("equiped_outfit_id") == outfitID){
			equipButton.SetEquiped(true);
		}else{
			equipButton.SetEquiped(false);
		}
	}

	// Play the tween animation
	public void PlayTween(){
		positionTween.Play();
	}

	// Reset the tween animation
	public void ResetTween(){
		positionTween.Rewind();
	}
	
	// Invokator
	void OnEquipOutfit (MainMenu_Shop_BabeOutfit outfit) {
		if (onEquipOutfit != null) {
			onEquipOutfit(outfit);
		}
	} 
}
