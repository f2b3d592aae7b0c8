/*
 * Coordinates the weapon and outfit shops. Start seeds default saved data, picks the active items
 * from the saved IDs, and subscribes to every button's click and every item's equip event. A
 * button click hides the old item, rewinds its tween, resets all button colours and shows the new
 * item. An equip event recolours the buttons of that list from which item is equipped and which is
 * active.
 */
using UnityEngine;

public class MainMenu_Shop_Menu : MonoBehaviour 
{
    private const int m_defaultWeaponID = 0;
    private const int m_defaultOutfitID = 0;

	public GameObject[] shopParents;
	
	public MainMenu_Shop_WeaponButton[] weaponButtons;
    public MainMenu_Shop_BabeOutfitButton[] outfitButtons;

    public AudioSource babeAudio;
    public AudioClip[] betterWeaponClips;
    public AudioClip[] outfitClips;

    private MainMenu_Shop_Weapon m_activeWeapon;
    private MainMenu_Shop_BabeOutfit m_activeOutfit;

    private bool m_isWeaponShop;
    private bool m_isOutfitShop;
	
	public event EventHandler onHideMenu;
	public event EventHandler onShowWeapon;

    public MainMenu_Shop_BabeOutfit ActiveOutfit
    {
        get { return m_activeOutfit; }
    }

    void Start () 
    {
	    // This runs before the shop flags are set, so every item panel and shop parent starts
	    // hidden.
	    HideMenu();

        if (weaponButtons != null && weaponButtons.Length > 0)
            m_isWeaponShop = true;

        if (outfitButtons != null && outfitButtons.Length > 0)
            m_isOutfitShop = true;

        if (m_isWeaponShop)
            m_activeWeapon = weaponButtons[PlayerPrefs.GetInt("equiped_weapon_id")].weapon;

        // When no data is saved, outfit 0 is marked unlocked and equipped, so the outfit lookup
        // below has a valid ID on a first run.
        if (!PlayerPrefs.HasKey("unlocked_outfit_id" + m_defaultOutfitID))
        {
            PlayerPrefs.SetInt("unlocked_outfit_id" + m_defaultOutfitID, 1);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("equiped_outfit_id"))
        {
            PlayerPrefs.SetInt("equiped_outfit_id", m_defaultOutfitID);
            PlayerPrefs.Save();
        }

        if (m_isOutfitShop)
            m_activeOutfit = outfitButtons[PlayerPrefs.GetInt("equiped_outfit_id")].outfit;

        foreach (MainMenu_Shop_WeaponButton wB in weaponButtons)
        {
            wB.ResetButton();
            wB.weapon.ResetTween();

            wB.onButtonClick += WeaponButtonClicked;

            wB.weapon.onEquipWeapon += SetEquipedWeapon;
        }

        foreach (MainMenu_Shop_BabeOutfitButton oB in outfitButtons)
        {
            oB.ResetButton();
            oB.outfit.ResetTween();

            oB.onButtonClick += OutfitButtonClicked;

            oB.outfit.onEquipOutfit += SetEquipedOutfit;
        }
	}
	
	public void HideMenu()
	{
        foreach (MainMenu_Shop_WeaponButton w in weaponButtons)
            w.weapon.weaponParent.SetActive(false);

        foreach (MainMenu_Shop_BabeOutfitButton o in outfitButtons)
            o.outfit.guiPanel.SetActive(false);

		foreach (GameObject go in shopParents)
			go.SetActive(false);
		
		OnHideMenu();
	}
	
	public void ShowMenu()
	{
		foreach (GameObject go in shopParents)
			go.SetActive(true);

        if (m_isWeaponShop)
        {
            m_activeWeapon.weaponParent.SetActive(true);
            m_activeWeapon.SetButtons();

            // The simulated click makes the first button's weapon active, replacing the saved
            // weapon just shown, and gives that button the selected background.
            weaponButtons[0].OnClick();
            m_activeWeapon.PlayTween();
        }

        if (m_isOutfitShop)
        {
            m_activeOutfit.guiPanel.SetActive(true);
            m_activeOutfit.SetButtons();

            outfitButtons[0].OnClick();
            m_activeOutfit.PlayTween();
        }
		
		OnShowWeapon();
	}
	
