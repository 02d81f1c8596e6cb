/*
 * Sets the icon sprite of one hero slot that WarManager.ShowAttackInfo fills.
 */
using UnityEngine;

public class WarAttackHeroInfoManager : MonoBehaviour
{
    [SerializeField]
    public UISprite IconSprite = null;

    public void SetIconSpriteName(string spriteName)
    {
        IconSprite.spriteName = spriteName;
    }
}
