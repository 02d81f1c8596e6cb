/*
 * Shows up to four dropped cards from DataSource.DropFightCards. SetCardsInfo hides every slot and
 * fills the first four, Go activates those slots and asks the grid to reposition, and Close hides
 * any slot still active.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropBigCardsManager : MonoBehaviour {
    public UIGrid MyUiGrid;
    public List<CardMsLoad> CardsMsLoads;

    public void SetCardsInfo() {
        for (int i = 0; i < CardsMsLoads.Count; i++) {
            CardsMsLoads[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < DataSource.DropFightCards.Count; i++) {
            // Stops at index 4, so drops after the fourth are not shown; CardsMsLoads needs a slot
            // for each index filled.
            if (i > 3) {
                break;
            }

            DataSource.DropFightCard info = DataSource.DropFightCards[i];
            CardsMsLoads[i].Setup(info.MyHeroConfig, info.IsCard);
        }
    }

    public void Go() {
        for (int i = 0; i < DataSource.DropFightCards.Count; i++) {
            if (i > 3) {
                break;
            }
            CardsMsLoads[i].gameObject.SetActive(true);
        }

        MyUiGrid.repositionNow = true;
    }

    public void Close() {
        for (int i = 0; i < CardsMsLoads.Count; i++) {
            if (NGUITools.GetActive(CardsMsLoads[i].gameObject)) {
                NGUITools.SetActive(CardsMsLoads[i].gameObject, false);
            }
        }
    }
}
