/*
 * Setup loads a hero card, sets its fragment marker and fades the card in. IsAction then lets
 * MyClick reverse the fade only once per Setup.
 */
using UnityEngine;
using static DataSource;

public class ShowFightCard : MonoBehaviour
{
    public CardMsLoad CardMsLoad;
    public UIPanel MyPanel;
    public TweenAlpha MyTweenAlpha;
    public bool IsAction = false;

    public void Setup(DropFightCard info)
    {
        CardMsLoad.Setup(info.MyHeroConfig, true);
        CardMsLoad.SuipianEnable(info.IsCard);
        CardMsLoad.gameObject.SetActive(true);
        MyTweenAlpha.PlayForward();
        IsAction = true;
    }

    public void MyClick()
    {
        if (!IsAction) return;
        IsAction = false;
        MyTweenAlpha.PlayReverse();
    }
}
