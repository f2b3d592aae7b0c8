/*
 * A shop list button for one outfit. Clicking it raises onButtonClick with its outfit and greys
 * its background. The listening menu then repaints it through ResetButton, SetLabelColor or
 * ResetLabelColor, using the saved equipped outfit ID and the current selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_Shop_BabeOutfitButton : MonoBehaviour 
{
	public Text label;
	public Image buttonBG;
	public MainMenu_Shop_BabeOutfit outfit;
	
	public Color defaultTextColor = Color.white;
	public Color equipedTextColor = Color.magenta;

	public Color defaultButtonColor = Color.yellow;
	public Color selectedButtonColor = Color.gray;
	
	public event EventHandler onButtonClick;
	
	void Start () 
    {
	
	}

	public void OnClick()
	{
        // The event fires before the background is set. The listener's reset of every button
        // therefore runs first, and this button keeps the selected colour.
        OnButtonClick(outfit);

        buttonBG.color = selectedButtonColor;
	}
	
	public void ResetButton()
	{
        // A missing key reads as 0, so outfit 0 shows as equipped.
        if (PlayerPrefs.GetInt("equiped_outfit_id") == outfit.outfitID)
		{
            label.color = equipedTextColor;
            buttonBG.color = defaultButtonColor;
		}
		else
		{
            label.color = defaultTextColor;
            buttonBG.color = defaultButtonColor;
		}
	}
	
	public void SetLabelColor(bool selected)
	{
		if(selected)
		{
            label.color = equipedTextColor;
            buttonBG.color = selectedButtonColor;
		}
		else
		{
            label.color = equipedTextColor;
            buttonBG.color = defaultButtonColor;
		}
	}
	
	public void ResetLabelColor(bool selected)
	{
        if (selected)
        {
            label.color = defaultTextColor;
            buttonBG.color = selectedButtonColor;
        }
        else
        {
            label.color = defaultTextColor;
            buttonBG.color = defaultButtonColor;
        }
	}

	private void OnButtonClick(MainMenu_Shop_BabeOutfit outfit)
	{
		if(onButtonClick!=null)
		{
			onButtonClick(outfit);		
		}
	}
	
	#region delegates
	
	public delegate void EventHandler(MainMenu_Shop_BabeOutfit outfit);
		
	#endregion
}
