/*
 * Fills up to six preset card slots from the shared drop list, and a click on a slot opens the
 * detail view for that slot's record. SetCardsInfo hides every slot and binds the records. Go then
 * activates the same slots and asks the grid to re-layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropCardsManager : MonoBehaviour
{
    public UIGrid MyUiGrid;
    public List<DropCardItem> Cards;
    public ShowFightCard ShowCard;

    void Start() 
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            UIEventListener.Get(Cards[i].gameObject).onClick = CardShow;
        }
    }

    public void CardShow(GameObject ob) 
    {
         DataSource.DropFightCard info= ob.GetComponent<DropCardItem>().CardMs;
         ShowCard.Setup(info);
    }

    public void SetCardsInfo() 
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            Cards[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < DataSource.DropFightCards.Count; i++)
        {
            // Index 5 is the last one processed, so at most six drops are bound. Cards must hold
            // at least min(drops, 6) entries, or the Cards[i] lookup throws.
            if(i > 5) break;
            DataSource.DropFightCard card = DataSource.DropFightCards[i];
            Cards[i].Setup(card);
        }
    }

    public void Go() 
    {
       
        for (int i = 0; i < DataSource.DropFightCards.Count; i++)
        {
            if (i > 5) break;
            Cards[i].gameObject.SetActive(true);
        }
        MyUiGrid.repositionNow = true;
    }
}
