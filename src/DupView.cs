/*
 * Dungeon panel holding a tower tab and a timed tab. Showing it displays the tab in currTab, which
 * the mediator sets before opening. The close button forwards its name through onClickBtn.
 */
using UnityEngine;

public class DupView : BasePanel
{
    public StringDelegate onClickBtn;

    private GameObject closeBtn;
    public PataDupView pataDupView;
    public DupSubView timeLimitDupView;

    public DupView(GameObject go) : base(go)
    {
        
    }

    public Tab currTab { get; set; }

    public enum Tab
    {
        PataDup,
        TimeLimitDup
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        pataDupView = new PataDupView(mTrans.Find("Tab/PataDup").gameObject);
        timeLimitDupView = new DupSubView(mTrans.Find("Tab/TimeLimitDup").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        // Both tabs are hidden first so a switch never leaves two visible; a value outside the
        // enum leaves both hidden.
        timeLimitDupView.Show(false);
        pataDupView.Show(false);
        switch (tab)
        {
            case Tab.PataDup:
                pataDupView.Show(true);
                break;
            case Tab.TimeLimitDup:
                timeLimitDupView.Show(true);
                break;
        }
    }
}
