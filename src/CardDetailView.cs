/*
 * Builds the card detail panel from child nodes under its root. Every button click is forwarded by
 * GameObject name to onClickBtn, so the mediator's case labels depend on these node names. Set
 * shows the hero's art, using a high-resolution texture when one is cached or requested by a tap,
 * and shows the sub-panel chosen by Tab. Show resets and then enables the guide widgets that match
 * the current local guide step.
 */
using UnityEngine;

/// <summary>
/// Tabs choose the sub-panel. BagCard shows the action buttons and the collect button, while Atlas
/// and Card show the hero detail without them. BagDebris shows the fragment detail, and Debris
/// shows neither panel.
/// </summary>
public class CardDetailView : BasePanel
{
    public enum Tab
    {
        BagCard,
        BagDebris,
        Debris,
        Card,
        Atlas,
    }

    public StringDelegate onClickBtn;

    private GameObject closeBtn;
    private GameObject collectBtn;
    private GameObject cardPanel;

    private UILabel nameLabel;
    private UILabel debrisCountLabel;
    private UILabel collectBtnLabel;

    private UITexture iconTexHD1;
    private UITexture iconTexHD2;

    private CardItemView card;
    public HeroCardDetailView bagCardDetail;
    public DebrisCardDetailView debrisDetail;
    public CardSkillView liancaie;

    private Tab currTab;

    /// <summary>
    /// Texture key of the card shown, such as "C" + CardId + tier. It is also the suffix of
    /// iconTexHD2's name, which marks which HD texture is loaded.
    /// </summary>
    private string texRes;

    // 新手引导专用的控件
    public GameObject guide;
    public GameObject guide1;
    public GameObject IgnoreBox;
    public GameObject IgnoreBox2;
    public UILabel ShouzhiLabel;
    public GameObject shouzhi;
    public GameObject shouzhiShow;
    public int step;

    public CardDetailView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        ShouzhiLabel = mTrans.Find("Tab/BagCard/Guide/Sprite/Label").GetComponent<UILabel>();
        shouzhiShow = mTrans.Find("Tab/BagCard/Guide/Sprite").gameObject;
        shouzhi = mTrans.Find("Tab/BagCard/Guide/Sprite/shouzhi").gameObject;
        IgnoreBox2 = mTrans.Find("Tab/BagCard/IgnoreBox2").gameObject;
        IgnoreBox = mTrans.Find("Tab/BagCard/IgnoreBox").gameObject;
        card = new CardItemView(mTrans.Find("Card").gameObject, null);
        guide = mTrans.Find("Tab/BagCard/Guide").gameObject;

        guide1 = mTrans.Find("Tab/BagCard/Guide1").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        collectBtn = mTrans.Find("Tab/BagCard/Collect").gameObject;
        collectBtnLabel = collectBtn.transform.Find("Label").GetComponent<UILabel>();

        bagCardDetail = new HeroCardDetailView(mTrans.Find("Tab/BagCard").gameObject);
        debrisDetail = new DebrisCardDetailView(mTrans.Find("Tab/PartCard").gameObject);
        liancaie = new CardSkillView(mTrans.Find("Tab/BagCard/Lianxue").gameObject);
        // The combo-skill panel starts hidden until ShowLianxie.
        liancaie.Show(false);

