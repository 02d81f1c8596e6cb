/*
 * Battle panel with a close button, reported by name through onClickBtn, and a BattleLevelView
 * built from the Level child.
 */
using UnityEngine;
using PureMVC.Patterns;

// 战场界面
public class BattleView : BasePanel
{
    public StringDelegate onClickBtn;

    public BattleLevelView levelView;

    private GameObject closeBtn;

    public int step;

    public BattleView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        levelView = new BattleLevelView(mTrans.Find("Level").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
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
        if (isShow)
        {
            // Each show preloads the UiEmbattle on the object tagged UiEmbattal when one exists,
            // then shows the level view.
            GameObject embattle = GameObject.FindGameObjectWithTag("UiEmbattal");
            if (embattle != null)
            {
                embattle.GetComponent<UiEmbattle>().PreLoad();
            }

            levelView.Show(true);
        }
    }
}