	private void WeaponButtonClicked(MainMenu_Shop_Weapon weapon)
	{
        m_activeWeapon.weaponParent.SetActive(false);
        m_activeWeapon.ResetTween();

        // A voice clip plays only when none is already playing and the chosen weapon is not weapon
        // 0.
        if (!babeAudio.isPlaying && weapon.weaponID != m_defaultWeaponID)
        {
            babeAudio.clip = betterWeaponClips[Random.Range(0, betterWeaponClips.Length)];
            babeAudio.Play();
        }

        // Outfit buttons are reset too, so selection colours in the other list are cleared.
        foreach (MainMenu_Shop_BabeOutfitButton oB in outfitButtons)
            oB.ResetButton();

        foreach (MainMenu_Shop_WeaponButton wB in weaponButtons)
            wB.ResetButton();

        m_activeWeapon = weapon;
        
        m_activeWeapon.weaponParent.SetActive(true);
        m_activeWeapon.SetButtons();
        m_activeWeapon.PlayTween();

        OnShowWeapon();
	}

    private void SetEquipedWeapon(MainMenu_Shop_Weapon weapon)
    {
        foreach (MainMenu_Shop_WeaponButton wB in weaponButtons)
        {
            // The equipped weapon gets the equipped text colour, plus the selected background if
            // it is also active. Every other button gets the default text, with the selected
            // background only on the active one. For example, with default colours, equipping the
            // active weapon paints it magenta on gray and the rest white on yellow.
            if (wB.weapon == weapon)
            {
                if (wB.weapon == m_activeWeapon)
                    wB.SetLabelColor(true);
                else
                    wB.SetLabelColor(false);
            }
            else
            {
                if (wB.weapon == m_activeWeapon)
                    wB.ResetLabelColor(true);
                else
                    wB.ResetLabelColor(false);
            }
        }
    }

    private void OutfitButtonClicked(MainMenu_Shop_BabeOutfit outfit)
	{
        m_activeOutfit.guiPanel.SetActive(false);
        m_activeOutfit.ResetTween();

        // Same rule as for weapons: no clip while audio is playing or for outfit 0.
        if (!babeAudio.isPlaying && outfit.outfitID != m_defaultOutfitID)
        {
            babeAudio.clip = outfitClips[Random.Range(0, outfitClips.Length)];
            babeAudio.Play();
        }

        foreach (MainMenu_Shop_WeaponButton wB in weaponButtons)
            wB.ResetButton();

        foreach (MainMenu_Shop_BabeOutfitButton oB in outfitButtons)
            oB.ResetButton();

        m_activeOutfit = outfit;

        m_activeOutfit.guiPanel.SetActive(true);
        m_activeOutfit.SetButtons();
        m_activeOutfit.PlayTween();
	}

    private void SetEquipedOutfit(MainMenu_Shop_BabeOutfit outfit)
    {
        foreach (MainMenu_Shop_BabeOutfitButton oB in outfitButtons)
        {
            if (oB.outfit == outfit)
            {
                if (oB.outfit == m_activeOutfit)
                    oB.SetLabelColor(true);
                else
                    oB.SetLabelColor(false);
            }
            else
            {
                if (oB.outfit == m_activeOutfit)
                    oB.ResetLabelColor(true);
                else
                    oB.ResetLabelColor(false);
            }
        }
    }
    
	private void OnHideMenu()
	{
		if(onHideMenu!=null)
		{
			onHideMenu();		
		}
	}
	
	private void OnShowWeapon()
	{
		if(onShowWeapon!=null)
		{
			onShowWeapon();
		}
	}
	
	#region delegates

	public delegate void EventHandler();

	#endregion
}