        cardPanel = mTrans.Find("CardPanel").gameObject;
        iconTexHD1 = mTrans.Find("CardPanel/BigCard/Icon").GetComponent<UITexture>();
        iconTexHD2 = mTrans.Find("Card/IconHD").GetComponent<UITexture>();
        nameLabel = mTrans.Find("CardPanel/BigCard/Name").GetComponent<UILabel>();
    }

    /* 收藏按钮文字 */

    public string collectBtnText
    {
        // Setter only; Update and the lock callbacks in the mediator write it.
        set { collectBtnLabel.text = value; }
    }

    /* 收藏按钮切换状态 */

    public bool collectBtnIsCollect
    {
        // The sprite reflects the lock state: true gives the locked sprite.
        set { collectBtn.GetComponent<UISprite>().spriteName = value ? "card_locked-" : "card_unlocked"; }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(card.cachedGO).onClick = OnCardClicked;
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.upgradeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.upgradeSkillBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.evolveBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(collectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.LianxieBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.ResouceBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Tab/PartCard/Compound").gameObject).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void OnCardClicked(GameObject source)
    {
        // Requests the HD texture only when none is loaded or the loaded one belongs to another
        // card.
        if (iconTexHD2.mainTexture == null || iconTexHD2.name != "IconHD_" + texRes)
        {
            TextureManager.Instance.cardHD.SetTexture(texRes, GetHDTexture);
        }
    }

    private void GetHDTexture(Texture tex)
    {
        // Checked again when the texture arrives, so an HD texture already in place for this key
        // is not assigned a second time.
        if (iconTexHD2.mainTexture == null || iconTexHD2.name != "IconHD_" + texRes)
        {
            // 纹理
            iconTexHD1.mainTexture = tex;
            iconTexHD2.mainTexture = tex;
            NGUITools.SetActive(iconTexHD2.gameObject, true);
            // The name records which texture is loaded, and Set and OnCardClicked compare against
            // it.
            iconTexHD2.name = "IconHD_" + texRes;
        }
    }

    public void Set(HeroConfig vo, Tab tab)
    {
        // The big card panel is hidden on every Set, even when vo is null.
        cardPanel.SetActive(false);

        if (vo == null)
            return;
        
        card.ResetItemVO(vo);
        int quality = vo.lvData[vo.CurrQualityIndex].Quality;

        // Halves the quality with rounding up: quality 5 gives tier 3.
        int qualityIndex = (quality + 1)/2;
        texRes = "C" + vo.CardId + qualityIndex;
        // A cached HD texture that is not yet shown is applied. One already shown is just
        // re-enabled. Otherwise the HD image is hidden and the standard card texture goes into
        // iconTexHD1.
        if (TextureManager.Instance.cardHD.HasTexture(texRes) && iconTexHD2.name != "IconHD_" + texRes)
        {
            TextureManager.Instance.cardHD.SetTexture(texRes, GetHDTexture);
        }
        else if (iconTexHD2.mainTexture != null && iconTexHD2.name == "IconHD_" + texRes)
        {
            NGUITools.SetActive(iconTexHD2.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(iconTexHD2.gameObject, false);
            TextureManager.Instance.card.SetTexture(texRes, iconTexHD1);
        }

        nameLabel.text = vo.Name;
        bagCardDetail.Show(false);
        debrisDetail.Show(false);
        // Every Set returns to the card view and hides the combo-skill panel.
        ShowCard();

        switch (tab)
        {
            case Tab.BagCard:
                bagCardDetail.Show(true);
                bagCardDetail.btnRoot.SetActive(true);
                collectBtn.SetActive(true);
                bagCardDetail.Set(vo);
                liancaie.setLianXieSkillConfig(UIDataManager.Instance.GetLianXieSkillConfig(vo.Name), vo);
                break;
            case Tab.Atlas:
                bagCardDetail.Show(true);
                bagCardDetail.btnRoot.SetActive(false);
                collectBtn.SetActive(false);
                bagCardDetail.Set(vo);
                liancaie.setLianXieSkillConfig(UIDataManager.Instance.GetLianXieSkillConfig(vo.Name), vo);
                break;
            case Tab.BagDebris:
                debrisDetail.Set(vo);
                debrisDetail.Show(true);
                break;
            case Tab.Card:
                bagCardDetail.Show(true);
                bagCardDetail.btnRoot.SetActive(false);
                collectBtn.SetActive(false);
                bagCardDetail.Set(vo);
                liancaie.setLianXieSkillConfig(UIDataManager.Instance.GetLianXieSkillConfig(vo.Name), vo);
                break;
            case Tab.Debris:

                break;
        }
    }

    public void RetGuide()
    {
        guide1.SetActive(false);
        guide.SetActive(false);
        IgnoreBox.SetActive(false);
        IgnoreBox2.SetActive(false);
        shouzhiShow.SetActive(false);
    }

    public override void Show(bool isShow)
    {
        TweenPosition shou = shouzhi.GetComponent<TweenPosition>();
        base.Show(isShow);
        if (isShow)
        {
            // All guide widgets are hidden first, so only the one matching the step is turned back
            // on: step 5 shows guide and step 7 shows guide1.
            RetGuide();
            step = UIDataManager.Instance.localGuideStep;
            if (step == 5)
            {
                guide.SetActive(true);
            }
                // 新手引导
            else if (step == 7)
            {
                guide.SetActive(false);
                guide1.SetActive(true);
            }
            else
            {
                IgnoreBox2.SetActive(false);
                guide.SetActive(false);
                IgnoreBox.SetActive(false);
                shouzhiShow.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The card view and the combo-skill panel are exclusive, and the collect button is visible
    /// only with the card.
    /// </summary>
    public void ShowCard()
    {
        liancaie.Show(false);
        card.Show(true);
        collectBtn.SetActive(true);
    }

    public void ShowLianxie()
    {
        liancaie.Show(true);
        card.Show(false);
        collectBtn.SetActive(false);
    }
}
