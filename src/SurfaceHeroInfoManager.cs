/*
 * Sets a hero portrait sprite and assigns the name only when it differs from the current one;
 * IconSprite's current spriteName must be non-null for the Equals call.
 */
using UnityEngine;

public class SurfaceHeroInfoManager : MonoBehaviour
{
    [SerializeField]
    public UISprite IconSprite = null;

    /// <summary>
    /// 设置英雄头像
    /// </summary>
    /// <param name="spriteName"></param>
    private void SetHeroIcon(string spriteName)
    {
        if (!IconSprite.spriteName.Equals(spriteName))
        {
            IconSprite.spriteName = spriteName;
        }
    }

    public void SetHeroInfo(string spriteName)
    {
        SetHeroIcon(spriteName);
    }
}
