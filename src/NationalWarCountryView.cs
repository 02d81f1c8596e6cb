using UnityEngine;
/// <summary>
/// 全国总决赛国家
/// </summary>
public class NationalWarCountryView : BaseView
{
    /// <summary>
    /// 信息按钮
    /// </summary>
    public UIButton InfoBtn;

    /// <summary>
    /// 国家Sprite
    /// </summary>
    public UISprite CountrySprite;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="go"></param>
    public NationalWarCountryView(GameObject go) : base(go)
    {
        
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void InitStatic()
    {
        // Each country prefab must hold Button_Info and Sprite_Country children.
        InfoBtn = mTrans.Find("Button_Info").gameObject.GetComponent<UIButton>();
        CountrySprite = mTrans.Find("Sprite_Country").gameObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// 添加事件
    /// </summary>
    protected override void AddEvent()
    {
        EventDelegate.Add(InfoBtn.onClick, ClickInfo);
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    private void ClickInfo()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        // Passes this object's name, CountryPrefab0 or CountryPrefab1, and needs
        // NationalWarView.Init to be set first.
        NationalWarView.Init.ShowWarCountryInfo(mGO.name);
    }

    /// <summary>
    /// 设置国家Sprite
    /// </summary>
    /// <param name="spriteName"></param>
    public void SetCountrySprite(string spriteName)
    {
        CountrySprite.spriteName = spriteName;
    }
}
