/*
 * Makes a country button open the war country info panel: a click plays the button sound and calls
 * WarManager.Init with this GameObject's name, and SetCountrySprite swaps the country sprite.
 */
using UnityEngine;

public class CountryManager : MonoBehaviour {
    [SerializeField]
    public UIButton InfoBtn;
    [SerializeField]
    public UISprite CountrySprite;
	// Use this for initialization
	void Start () {
        EventDelegate.Add(InfoBtn.onClick,ClickInfo);
	}

    private void ClickInfo()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        WarManager.Init.ShowWarCountryInfo(this.name);
    }

    public void SetCountrySprite(string spriteName)
    {
        CountrySprite.spriteName = spriteName;
    }
}
