/*
 * Confirmation panel for selling cards. Assigning sellList rebuilds two parallel lists from the
 * selected cards: their bag indexes and their id strings. PopBoxMediator sends sellIDs to the
 * server. The price setter writes straight into the label. Clicks on SellBtn and Cannel are sent
 * out by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class SellCardView : BaseView
{
    public StringDelegate onClickBtn;

    /// <summary>
    /// 出售卡牌的背包索引(客户端使用，转换为ID后发送到服务器)
    /// </summary>
    public List<int> sellIndexs;
    public List<string> sellIDs;
    private List<HeroConfig> _selectList;
    public List<HeroConfig> sellList
    {
        get { return _selectList; }
        set
        {
            _selectList = value;
            // Both lists are cleared and refilled in the same order, so position i in sellIndexs
            // and in sellIDs refers to the same card.
            sellIndexs.Clear();
            sellIDs.Clear();
            for (int i = 0,imax = _selectList.Count; i < imax; i++)
            {
                sellIndexs.Add(UIDataManager.Instance.GetBagIndex(_selectList[i]));
                sellIDs.Add(_selectList[i]._id);
            }
        }
    }
    public int price
    {
        set
        {
            priceLabel.text = value.ToString();
        }
    }
    private GameObject SellBtn;
    private GameObject CancleBtn;
    private UILabel priceLabel;

    public SellCardView(GameObject go): base (go)
    {
        // Created here, so the sellList setter can clear them the first time it runs.
        sellIndexs=new List<int>();
        sellIDs=new List<string>();
    }
    protected override void InitStatic()
    {
        priceLabel = mTrans.Find("Money").GetComponent<UILabel>();
        SellBtn = mTrans.Find("SellBtn").gameObject;
        CancleBtn = mTrans.Find("Cannel").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(SellBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(CancleBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }

}
