using UnityEngine;

public class MainMenu_Babe : MonoBehaviour {

	[System.Serializable]
	public class Outfits{
		public GameObject					model;
		public MainMenu_Shop_BabeOutfit		menuObject;
		public MainMenu_Shop_BabeOutfitButton	menuOutfitButton;
		public Animator						babeAnimator;
	}

	public Outfits[]				outfits;

	// Shop menu reference. Used for a callback to know when the shop is closed
	public MainMenu_Shop_Menu		shopMenu;

	// Animations
	private int						m_airkissHash;
	private int						m_clapHash;
	private int						m_thumbsupHash;
	private int						m_startledHash;
	private int[]					m_emotes;

	// Index of current outfit
	private int						m_curOutfitID;

	// Init
	void Awake(){
		SetAnimHashes();
		m_emotes = new int[]{ m_airkissHash, m_clapHash, m_startledHash, m_thumbsupHash };
	}

	// Subscribe
	void OnEnable(){
		for(int i = 0; i < outfits.Length; i++){
			outfits[i].menuObject.onEquipOutfit += HandleSetOutfit;
			outfits[i].menuOutfitButton.onButtonClick += HandlePreviewOutfit;
		}

		shopMenu.onHideMenu += HandleCloseShop;
		shopMenu.onShowWeapon += ShowCurOutfit;
	}
	
	// Unsubscribe
	void OnDisable(){
		for(int i = 0; i < outfits.Length; i++){
			outfits[i].menuObject.onEquipOutfit -= HandleSetOutfit;
			outfits[i].menuOutfitButton.onButtonClick -= HandlePreviewOutfit;
		}

		shopMenu.onHideMenu -= HandleCloseShop;
		shopMenu.onShowWeapon -= ShowCurOutfit;
	}

	void OnDestroy(){
	}

	// Init
	void Start () {

		if(PlayerPrefs.HasKey("equiped_outfit_id")){
			m_curOutfitID = PlayerPrefs.GetInt("equiped_outfit_id");
		}else{
			m_curOutfitID = 0;
		}

		// set all outfits out of view
		for(int i = 0; i < outfits.Length; i++){
			outfits[i].model.SetActive(false);
		}
	}

	// Show and hide current outfit
	void ShowCurOutfit(){
		for(int i = 0; i < outfits.Length; i++){
			if(outfits[i].menuObject.outfitID == m_curOutfitID){
				outfits[i].model.SetActive(true);
			}
			else{
				outfits[i].model.SetActive(false);
			}
		}
	}

	// Storing animation hashes in variables
	void SetAnimHashes(){
		m_airkissHash = Animator.StringToHash("airkiss");
		m_clapHash = Animator.StringToHash("clap");
		m_startledHash = Animator.StringToHash("startled");
		m_thumbsupHash = Animator.StringToHash("thumbsup");
	}

	// Set preview outfit and equiped outfit
	void HandleSetOutfit(MainMenu_Shop_BabeOutfit outfit){
		for(int i = 0; i < outfits.Length; i++){
			// See if the outfit is the current one
			if(outfits[i].menuObject.outfitID == outfit.outfitID){
				m_curOutfitID = outfit.outfitID;
				outfits[i].model.SetActive(true);
			}else{
				outfits[i].model.SetActive(false);
			}
		}
	}
	
	// Preview an outfit
	void HandlePreviewOutfit(MainMenu_Shop_BabeOutfit outfit){

		// Show and animate models
		for(int i = 0; i < outfits.Length; i++){
			// See if the outfit is the current one
			if(outfits[i].menuObject.outfitID == outfit.outfitID){

				outfits[i].model.SetActive(true);
				outfits[i].babeAnimator.SetTrigger(m_emotes[Random.Range(0, m_emotes.Length)]);
			}
			// An existing outfit -> hide
			else{
				outfits[i].model.SetActive(false);
			}
		}
	}

	// Store menu is closed. Reset the state of the outfits
	void HandleCloseShop(){
		for(int i = 0; i < outfits.Length; i++){
			outfits[i].model.SetActive(false);
		}
	}
}
