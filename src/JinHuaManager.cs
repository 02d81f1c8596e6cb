using UnityEngine;

/// <summary>
/// Evolve result: the card before ("Before") and after ("After") evolving; a click anywhere on it
/// closes it.
/// </summary>
public class JinHuaManager : MonoBehaviour
{
    private CardItemView before;
    private CardItemView after;

    public void Setup(HeroConfig beforeVO, HeroConfig afterVO)
    {
        if (before == null)
        {
            before = new CardItemView(transform.Find("Before").gameObject, null);
            after = new CardItemView(transform.Find("After").gameObject, null);
        }
        gameObject.SetActive(true);
        before.ResetItemVO(beforeVO);
        after.ResetItemVO(afterVO);
    }

    void OnClick()
    {
        gameObject.SetActive(false);
    }
}
