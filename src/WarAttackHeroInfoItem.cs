/*
 * Wraps one hero slot in the attack-info popup. InitStatic binds its icon sprite, and
 * SetIconSpriteName changes that sprite.
 */
using UnityEngine;
/// <summary>
/// 进攻英雄View
/// </summary>
public class WarAttackHeroInfoItem : BaseView
{
    public UISprite IconSprite;


    public WarAttackHeroInfoItem(GameObject go) : base(go)
    {

    }
    /// <summary>
    /// 设置IconSpriteName
    /// </summary>
    /// <param name="spriteName"></param>
    public void SetIconSpriteName(string spriteName)
    {
        // IconSprite is bound in InitStatic, so this must not run before that setup.
        IconSprite.spriteName = spriteName;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void InitStatic()
    {
        IconSprite = mTrans.Find("Sprite_Icon").GetComponent<UISprite>();
    }

    protected override void AddEvent()
    {

    }
}
