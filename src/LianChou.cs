using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ten-draw result: the drawn cards in slots "Cards/Card0".."Cards/Card9", an "Again" button that
/// draws again through the given callback and a "Close" button. Clear hides it.
/// </summary>
public class LianChou : MonoBehaviour
{
    public delegate void AgainCards(GameObject ob);

    private const int MaxCards = 10;
    private List<CardItemView> cards;
    private GameObject againBtn;
    private AgainCards againCallback;

    void Init()
    {
        if (cards != null) return;
        cards = new List<CardItemView>();
        for (int i = 0; i < MaxCards; i++)
        {
            cards.Add(new CardItemView(transform.Find("Cards/Card" + i).gameObject, null));
        }
        againBtn = transform.Find("Again").gameObject;
        MouseClickEvent.Get(againBtn).onClick = OnAgainClicked;
        MouseClickEvent.Get(transform.Find("Close").gameObject).onClick = OnCloseClicked;
    }

    /// <summary>
    /// Shows up to ten cards; slots past the list are hidden.
    /// </summary>
    public void Setup(List<HeroConfig> rewardCards, AgainCards callback)
    {
        Init();
        againCallback = callback;
        gameObject.SetActive(true);
        for (int i = 0; i < MaxCards; i++)
        {
            bool has = rewardCards != null && i < rewardCards.Count;
            cards[i].ResetItemVO(has ? rewardCards[i] : null);
            cards[i].Show(has);
        }
    }

    public void Clear()
    {
        againCallback = null;
        gameObject.SetActive(false);
    }

    void OnAgainClicked(GameObject go)
    {
        if (againCallback != null) againCallback(go);
    }

    void OnCloseClicked(GameObject go)
    {
        Clear();
    }
}
