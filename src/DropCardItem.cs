/*
 * Binds one dropped-card slot to a drop record. It keeps the record for click handling and loads
 * the texture named "C" + card id + the suffix for the hero's current quality. The fragment marker
 * is shown only when the drop is not a whole card.
 */
using UnityEngine;

public class DropCardItem : MonoBehaviour
{
    public bool IsCard;
    public UITexture HeroIcon;
    public GameObject Frag;
    public DataSource.DropFightCard CardMs;

    public void Setup(DataSource.DropFightCard info) 
    {
        CardMs = info;

        HeroConfig currentHero = info.MyHeroConfig;

        string cardId = currentHero.CardId;
        int quality = currentHero.lvData[currentHero.CurrQualityIndex].Quality;

        string imageName = "C" + cardId + DataSource.GetImageInfo(quality);
        TextureManager.Instance.card.SetTexture(imageName, HeroIcon);

        if (info.IsCard)
        {
            IsCard = true;
            Frag.SetActive(false);
        }
        else 
        {
            IsCard = false;
            Frag.SetActive(true);
        }
    }
}
