/*
 * Tooltip panel for a hero card. InitStatic looks up the background, frame, icon, name, level and
 * content widgets under the panel's transform. Assigning VO fills the name and card icon from a
 * HeroConfig and blanks the content. Update instead fills the name and content from the vo field
 * and picks one of two fixed background heights. getHeight and getWidth report the outer
 * background size so a caller can place the panel.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class CardItemTipsView : BaseView

{
    public UISprite sprite_bg;
    public UISprite sprite_Frame;
    public UISprite sprite_Icon;
    public UILabel label_Name;
    public UILabel label_Leven;
    public UILabel label_Content;
    public UISprite sprite_mbg;
    private NoticeConfig vo;
    public CardItemTipsView(GameObject go)
        : base(go)
    {
        
    }

    protected override void InitStatic()
    {
        sprite_bg = mTrans.Find("Sprite_bg").GetComponent<UISprite>();
        sprite_Frame = mTrans.Find("Icon_bg/Sprite_Frame").GetComponent<UISprite>();
        sprite_Icon = mTrans.Find("Icon_bg/Sprite_Icon").GetComponent<UISprite>();
        label_Name = mTrans.Find("Label_Name").GetComponent<UILabel>();
        label_Leven = mTrans.Find("Label_Leven").GetComponent<UILabel>();
        sprite_mbg = mTrans.Find("Sprite_mbg").GetComponent<UISprite>();
        label_Content = mTrans.Find("Sprite_mbg/Label_Content").GetComponent<UILabel>();
    }


    protected override void AddEvent()
    {
        base.AddEvent();

    }

    private void OnBtnClicked(GameObject source)
    {

    }
    public void SetInfo(string spriteName)
    {
        sprite_Icon.spriteName = spriteName;
    }
    public void Update(int cont)
    {
        if (vo != null)
        {
            label_Name.text = vo.Name;
            label_Content.text = vo.Content;

            if (cont == (int)NoticeType.Info)
            {

            }
            else if (cont == (int)NoticeType.Msg)
            {

            }
            // Content taller than 20 units gets the taller pair of heights (inner 50, outer 175);
            // otherwise it gets 33 and 158. Both pairs keep the outer background 125 units taller
            // than the inner one.
            if (label_Content.localSize.y > 20)
            {
                sprite_mbg.height = 50;
                sprite_bg.height = 175;

                
            }
            else
            {
                sprite_mbg.height = 33;
                sprite_bg.height = 158;
                
            }
        }
    }
    public float getHeight()
    {
        return sprite_bg.localSize.y;
    }
    public float getWidth()
    {
        return sprite_bg.localSize.x;
    }
    public HeroConfig VO
    {
        set
        {
            label_Name.text = value.Name;
            // The icon suffix comes from the quality of the hero's current level entry. Integer
            // division (quality + 1) / 2 maps quality 1 and 2 to 1, and 3 and 4 to 2.
            HeroLevelData lvd = value.lvData[value.CurrQualityIndex];
            int quality = lvd.Quality;
            int city = (quality + 1) / 2;
            if (sprite_Icon != null)
            {
                sprite_Icon.alpha = 1;
                // The icon name is "C", then the card id, then the suffix. For example, card 12 at
                // quality 3 gives "C122".
                UITool.SetCardIcon("C" + value.CardId + city, sprite_Icon);
            }
            label_Content.text = string.Empty;
        }
    }
}
